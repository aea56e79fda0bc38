/*
 * Access rights as bit values; AllAccess is 0x1f, which sets the five lowest bits.
 */
namespace mireTec.Shared.FileMap {
    public enum Access {
        Copy = 0x00000001,
        Write = 0x00000002,
        Read = 0x00000004,
        AllAccess = 0x0000001f
    }
}
