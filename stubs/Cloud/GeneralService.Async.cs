// Stand-in of the maker's cloud service, for running and testing this project: the
// asynchronous halves of IGeneral. WCF dispatches the synchronous operations; these complete at
// once with the same answer.
namespace CloudService
{
    using System;
    using System.Threading.Tasks;
    using mireTec.Services.Cloud;

    public partial class GeneralService
    {
        public IAsyncResult BeginActivity(ActivityRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(Activity(request), callback, asyncState);
        }

        public ActivityResponse EndActivity(IAsyncResult result)
        {
            return ((Task<ActivityResponse>)result).Result;
        }

        public IAsyncResult BeginActivityProtected(ActivityProtectedRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(ActivityProtected(request), callback, asyncState);
        }

        public ActivityProtectedResponse EndActivityProtected(IAsyncResult result)
        {
            return ((Task<ActivityProtectedResponse>)result).Result;
        }

        public IAsyncResult BeginCheckForUpdate(CheckForUpdateRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(CheckForUpdate(request), callback, asyncState);
        }

        public CheckForUpdateResponse EndCheckForUpdate(IAsyncResult result)
        {
            return ((Task<CheckForUpdateResponse>)result).Result;
        }

        public IAsyncResult BeginCheckForUpdateProtected(CheckForUpdateProtectedRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(CheckForUpdateProtected(request), callback, asyncState);
        }

        public CheckForUpdateProtectedResponse EndCheckForUpdateProtected(IAsyncResult result)
        {
            return ((Task<CheckForUpdateProtectedResponse>)result).Result;
        }

        public IAsyncResult BeginCreateCardPayment(CreateCardPaymentRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(CreateCardPayment(request), callback, asyncState);
        }

        public CreateCardPaymentResponse EndCreateCardPayment(IAsyncResult result)
        {
            return ((Task<CreateCardPaymentResponse>)result).Result;
        }

        public IAsyncResult BeginCreateInformationKey(CreateInformationKeyRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(CreateInformationKey(request), callback, asyncState);
        }

        public CreateInformationKeyResponse EndCreateInformationKey(IAsyncResult result)
        {
            return ((Task<CreateInformationKeyResponse>)result).Result;
        }

        public IAsyncResult BeginCreateOrUpdateCardInfo(CreateOrUpdateCardInfoRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(CreateOrUpdateCardInfo(request), callback, asyncState);
        }

        public CreateOrUpdateCardInfoResponse EndCreateOrUpdateCardInfo(IAsyncResult result)
        {
            return ((Task<CreateOrUpdateCardInfoResponse>)result).Result;
        }

        public IAsyncResult BeginDeleteInformationKey(DeleteInformationKeyRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(DeleteInformationKey(request), callback, asyncState);
        }

        public DeleteInformationKeyResponse EndDeleteInformationKey(IAsyncResult result)
        {
            return ((Task<DeleteInformationKeyResponse>)result).Result;
        }

        public IAsyncResult BeginDoPayment(DoPaymentRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(DoPayment(request), callback, asyncState);
        }

        public DoPaymentResponse EndDoPayment(IAsyncResult result)
        {
            return ((Task<DoPaymentResponse>)result).Result;
        }

        public IAsyncResult BeginDoPayment2(DoPayment2Request request, AsyncCallback callback, object asyncState)
        {
            return Completed(DoPayment2(request), callback, asyncState);
        }

        public DoPayment2Response EndDoPayment2(IAsyncResult result)
        {
            return ((Task<DoPayment2Response>)result).Result;
        }

        public IAsyncResult BeginRequestLicenseKey(RequestLicenseKeyRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(RequestLicenseKey(request), callback, asyncState);
        }

        public RequestLicenseKeyResponse EndRequestLicenseKey(IAsyncResult result)
        {
            return ((Task<RequestLicenseKeyResponse>)result).Result;
        }

        public IAsyncResult BeginGetBuyerLicenceKeyEmailTemplate(GetBuyerLicenceKeyEmailTemplateRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(GetBuyerLicenceKeyEmailTemplate(request), callback, asyncState);
        }

        public GetBuyerLicenceKeyEmailTemplateResponse EndGetBuyerLicenceKeyEmailTemplate(IAsyncResult result)
        {
            return ((Task<GetBuyerLicenceKeyEmailTemplateResponse>)result).Result;
        }

        public IAsyncResult BeginGetInfo(GetInfoRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(GetInfo(request), callback, asyncState);
        }

        public GetInfoResponse EndGetInfo(IAsyncResult result)
        {
            return ((Task<GetInfoResponse>)result).Result;
        }

        public IAsyncResult BeginGetInformationKeys(GetInformationKeysRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(GetInformationKeys(request), callback, asyncState);
        }

        public GetInformationKeysResponse EndGetInformationKeys(IAsyncResult result)
        {
            return ((Task<GetInformationKeysResponse>)result).Result;
        }

        public IAsyncResult BeginGetUniqueId(GetUniqueIdRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(GetUniqueId(request), callback, asyncState);
        }

        public GetUniqueIdResponse EndGetUniqueId(IAsyncResult result)
        {
            return ((Task<GetUniqueIdResponse>)result).Result;
        }

        public IAsyncResult BeginIsLicenseActive(IsLicenseActiveRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(IsLicenseActive(request), callback, asyncState);
        }

        public IsLicenseActiveResponse EndIsLicenseActive(IAsyncResult result)
        {
            return ((Task<IsLicenseActiveResponse>)result).Result;
        }

        public IAsyncResult BeginPostSystemLog(PostSystemLogRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(PostSystemLog(request), callback, asyncState);
        }

        public PostSystemLogResponse EndPostSystemLog(IAsyncResult result)
        {
            return ((Task<PostSystemLogResponse>)result).Result;
        }

        public IAsyncResult BeginPostSystemLogAndNotify(PostSystemLogAndNotifyRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(PostSystemLogAndNotify(request), callback, asyncState);
        }

        public PostSystemLogAndNotifyResponse EndPostSystemLogAndNotify(IAsyncResult result)
        {
            return ((Task<PostSystemLogAndNotifyResponse>)result).Result;
        }

        public IAsyncResult BeginRequestUpdate(RequestUpdateRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(RequestUpdate(request), callback, asyncState);
        }

        public RequestUpdateResponse EndRequestUpdate(IAsyncResult result)
        {
            return ((Task<RequestUpdateResponse>)result).Result;
        }

        public IAsyncResult BeginSaveTransactions(SaveTransactionsRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(SaveTransactions(request), callback, asyncState);
        }

        public SaveTransactionsResponse EndSaveTransactions(IAsyncResult result)
        {
            return ((Task<SaveTransactionsResponse>)result).Result;
        }

        public IAsyncResult BeginSendKey(SendKeyRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(SendKey(request), callback, asyncState);
        }

        public SendKeyResponse EndSendKey(IAsyncResult result)
        {
            return ((Task<SendKeyResponse>)result).Result;
        }

        public IAsyncResult BeginSetReleaseVersion(SetReleaseVersionRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(SetReleaseVersion(request), callback, asyncState);
        }

        public SetReleaseVersionResponse EndSetReleaseVersion(IAsyncResult result)
        {
            return ((Task<SetReleaseVersionResponse>)result).Result;
        }

        public IAsyncResult BeginSetReleaseVersionProtected(SetReleaseVersionProtectedRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(SetReleaseVersionProtected(request), callback, asyncState);
        }

        public SetReleaseVersionProtectedResponse EndSetReleaseVersionProtected(IAsyncResult result)
        {
            return ((Task<SetReleaseVersionProtectedResponse>)result).Result;
        }

        public IAsyncResult BeginGetProduct(GetProductRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(GetProduct(request), callback, asyncState);
        }

        public GetProductResponse EndGetProduct(IAsyncResult result)
        {
            return ((Task<GetProductResponse>)result).Result;
        }

        public IAsyncResult BeginVersion(VersionRequest request, AsyncCallback callback, object asyncState)
        {
            return Completed(Version(request), callback, asyncState);
        }

        public VersionResponse EndVersion(IAsyncResult result)
        {
            return ((Task<VersionResponse>)result).Result;
        }

        private static IAsyncResult Completed<T>(T response, AsyncCallback callback, object asyncState)
        {
            var completion = new TaskCompletionSource<T>(asyncState);
            completion.SetResult(response);
            if (callback != null)
            {
                callback(completion.Task);
            }

            return completion.Task;
        }
    }
}
