/*
 * Serializable record of one telemetry event as handed to the cloud client. The full constructor
 * stamps Created with local time and stores the session Guid in its string form. The empty
 * constructor leaves every property at its default.
 */
using System;
namespace mireTec.Services.Dto
{
    [Serializable]
    public class ActivityDto
    {
        public ActivityDto(string productName, string machineId, string data, Guid sessionId, string ipAddress)
        {
            this.ProductName = productName;
            this.Data = data;
            this.MachineId = machineId;
            this.Created = DateTime.Now;
            this.SessionId = sessionId.ToString();
            this.IPAddress = ipAddress;
        }

        public ActivityDto()
        {

        }

        public string SessionId { get; set; }
        public string ProductName { get; set; }
        public string Data { get; set; }
        public string MachineId { get; set; }
        public DateTime Created { get; set; }
        public string IPAddress { get; set; }
    }
}
