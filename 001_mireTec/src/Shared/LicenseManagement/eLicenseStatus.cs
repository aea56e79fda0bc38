/*
 * License states, with Unknown as the default zero value.
 */
namespace mireTec.Shared.LicenseManagement
{
    public enum eLicenseStatus
    {
        Unknown,
        Licensed,
        Trial,
        Expired
    }
}
