namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Direction values.
    /// <p><B>UPnP Forum Definition:</B></p>
    /// <table bgcolor="#C0C0C0" border="1">
    /// <tr>
    /// <td bgcolor="#FFFFCC"><b>Name</b></td>
    /// <td bgcolor="#FFFFCC"><b>Data Type</b></td>
    /// <td bgcolor="#FFFFCC"><b>Allowed Value</b></td>
    /// </tr>
    /// <tr>
    /// <td>Direction</td>
    /// <td>string</td>
    /// <td>Input | Output</td>
    /// </tr>
    /// </table>
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Names match the UPnP string values Input and Output, so members must not be renamed.
        /// </summary>
        Input,
        Output
    }
}
