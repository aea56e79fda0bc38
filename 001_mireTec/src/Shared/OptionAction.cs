/*
 * Callback taking a key and a value; both type parameters are contravariant.
 */
namespace mireTec.Shared {
    public delegate void OptionAction<in TKey, in TValue>(TKey key, TValue value);
}
