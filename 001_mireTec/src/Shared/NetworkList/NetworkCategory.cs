/*
 * Categories a network can be placed in, with explicit values zero to two.
 */
namespace mireTec.Shared.NetworkList
{
    public enum NetworkCategory
    {
        Public = 0,
        Private = 1,
        Authenticated = 2,
    }
}
