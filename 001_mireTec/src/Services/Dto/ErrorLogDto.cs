/*
 * Serializable bundle of raw error-log bytes, the thrown exception, a license snapshot and the
 * product name, carried together.
 */
using System;
using mireTec.Shared;
using mireTec.Shared.LicenseManagement;

namespace mireTec.Services.Dto
{
    [Serializable]
    public class ErrorLogDto
    {
        public byte[] ErrorLogData { get; set; }
        public Exception Exception { get; set; }
        public LicenseDto LicenseInformation { get; set; }
        public string ProductName { get; set; }
    }
}
