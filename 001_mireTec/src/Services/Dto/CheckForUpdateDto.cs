/*
 * Carries a product name and Version for an update check; the parameterless constructor leaves
 * both null.
 */
using System;
namespace mireTec.Services.Dto
{
    public class CheckForUpdateDto
    {
        public CheckForUpdateDto(string productName, Version version)
        {
            this.ProductName = productName;
            this.Version = version;
        }

        public CheckForUpdateDto()
        {

        }
        public string ProductName { get; set; }
        public Version Version { get; set; }
    }
}
