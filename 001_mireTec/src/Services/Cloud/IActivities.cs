using System;

namespace mireTec.Services.Cloud
{
    /// <summary>
    /// Our WCF Behavior class that sends the following activities to our ZalsaVel.Services:
    /// 
    /// Hello:
    /// ProductName
    /// MachineId
    /// MachineName
    /// ApplicationName
    /// IpAddress
    /// MacAddress
    /// ClientTimestampUTC
    /// 
    /// All of the same items listed above including:
    /// 
    /// Exception
    /// ErrorMessage
    /// </summary>
    public interface IActivities
    {

        /// <summary>
        /// The unique ID for this computer/machine
        /// </summary>
        String MachineId { get; }

        /// <summary>
        /// The Product name associated with that MachineID and our licensing 
        /// </summary>
        String ProductName { get; }

        /// <returns>Success or Failure</returns>
        Boolean Hello();

        /// <summary>
        /// Sends a stop activity; the result shows success or failure, as with Hello.
        /// </summary>
        Boolean Bye();

        /// <summary>
        /// Reports an error; errorMessage is sent along with the exception, plus the same machine
        /// details as Hello.
        /// </summary>
        Boolean Error(Exception exception, String errorMessage);
    }
}
