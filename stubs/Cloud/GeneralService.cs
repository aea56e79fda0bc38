// Stand-in of the maker's cloud service (contract IGeneral), for running and testing this project.
// Licence calls always refuse; payments always answer unpaid; activities and uploaded logs are
// recorded, a file per record, in the Activities and Logs folders of the data folder; the product
// list and the latest versions come from the data folder's products.txt.
namespace CloudService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Text;
    using mireTec.Services.Cloud;
    using mireTec.Services.Dto;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public partial class GeneralService : IGeneral
    {
        /// <summary>
        /// The status of every payment: "code,subcode,reason code,text", the form the purchase
        /// pages split on commas to show the text.
        /// </summary>
        private const string Unpaid = "2,1,2,Not paid: the stand-in cloud service takes no payments";

        private readonly string _dataFolder;

        public GeneralService(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public ActivityResponse Activity(ActivityRequest request)
        {
            ActivityDto activity = request.activity;
            var text = new StringBuilder();
            text.AppendLine("ProductName=" + activity.ProductName);
            text.AppendLine("MachineId=" + activity.MachineId);
            text.AppendLine("SessionId=" + activity.SessionId);
            text.AppendLine("Created=" + activity.Created.ToString("o", CultureInfo.InvariantCulture));
            text.AppendLine("IPAddress=" + activity.IPAddress);
            text.AppendLine("CallerAddress=" + CallerAddress());
            text.AppendLine("Data=" + activity.Data);
            Record("Activities", ".txt", Encoding.UTF8.GetBytes(text.ToString()));
            return new ActivityResponse(true);
        }

        public ActivityProtectedResponse ActivityProtected(ActivityProtectedRequest request)
        {
            return new ActivityProtectedResponse(Activity(new ActivityRequest(request.activity)).ActivityResult);
        }

        public CheckForUpdateResponse CheckForUpdate(CheckForUpdateRequest request)
        {
            ProductDto latest = Newer(request.checkForUpdate);
            return new CheckForUpdateResponse(latest == null ? null : new ReleaseVersionDto { ProductName = latest.Name, Version = latest.Version, ReleaseDate = latest.ReleaseDate });
        }

        public CheckForUpdateProtectedResponse CheckForUpdateProtected(CheckForUpdateProtectedRequest request)
        {
            return new CheckForUpdateProtectedResponse(CheckForUpdate(new CheckForUpdateRequest(request.checkForUpdate)).CheckForUpdateResult);
        }

        public CreateCardPaymentResponse CreateCardPayment(CreateCardPaymentRequest request)
        {
            return new CreateCardPaymentResponse(Unpaid);
        }

        public CreateInformationKeyResponse CreateInformationKey(CreateInformationKeyRequest request)
        {
            return new CreateInformationKeyResponse(false);
        }

        public CreateOrUpdateCardInfoResponse CreateOrUpdateCardInfo(CreateOrUpdateCardInfoRequest request)
        {
            return new CreateOrUpdateCardInfoResponse(false);
        }

        public DeleteInformationKeyResponse DeleteInformationKey(DeleteInformationKeyRequest request)
        {
            return new DeleteInformationKeyResponse(false);
        }

        public DoPaymentResponse DoPayment(DoPaymentRequest request)
        {
            return new DoPaymentResponse(false, Unpaid);
        }

        public DoPayment2Response DoPayment2(DoPayment2Request request)
        {
            return new DoPayment2Response(false, Unpaid);
        }

        public RequestLicenseKeyResponse RequestLicenseKey(RequestLicenseKeyRequest request)
        {
            return new RequestLicenseKeyResponse(null);
        }

        public GetBuyerLicenceKeyEmailTemplateResponse GetBuyerLicenceKeyEmailTemplate(GetBuyerLicenceKeyEmailTemplateRequest request)
        {
            return new GetBuyerLicenceKeyEmailTemplateResponse(null);
        }

        public GetInfoResponse GetInfo(GetInfoRequest request)
        {
            return new GetInfoResponse("Stand-in cloud service, data folder " + _dataFolder);
        }

        public GetInformationKeysResponse GetInformationKeys(GetInformationKeysRequest request)
        {
            return new GetInformationKeysResponse(new Guid[0]);
        }

        public GetUniqueIdResponse GetUniqueId(GetUniqueIdRequest request)
        {
            return new GetUniqueIdResponse(Guid.NewGuid());
        }

        public IsLicenseActiveResponse IsLicenseActive(IsLicenseActiveRequest request)
        {
            return new IsLicenseActiveResponse(false);
        }

        public PostSystemLogResponse PostSystemLog(PostSystemLogRequest request)
        {
            Record("Logs", "-" + request.errorLog.ProductName + ".log", request.errorLog.ErrorLogData ?? new byte[0]);
            return new PostSystemLogResponse(true);
        }

        public PostSystemLogAndNotifyResponse PostSystemLogAndNotify(PostSystemLogAndNotifyRequest request)
        {
            return new PostSystemLogAndNotifyResponse(PostSystemLog(new PostSystemLogRequest(request.errorLog)).PostSystemLogResult);
        }

        public RequestUpdateResponse RequestUpdate(RequestUpdateRequest request)
        {
            return new RequestUpdateResponse(Newer(request.checkForUpdate));
        }

        public SaveTransactionsResponse SaveTransactions(SaveTransactionsRequest request)
        {
            return new SaveTransactionsResponse(false);
        }

        public SendKeyResponse SendKey(SendKeyRequest request)
        {
            return new SendKeyResponse(false);
        }

        public SetReleaseVersionResponse SetReleaseVersion(SetReleaseVersionRequest request)
        {
            return new SetReleaseVersionResponse(false);
        }

        public SetReleaseVersionProtectedResponse SetReleaseVersionProtected(SetReleaseVersionProtectedRequest request)
        {
            return new SetReleaseVersionProtectedResponse(false);
        }

        public GetProductResponse GetProduct(GetProductRequest request)
        {
            return new GetProductResponse(Products(request.productName).ToArray());
        }

        public VersionResponse Version(VersionRequest request)
        {
            ProductDto latest = Latest(request.productName);
            return new VersionResponse(latest == null ? null : latest.Version);
        }

        /// <summary>
        /// The products of products.txt with the given name. Each line:
        /// Name;FriendlyName;Price;Version;ReleaseDate (yyyy-MM-dd);DownloadLink (may be empty);
        /// lines starting with # are comments.
        /// </summary>
        private List<ProductDto> Products(string productName)
        {
            var products = new List<ProductDto>();
            string path = Path.Combine(_dataFolder, "products.txt");

            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string[] fields = line.Split(';');
                if (line.StartsWith("#") || fields.Length < 6 || fields[0] != productName)
                {
                    continue;
                }

                products.Add(new ProductDto
                {
                    Name = fields[0],
                    FriendlyName = fields[1],
                    Price = decimal.Parse(fields[2], CultureInfo.InvariantCulture),
                    Version = fields[3],
                    ReleaseDate = DateTime.ParseExact(fields[4], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                    DownloadLink = fields[5].Length == 0 ? null : new Uri(fields[5])
                });
            }

            return products;
        }

        private ProductDto Latest(string productName)
        {
            return Products(productName).OrderByDescending(p => new Version(p.Version)).FirstOrDefault();
        }

        /// <summary>
        /// The latest release of the product when it is newer than the version asked about.
        /// </summary>
        private ProductDto Newer(CheckForUpdateDto checkForUpdate)
        {
            ProductDto latest = Latest(checkForUpdate.ProductName);
            return latest != null && new Version(latest.Version).CompareTo(checkForUpdate.Version) > 0 ? latest : null;
        }

        private void Record(string folder, string suffix, byte[] content)
        {
            string directory = Path.Combine(_dataFolder, folder);
            Directory.CreateDirectory(directory);
            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + "-" + Guid.NewGuid().ToString("N") + suffix;
            File.WriteAllBytes(Path.Combine(directory, name), content);
            Console.WriteLine("recorded " + Path.Combine(folder, name));
        }

        private static string CallerAddress()
        {
            var endpoint = (RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name];
            return endpoint.Address;
        }
    }
}
