/*
 * Protection flags with the same numeric values as MapProtection, named without the Page and Sec
 * prefixes.
 */
namespace mireTec.Shared.FileMap {
    using System;

    [Flags]
    public enum Protection {
        None = 0,
        ReadOnly = 2,
        ReadWrite = 4,
        WriteCopy = 8,
        Image = 0x1000000,
        Reserve = 0x4000000,
        Commit = 0x8000000,
        NoCache = 0x10000000
    }
}
