namespace mireTec.DLNA.MediaReceiver.Models
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Threading;

	using OpenSource.UPnP;

	using mireTec.DLNA.MediaReceiver.Models;
	using mireTec.DLNA.MediaReceiver.Models.EventArgs;
	using mireTec.DLNA.MediaReceiver.Models.Interfaces;
	using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
	using mireTec.Shared;

	/// <summary>
	/// Contentdirectory actions simulator.
	/// </summary>
	public class ContentDirectoryActionsSimulator : IContentDirectoryActions
	{

		public event EventHandler<NewDeviceFoundEventArgs> NewDeviceFound;

		public string Name
		{
			get
			{
				return "Content Directory Simulator";
			}
		}

		public uint NumberReturned { get; private set; }

		public string Result { get; private set; }

		public uint TotalMatches { get; private set; }

		public UPnPSmartControlPoint SmartControlPoint { get; private set; }

		private void OnAddedDevice(UPnPDevice device)
		{
			Logger.Trace0(" enter.");
			try
			{
				if (this.NewDeviceFound != null)
				{
					this.NewDeviceFound(this, new NewDeviceFoundEventArgs(device));
				}
			}
			catch (Exception exc)
			{
				Logger.TraceErr(exc);
			}

			Logger.Trace0(" exit.");
		}

		public void OnCreateControlPoint()
		{
			Logger.Trace0(" enter.");
			// No real control point exists here, so Rescan does nothing in the simulator.
			this.SmartControlPoint = null;
			// Runs on a low-priority background thread so the caller is not held up and the thread
			// does not keep the process alive.
			Thread mockThread = new Thread(MockCreateDevice)
			{
				Name = "MockCreateDevice",
				IsBackground = true,
				Priority = ThreadPriority.BelowNormal
			};
			mockThread.Start();

			Logger.Trace0(" exit.");
		}

		private void MockCreateDevice()
		{
		}

		public string Browse(UPnPDevice device)
		{
			return this.Browse("0", device);
		}

		/// <summary>
		/// Method to browse a device's content directory for media.
		/// </summary>
		/// <param name="objectID"> Search condition. </param>
		/// <param name="device"> SmartControlPoint device. </param>
		/// <returns> The result of the query. </returns>
		public string Browse(string objectID, UPnPDevice device)
		{
			return this.Browse(objectID, device, 0, 0);
		}

		/// <summary>
		/// Method to browse a device's content directory for media.
		/// </summary>
		/// <param name="objectID"> Search condition. </param>
		/// <param name="device"> SmartControlPoint device. </param>
		/// <param name="startingIndex"> Lowest matched item. </param>
		/// <param name="requestedCount"> Number of items wanted. </param>
		/// <returns> The result of the query. </returns>
		public string Browse(string objectID, UPnPDevice device, uint startingIndex, uint requestedCount)
		{
			return this.Browse(device, objectID, eBrowseFlags.BrowseDirectChildren, "*", startingIndex, requestedCount, "+upnp:class,+dc:title");
		}

		/// <summary>
		/// Method to browse a device's content directory for media.
		/// </summary>
		/// <param name="device"> SmartControlPoint device. </param>
		/// <param name="objectID"> Search condition. </param>
		/// <param name="browseFlag"> Type of search. </param>
		/// <param name="filter"> Data to retrieve. </param>
		/// <param name="startingIndex"> Lowest matched item. </param>
		/// <param name="requestedCount"> Number of items wanted. </param>
		/// <param name="sortCriteria"> Sorting to use. </param>
		/// <returns> The result of the query. </returns>
		public string Browse(
			UPnPDevice device,
			string objectID,
			eBrowseFlags browseFlag,
			string filter,
			uint startingIndex,
			uint requestedCount,
			string sortCriteria)
		{
			Logger.Trace0(" enter.");
			// Checked up front so a missing folder gives a clear message instead of a
			// file-not-found error per call.
			if (!Directory.Exists(MediaServerModel.MockPath))
			{
				throw (new InvalidOperationException("MockPath '" + MediaServerModel.MockPath + "' does not exist."));
			}

			string result;

			// Recorded replies are found by friendly name and object ID, for example
			// "Server+0.xml" for the root of a device named "Server"; paging, flags, filter and
			// sort are ignored.
			string mockFilename = string.Format(CultureInfo.CurrentCulture, "{0}+{1}.xml", device.FriendlyName, objectID);
			string path = Path.Combine(MediaServerModel.MockPath, mockFilename);
			if (File.Exists(path))
			{
				result = File.ReadAllText(path);
			}
			else
			{
				// Falls back to one shared reply per device; if that file is also missing,
				// File.ReadAllText throws.
				path = Path.Combine(MediaServerModel.MockPath, string.Format(CultureInfo.CurrentCulture, "{0}+default.xml", device.FriendlyName));
				result = File.ReadAllText(path);
			}

			Logger.Trace0(" exit.");
			return result;
		}

		/// <summary>
		/// Method to find out what search capabilities a device has.
		/// </summary>
		/// <param name="device"> SmartControlPoint device. </param>
		/// <returns> The result of the query. </returns>
		public string GetSearchCapabilities(UPnPDevice device)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Method to find out how the device sorts its media.
		/// </summary>
		/// <param name="device"> SmartControlPoint device. </param>
		/// <returns> The result of the query. </returns>
		public string GetSortCapabilities(UPnPDevice device)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Method to find out the update ID of a device.
		/// </summary>
		/// <param name="device"> SmartControlPoint device. </param>
		/// <returns> The update ID of a device. </returns>
		public uint GetSystemUpdateID(UPnPDevice device)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Method that tells the smart control point to rescan for new devices.
		/// </summary>
		public void Rescan()
		{
			if (this.SmartControlPoint != null)
			{
				this.SmartControlPoint.Rescan();
			}
		}

		/// <summary>
		/// Create the xml mock data.
		/// </summary>
		/// <param name="device"> The SmartControlDevice </param>
		/// <param name="objectID"> The HuluVideo.ID </param>
		private void CreateBrowseMockData(UPnPDevice device, object objectID)
		{
			// The device's own reply, which is recorded.
			string result = new ContentDirectoryActions().Browse(objectID.ToString(), device);

			// The static flag stops a second capture from starting while one is running, across
			// every instance.
			if (!BrowseProcessing)
			{
				Directory.CreateDirectory(MediaServerModel.MockPath);

				bool success = false;
				System.Xml.Linq.XDocument xmlDocument = null;
				try
				{
					BrowseProcessing = true;

					// Parses the response text captured into result; the images it points to are
					// downloaded and the XML is rewritten to point at local copies.
					xmlDocument = System.Xml.Linq.XDocument.Load(new StringReader(result));

					System.Xml.Linq.XNamespace didl = "urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/";
					System.Xml.Linq.XNamespace dc = "http://purl.org/dc/elements/1.1/";
					System.Xml.Linq.XNamespace upnp = "urn:schemas-upnp-org:metadata-1-0/upnp/";

					if (xmlDocument.Root != null)
					{
						var elements = from e in xmlDocument.Root.Descendants(didl + "container") select e;

						// Containers get their own art, or a show picture looked up by title; only
						// when there are no containers are the items handled.
						if (elements.ToArray().Length > 0)
						{
							foreach (var item in elements)
							{
								System.Xml.Linq.XElement albumArtURIElement = item.Element(upnp + "albumArtURI");
								if (albumArtURIElement != null)
								{
									Uri imageUri = new Uri(albumArtURIElement.Value);
									string relativePath = imageUri.PathAndQuery.Replace('/', Path.DirectorySeparatorChar);
									// PathAndQuery starts with a slash, which would make
									// Path.Combine treat it as rooted and discard the mock folder.
									if (relativePath[0] == Path.DirectorySeparatorChar)
									{
										relativePath = relativePath.Substring(1);
									}

									string path = Path.Combine(MediaServerModel.MockPath, relativePath);
									string directoryName = Path.GetDirectoryName(path);
									Directory.CreateDirectory(directoryName);

									Bitmap image = Utility.GetImageFromUri(imageUri.AbsoluteUri);
									image.Save(path);

									albumArtURIElement.Value = path;
								}
								else
								{
									System.Xml.Linq.XElement titleElement = item.Element(dc + "title");
									if (titleElement != null)
									{
										string path = Path.Combine(MediaServerModel.MockPath, "images");
										Directory.CreateDirectory(path);

										Uri imageUri = Hulu.GetHuluShowPictureUri(titleElement.Value);
										if (imageUri != null)
										{
											Bitmap image = Utility.GetImageFromUri(imageUri.AbsoluteUri);
											if (image != null)
											{
												string filename = Path.GetFileName(imageUri.PathAndQuery);
												path = Path.Combine(path, filename);
												image.Save(path);
											}
										}
									}
								}
							}
						}
						else
						{
							elements = from e in xmlDocument.Root.Descendants(didl + "item") select e;
							foreach (var item in elements)
							{
								System.Xml.Linq.XElement albumArtURIElement = item.Element(upnp + "albumArtURI");
								if (albumArtURIElement != null)
								{
									Uri imageUri = new Uri(albumArtURIElement.Value);

									// Item art is saved under a name built from show or episode
									// title and season, so items of the same season share one
									// file.
									AVItem avItem = AVItem.Parse(item, device);
									avItem.Id = Utility.GetXElementAttribute(item, "id");
									avItem.ParentId = Utility.GetXElementAttribute(item, "parentID");
									AVItem huluItem = AVItem.HuluProcessing(avItem, MediaServerModel.GetInstance());
									string filename;
									if (!string.IsNullOrEmpty(huluItem.ShowTitle))
									{
										filename = huluItem.ShowTitle + "+" +
										     huluItem.ShowSeasonID;
									}
									else
									{
										filename = huluItem.EpisodeTitle + "+" + huluItem.ShowSeasonID;
									}

									filename += ".jpg";

									string path = Path.Combine(MediaServerModel.MockPath, "images");
									Directory.CreateDirectory(path);

									Bitmap image = Utility.GetImageFromUri(imageUri.AbsoluteUri);
									path = Path.Combine(path, filename);
									image.Save(path);

									albumArtURIElement.Value = path;
								}
							}
						}

						success = true;
					}
				}
				catch (Exception)
				{
					success = false;
				}
				finally
				{
					// Cleared in finally so a failed capture does not block every later one.
					BrowseProcessing = false;
				}

				{
					// Files are written under the friendly name, by which Browse reads them.
					string mockFilename = string.Format(CultureInfo.CurrentCulture, "{0}+{1}.xml", device.FriendlyName, objectID);
					string path = Path.Combine(MediaServerModel.MockPath, mockFilename);
					if (File.Exists(path))
					{
						File.Delete(path);
					}

					// On failure the unmodified response is written so the recording still exists,
					// only without local images.
					if (success)
					{
						xmlDocument.Save(path);
					}
					else
					{
						File.WriteAllText(path, result);
					}
				}
			}
		}

		protected static bool BrowseProcessing { get; set; }
	}
}
