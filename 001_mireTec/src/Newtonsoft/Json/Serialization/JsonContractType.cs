/*
 * Tags which contract kind a type resolved to, from None to Linq.
 */
namespace Newtonsoft.Json.Serialization
{
    internal enum JsonContractType
    {
        None,
        Object,
        Array,
        Primitive,
        String,
        Dictionary,
        Serializable,
        Linq
    }
}
