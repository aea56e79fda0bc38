namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Status values.
    /// <p><B>UPnP Forum Definition:</B></p>
    /// <table bgcolor="#C0C0C0" border="1">
    /// <tr>
    /// <td bgcolor="#FFFFCC"><b>Name</b></td>
    /// <td bgcolor="#FFFFCC"><b>Data Type</b></td>
    /// <td bgcolor="#FFFFCC"><b>Allowed Value</b></td>
    /// </tr>
    /// <tr>
    /// <td>ConnectionStatus</td>
    /// <td>string</td>
    /// <td>OK | ContentFormatMismatch | InsufficientBandwidth | UnreliableChannel | Unknown</td>
    /// </tr>
    /// </table>
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// Names match the UPnP string values exactly, so renaming a member changes what is parsed
        /// or sent.
        /// </summary>
        OK,
        ContentFormatMismatch,
        InsufficientBandwidth,
        UnreliableChannel,
        Unknown
    }
}
