/*
 * Maps a .NET type to the JsonContract that drives its serialization.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
    public interface IContractResolver
    {
        JsonContract ResolveContract(Type type);
    }
}
