/*
 * Serializable set of license-request fields; each new instance gets a random Id, which only code
 * inside the class can change afterwards.
 */
using System;
namespace mireTec.Services.Cloud
{
    [Serializable]
    public class LicenseKeyParams
    {
        public LicenseKeyParams()
        {
            Id = Guid.NewGuid();
        }
        public string Name { get; set; }
        public string ProductName { get; set; }
        public int Option { get; set; }
        public Guid Id { get; private set; }
        public string IPAddress { get; set; }
        public string Email { get; set; }

    }
}
