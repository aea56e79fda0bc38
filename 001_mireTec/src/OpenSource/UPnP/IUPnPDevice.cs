namespace OpenSource.UPnP
{
	/// <summary>
	/// This interface provides access to the underlying UPnPDevice.
	/// </summary>
	public interface IUPnPDevice
	{
		/// <summary>
		/// This method returns a reference to the underlying device.
		/// </summary>
		UPnPDevice GetUPnPDevice();
	}
}
