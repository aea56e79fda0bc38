namespace OpenSource.UPnP
{
	/// <summary>
	/// This interface provides access to the underlying UPnPService.
	/// </summary>
	public interface IUPnPService
	{
		/// <summary>
		/// This method returns a reference to the underlying service.
		/// </summary>
		UPnPService GetUPnPService();
	}
}
