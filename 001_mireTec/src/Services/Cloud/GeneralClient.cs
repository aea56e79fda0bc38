using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using mireTec.Services.Dto;
using mireTec.Shared;

namespace mireTec.Services.Cloud
{
    /// <summary>
    /// Client of the maker's cloud service (contract IGeneral) over BasicHttpBinding, at the
    /// address in the CloudServiceAddress setting. Activity, GetProductList and GetProductKeys
    /// throw when the service cannot be reached (their callers catch); NewClient, Dispose,
    /// CheckForUpdate, SendLogFile and DoPayment never throw, they report the failure instead.
    /// </summary>
    public class GeneralClient : ClientBase<IGeneral>, IDisposable
    {
        public const string DefaultAddress = "http://127.0.0.1:52200/General.svc";

        private GeneralClient(Binding binding, EndpointAddress address)
            : base(binding, address)
        {
        }

        public event EventHandler<SystemUpdateProgressEventArgs> OnCheckForUpdateProgress;
        public event EventHandler<SystemUpdateProgressEventArgs> OnCheckForUpdateProgressCompleted;
        public event EventHandler<SystemUpdateProgressEventArgs> OnLogUploadProgress;
        public event EventHandler<SystemUpdateProgressEventArgs> OnLogUploadProgressCompleted;
        public event EventHandler<SystemMessageBoxEventArgs> OnMessageBox;

        public static GeneralClient NewClient()
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            return new GeneralClient(binding, new EndpointAddress(Utility.GetSetting("CloudServiceAddress") ?? DefaultAddress));
        }

        /// <summary>
        /// Closes the client, or aborts it when it cannot be closed (after a failed call).
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (State == CommunicationState.Faulted)
                {
                    Abort();
                }
                else
                {
                    Close();
                }
            }
            catch (Exception)
            {
                Abort();
            }
        }

        public bool Activity(ActivityDto activity)
        {
            return Channel.Activity(new ActivityRequest(activity)).ActivityResult;
        }

        /// <summary>
        /// True when the service knows a newer release of the product than the given version;
        /// the outcome (or the failure) is reported through the progress events.
        /// </summary>
        public bool CheckForUpdate(string productName, Version version)
        {
            Raise(OnCheckForUpdateProgress, "Checking for updates...");
            bool newer = false;
            string message;

            try
            {
                ReleaseVersionDto release = Channel.CheckForUpdate(new CheckForUpdateRequest(new CheckForUpdateDto(productName, version))).CheckForUpdateResult;
                newer = release != null;
                message = newer ? string.Format("A new version is available: {0}", release) : "You have the latest version.";

                if (newer && OnMessageBox != null)
                {
                    OnMessageBox(this, new SystemMessageBoxEventArgs(message, "Update", 30, false));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                message = "The update check failed.";
            }

            Raise(OnCheckForUpdateProgress, message);
            Raise(OnCheckForUpdateProgressCompleted, message);
            return newer;
        }

        /// <summary>
        /// Uploads the program's log file (Utility.LogFilePath); the outcome (or the failure) is
        /// reported through the log upload events.
        /// </summary>
        public void SendLogFile()
        {
            Raise(OnLogUploadProgress, "Sending the log file...");
            string message;

            try
            {
                if (!File.Exists(Utility.LogFilePath))
                {
                    message = "There is no log file to send.";
                }
                else
                {
                    byte[] data;
                    using (var stream = new FileStream(Utility.LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        data = copy.ToArray();
                    }

                    bool accepted = Channel.PostSystemLog(new PostSystemLogRequest(new ErrorLogDto { ProductName = Constants.ApplicationName, ErrorLogData = data })).PostSystemLogResult;
                    message = accepted ? "The log file has been sent." : "The log file was not accepted.";
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                message = "The log file could not be sent.";
            }

            Raise(OnLogUploadProgressCompleted, message);
        }

        public ProductDto[] GetProductList(string productName)
        {
            return Channel.GetProduct(new GetProductRequest(productName)).GetProductResult;
        }

        /// <summary>
        /// Sends the card payment; false with the service's status text when it is not paid, or
        /// false with the failure's message when the service cannot be reached.
        /// </summary>
        public bool DoPayment(CreditCardInformation creditCardInformation, out string status)
        {
            try
            {
                DoPaymentResponse response = Channel.DoPayment(new DoPaymentRequest(creditCardInformation));
                status = response.status;
                return response.DoPaymentResult;
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                status = ex.Message;
                return false;
            }
        }

        public Guid[] GetProductKeys(string productName)
        {
            return Channel.GetInformationKeys(new GetInformationKeysRequest(productName)).GetInformationKeysResult;
        }

        private void Raise(EventHandler<SystemUpdateProgressEventArgs> handler, string message)
        {
            if (handler != null)
            {
                handler(this, new SystemUpdateProgressEventArgs(message));
            }
        }
    }
}
