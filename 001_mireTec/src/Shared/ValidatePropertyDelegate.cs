/*
 * Validates the named property and returns the result as a string.
 */
namespace mireTec.Shared {
    public delegate string ValidatePropertyDelegate(string propertyName);
}
