/*
 * Parameterless factory delegate that returns a new T each call.
 */
namespace Newtonsoft.Json.Utilities
{
    internal delegate T Creator<T>();
}
