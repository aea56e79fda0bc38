/*
 * Page and section protection values for a file mapping; the Flags attribute lets them be combined
 * with bitwise OR.
 */
namespace mireTec.Shared.FileMap {
    using System;

    [Flags]
    public enum MapProtection {
        /// <summary>
        /// Zero, so OR-ing it into a combination changes nothing, and HasFlag(PageNone) is true for
        /// every value.
        /// </summary>
        PageNone = 0x00000000,
        PageReadOnly = 0x00000002,
        PageReadWrite = 0x00000004,
        PageWriteCopy = 0x00000008,
        SecImage = 0x1000000,
        SecReserve = 0x4000000,
        SecCommit = 0x8000000,
        SecNoCache = 0x10000000
    }
}
