/*
 * Fetches one AVItem's playback address into a file named after a GUID in a media folder. For a
 * local or UNC address it uses the existing file and copies nothing. Progress, trigger-progress,
 * byte-trigger and completion notifications are not raised inline; they are handed to a
 * ThreadedActionQueue that each Download call creates, and each one calls back into the owning
 * IDownloadAction. The byte trigger fires once per call, when the downloaded total first reaches a
 * threshold. Download's finally block waits for the queue to empty, disposes it and then sets
 * Event.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;

using mireTec.Shared;
using mireTec.Shared.Interfaces;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;

namespace mireTec.DLNA.MediaReceiver.Models
{
	internal class DownloadInformation : IDownloadInformation, IDisposable
	{

		/// <summary>
		/// Uses Utility.MediaTemporaryFolder as the folder for downloaded files.
		/// </summary>
		public DownloadInformation(AVItem item, Guid itemId, Object userState, IDownloadAction action)
			: this(item, itemId, userState, action, Utility.MediaTemporaryFolder)
		{
		}

		public DownloadInformation(AVItem item, Guid itemId, Object userState, IDownloadAction action, DirectoryInfo mediaFolder)
		{
			Logger.Trace0("enter.");
						
			this.Item = item;
			this.ItemId = itemId;
			this.UserState = userState;
			this.Action = action;
			this.MediaFolder = mediaFolder;
			// Created unset. Download resets it when it starts and sets it in its finally block,
			// so a thread waiting on it is released only after cleanup.
			this.Event = new ManualResetEvent(false);

			Logger.Trace0("exit.");
		}

		#region Instance Data Members
		
		#region IDownloadInformation Members

		public DirectoryInfo MediaFolder
		{
			get;
			set;
		}


		/// <summary>
		/// Replaced by a new queue on every Download call and disposed when that call ends.
		/// </summary>
		private IThreadedActionQueue<Object> ActionQueue
		{
			get;
			set;
		}

		public AVItem Item
		{
			get;
			private set;
		}

		public Guid ItemId
		{
			get;
			private set;
		}

		public Object UserState
		{
			get;
			private set;
		}

		/// <summary>
		/// Download sets this back to false when it starts, so a cancel requested before the call
		/// begins is lost.
		/// </summary>
		public bool CancelDownload
		{
			get;
			set;
		}
				
		public IDownloadAction Action
		{
			get;
			private set;
		}

		public EventWaitHandle Event
		{
			get;
			set;
		}

		public bool PreAllocateDownloadFile
		{
			get;
			set;
		}

		/// <summary>
		/// Used in place of Item.Size when the item reports a size of 0.
		/// </summary>
		public UInt64 DefaultPreAllocationSizeInBytes
		{
			get;
			set;
		}

		/// <summary>
		/// Queued at most once per Download call: after the threshold is crossed, or at once for a
		/// local file.
		/// </summary>
		public EventHandler OnByteTrigger
		{
			get;
			set;
		}

		/// <summary>
		/// Writes Item.Icon as "&lt;ItemId&gt;.png" in the media folder. For a local file a failed
		/// save is only logged; during a network download it ends the download through the outer
		/// catch.
		/// </summary>
		public bool SaveItemIcon
		{
			get;
			set;
		}

		public bool IsDownloading
		{
			get;
			private set;
		}

		/// <summary>
		/// Reset to 0 before each network download. It also gives the length the file is finally
		/// cut to.
		/// </summary>
		public UInt64 TotalBytesDownloaded
		{
			get;
			private set;
		}

		#endregion Members

		private FileStream OutputStream
		{
			get;
			set;
		}

		#endregion Data members
		
		#region Public Instance Methods


		public void Download()
		{
			this.Download(0);
		}


		/// <summary>
		/// A byteTrigger of 0 means Defaults.DefaultBufferBytes is used as the threshold.
		/// </summary>
		public void Download(UInt64 byteTrigger)
		{
			Logger.Trace0("enter.");

			#region Parameter Validation

			// This check runs before the try block, so a rejected call raises no completion
			// notification and never sets Event.
			if (ItemId == Guid.Empty)
			{
				throw new ArgumentException("Argument cannot be Guid.Empty.");
			}

			#endregion

			//Constants
			const Int32 BufferLengthInBytes = 1048576;
			
			Stream inputStream = null;
			this.CancelDownload = false;
			Boolean byteTriggerFired = false;
			WebClient webClient = null;
			UInt64 triggerAmount = byteTrigger;
			this.OutputStream = null;

			#region Threaded action queue 

			// A new queue for each call, because the previous one was disposed at the end of the
			// last call.
			this.ActionQueue = new ThreadedActionQueue<Object>("Download Actions", ThreadPriority.BelowNormal);

			#endregion

			try
			{
				try
				{
					#region Download

					Logger.Trace0("Event.Reset");
					this.Event.Reset();

					String directoryName = this.MediaFolder.FullName;
					// The extension of the address's path alone, without host, port or query; empty when it has none.
					String extension = Path.GetExtension(Item.PlaybackUri.AbsolutePath);
					// The name is the ItemId alone. For example, an address whose path ends in
					// "/music/track.mp3" is saved as "<ItemId>.mp3" in MediaFolder, and its icon
					// as "<ItemId>.png".
					String fileName = Path.Combine(directoryName, String.Format(CultureInfo.CurrentCulture, @"{0}", ItemId));

					//Check if playback uri is a local file.
					if ((Item.PlaybackUri.IsFile) || (Item.PlaybackUri.IsUnc))
					{
						// This is a local file, so skip the download.
						Logger.TraceInfo("Input is a file. Bypassing download action: {0}", Item.PlaybackUri.AbsoluteUri);
						// MediaFile points at the source file itself; nothing is counted in
						// TotalBytesDownloaded.
						this.MediaFile = new FileInfo(Item.PlaybackUri.LocalPath);

						try
						{
							// Attempt to save the icon data.
							if (SaveItemIcon && (Item.Icon != null))
							{
								Item.Icon.Save(new FileInfo(fileName + ".png").FullName, ImageFormat.Png);
							}
						}
						catch (Exception ex)
						{
							Logger.TraceErr(ex);
						}

						// Invoke event to notify threads.
						InvokeProgressChanged(0);
						InvokeTriggerProgressChanged(0, 0);

						//Simulate byte trigger.
						InvokeByteTrigger();

						//Fire download complete.
						this.InvokeDownloadCompleted(null, false);
					}
					else
					{
						// Download the file.

						this.MediaFile = new FileInfo(fileName + extension);

						webClient = new WebClient();

						Logger.TraceInfo("Opening input stream: {0}", Item.PlaybackUri.AbsoluteUri);
						inputStream = new BufferedStream(webClient.OpenRead(Item.PlaybackUri.AbsoluteUri));
						Logger.TraceInfo("Input stream is opened");

						UInt64 bytesRead;
						Byte[] buffer = new Byte[BufferLengthInBytes];

						if (SaveItemIcon && (Item.Icon != null))
						{
							FileInfo iconFile = new FileInfo(fileName + ".png");
							Item.Icon.Save(iconFile.FullName, ImageFormat.Png);
						}
						
						this.TotalBytesDownloaded = 0;
						this.InvokeProgressChanged(this.TotalBytesDownloaded);

						// Default to download buffer size.
						if (triggerAmount < 1)
						{
							triggerAmount = Defaults.DefaultBufferBytes;
						}
						Logger.TraceInfo("Byte trigger at {0:n} bytes downloaded.", triggerAmount);
						this.InvokeTriggerProgressChanged(this.TotalBytesDownloaded, triggerAmount);
						

						// FileMode.Create truncates any file of the same name. The share flags let
						// other code open the file while it is still being written.
						this.OutputStream = new FileStream(this.MediaFile.FullName, FileMode.Create, FileAccess.Write, FileShare.Read | FileShare.Write | FileShare.Delete);

						if (this.PreAllocateDownloadFile)
						{
							// Example: if Item.Size is 10,000,000 and the download is cancelled
							// after 6,000,000 bytes, the file is first sized to 10,000,000, then
							// cut back to 6,000,000 by InvokeDownloadCompleted. Seeking back to 0
							// makes the writes start at the beginning.
							UInt64 preAllocationSizeInBytes = this.Item.Size;

							if (preAllocationSizeInBytes < 1)
							{
								preAllocationSizeInBytes = this.DefaultPreAllocationSizeInBytes;
							}

							Logger.TraceInfo("Preallocating {0:n} byte file.", preAllocationSizeInBytes);
							this.OutputStream.SetLength((long)preAllocationSizeInBytes);
							this.OutputStream.Seek(0, SeekOrigin.Begin);
						}

						this.IsDownloading = true;

						do
						{
							// See if the caller requested a cancellation.
							if (this.CancelDownload)
							{
								Logger.TraceInfo("Download stop requested.");
								break;
							}

							// Download the next block.
							bytesRead = (UInt64)(inputStream.Read(buffer, 0, BufferLengthInBytes));

							// Check if we actually did download a block.
							if (bytesRead > 0)
							{
								// Write block to disk.
								this.OutputStream.Write(buffer, 0, (int)bytesRead);

								#region Progress Reporting

								// Add to our counter.
								this.TotalBytesDownloaded += bytesRead;

								// Fire byte trigger if we have enough data (one time only).
								if (byteTriggerFired == false)
								{
									// Example with full 1 MiB reads and a threshold of 3,000,000:
									// after 1,048,576 and 2,097,152 bytes only trigger progress is
									// queued. At 3,145,728 bytes the byte trigger fires, and no
									// further trigger progress follows.
									if (TotalBytesDownloaded >= triggerAmount)
									{
										byteTriggerFired = true;
										Logger.TraceInfo("Firing trigger at {0:n} bytes.", triggerAmount);
										this.InvokeByteTrigger();
									}
									else
									{
										this.InvokeTriggerProgressChanged(this.TotalBytesDownloaded, triggerAmount);
									}
								}

								// Notify our image view to update the progress bar.
								this.InvokeProgressChanged(this.TotalBytesDownloaded);

								#endregion
							}

						// Download is complete when bytes read is zero.
						} while (bytesRead > 0);

						ActionQueue.Clear();

						// Stop writing.
						this.IsDownloading = false;
						// The length logged here can still be the pre-allocated size, because the
						// file is trimmed only inside InvokeDownloadCompleted.
						Logger.TraceInfo("Download complete: {0} {1:n} bytes.", this.MediaFile.FullName, this.OutputStream.Length);

						// Fire download complete.
						this.InvokeDownloadCompleted(null, CancelDownload);

						// Close input stream.
						Logger.TraceInfo("Closing input stream.");
						inputStream.Close();
						inputStream.Dispose();
						inputStream = null;
					}

            #endregion
				}
				catch (Exception ex)
				{
					Logger.TraceErr(ex);
					// Reports the failure as a completion with cancelled set to false.
					// InvokeDownloadCompleted also trims and closes a partly written file.
					this.InvokeDownloadCompleted(ex, false);
				}
			}
			finally
			{
				this.IsDownloading = false;

				#region Cleanup

				// Normally already null, because InvokeDownloadCompleted closed it. This branch
				// covers a failure that happened before that point.
				if (this.OutputStream != null)
				{
					Logger.TraceInfo("Closing output stream in *finally* block.");
					this.OutputStream.Close();
					this.OutputStream.Dispose();
					this.OutputStream = null;
				}

				if (inputStream != null)
				{
					Logger.TraceInfo("Closing input stream in *finally* block.");
					inputStream.Close();
					inputStream.Dispose();
				}

				if (webClient != null)
				{
					webClient.Dispose();
				}

				// Dispose drops what is still queued, so the notifications, the completion among
				// them, are let run first.
				while (this.ActionQueue.Queue.Length > 0)
				{
					Thread.Sleep(this.ActionQueue.PauseTimeBetweenQueueCheckInMilliseconds);
				}

				this.ActionQueue.Dispose();

				#endregion


				#region Event

				Logger.Trace0("Event.Set");
				// Set last, after the queue has emptied and been disposed.
				this.Event.Set();

				#endregion
			}
			
			Logger.Trace0("exit.");
		}

		/// <summary>
		/// Queues the completion notification. Then, even if queuing throws, it flushes the output
		/// file, cuts it to TotalBytesDownloaded and closes it. Cutting the file undoes any
		/// pre-allocation beyond the bytes actually received. The notification reads UserState when
		/// it runs, not when it is queued.
		/// </summary>
		private void InvokeDownloadCompleted(Exception exception, Boolean cancelled)
		{
			Logger.Trace0("enter.");

			try
			{
				this.ActionQueue.Enqueue(new ThreadedActionQueueItem<Object>((o) => 
				{
					this.Action.OnDownloadCompleted(new DownloadCompleteEventArgs(exception, cancelled, this.UserState));
				}));
			}
			finally
			{
				if (this.OutputStream != null)
				{
					Logger.TraceInfo("Closing output stream.");
					this.OutputStream.Flush();
					this.OutputStream.SetLength((long)this.TotalBytesDownloaded);
					this.OutputStream.Close();
					this.OutputStream.Dispose();
					this.OutputStream = null;
				}
				else
				{
					Logger.TraceInfo("Output stream is already closed.");
				}
			}

			Logger.Trace0("exit.");
		}

		/// <summary>
		/// Invokes the byte trigger event.
		/// </summary>
		private void InvokeByteTrigger()
		{
			Logger.Trace0("enter.");
			
			//Invoke the Byte Trigger handler in an asynchronous thread.
			if (this.OnByteTrigger != null)
			{
				// The handler is checked again when the action runs, because it can be cleared
				// after it was queued.
				this.ActionQueue.Enqueue(new Action<Object>((o) => 
				{
					if (OnByteTrigger != null)
					{
						OnByteTrigger(this, System.EventArgs.Empty);
					}
					Logger.TraceInfo("Byte trigger fired.");
				}));
			}

			Logger.Trace0("exit.");
		}


		//Asynchronous notification of progress.
		private void InvokeProgressChanged(UInt64 fileOffset)
		{
			Logger.Trace0("enter.");

			// fileOffset is captured at the time of queuing, so each notification reports the
			// total as it stood when it was queued, even if it runs later.
			this.ActionQueue.Enqueue(new ThreadedActionQueueItem<object>((o) => 
			{
				int percentComplete;
				//Prevents divide by zero exception; happens when download starts before total size is communicated.
				if (this.Item.Size > 0)
				{
					percentComplete = Utility.ComputePercent(this.Item.Size, fileOffset);
				}
				else
				{
					percentComplete = -1;
				}

				this.Action.OnProgressChanged(new DownloadEventArgs(percentComplete, fileOffset, this.Item, this.UserState));
			}));
			
			Logger.Trace0("exit.");
		}


		private void InvokeTriggerProgressChanged(UInt64 fileOffset, UInt64 triggerByteCount)
		{
			Logger.Trace0("enter.");

			this.ActionQueue.Enqueue(new ThreadedActionQueueItem<object>((o) => 
			{
				// The percentage is measured against the trigger threshold, not against the file
				// size.
				int percentComplete = Utility.ComputePercent(triggerByteCount, fileOffset);
				this.Action.OnTriggerProgressChanged(new DownloadEventArgs(percentComplete, fileOffset, this.Item, this.UserState));
			}));
			
			Logger.Trace0("exit.");
		}


		#endregion

		#region Public Instance Properties


		/// <summary>
		/// Set before any bytes arrive, so it already names the target file while that file is
		/// still growing.
		/// </summary>
		public FileInfo MediaFile
		{
			get;
			private set;
		}


		#endregion

		#region Implementation of IDisposable

		private Boolean _disposed;

		/// <summary>
		/// Disposes only the action queue, and does so at most once.
		/// </summary>
		public void Dispose()
		{
			if (!_disposed)
			{
				_disposed = true;
				if (this.ActionQueue != null)
				{
					this.ActionQueue.Dispose();
				}
			}
		}
		#endregion
	}
}
