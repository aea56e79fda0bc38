namespace mireTec.Services.Cloud
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Services.Cloud.IGeneral")]
    public interface IGeneral
    {
        
        // CODEGEN: Generating message contract since member Activity has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/Activity", ReplyAction="http://tempuri.org/IGeneral/ActivityResponse")]
        ActivityResponse Activity(ActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/Activity", ReplyAction="http://tempuri.org/IGeneral/ActivityResponse")]
        System.IAsyncResult BeginActivity(ActivityRequest request, System.AsyncCallback callback, object asyncState);
        
        ActivityResponse EndActivity(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member ActivityProtected has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
            [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IGeneral/ActivityProtected", ReplyAction = "http://tempuri.org/IGeneral/ActivityProtectedResponse")]
        ActivityProtectedResponse ActivityProtected(ActivityProtectedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/ActivityProtected", ReplyAction="http://tempuri.org/IGeneral/ActivityProtectedResponse")]
        System.IAsyncResult BeginActivityProtected(ActivityProtectedRequest request, System.AsyncCallback callback, object asyncState);
        
        ActivityProtectedResponse EndActivityProtected(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member CheckForUpdate has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/CheckForUpdate", ReplyAction="http://tempuri.org/IGeneral/CheckForUpdateResponse")]
        CheckForUpdateResponse CheckForUpdate(CheckForUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/CheckForUpdate", ReplyAction="http://tempuri.org/IGeneral/CheckForUpdateResponse")]
        System.IAsyncResult BeginCheckForUpdate(CheckForUpdateRequest request, System.AsyncCallback callback, object asyncState);
        
        CheckForUpdateResponse EndCheckForUpdate(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member CheckForUpdateProtected has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/CheckForUpdateProtected", ReplyAction="http://tempuri.org/IGeneral/CheckForUpdateProtectedResponse")]
        CheckForUpdateProtectedResponse CheckForUpdateProtected(CheckForUpdateProtectedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/CheckForUpdateProtected", ReplyAction="http://tempuri.org/IGeneral/CheckForUpdateProtectedResponse")]
        System.IAsyncResult BeginCheckForUpdateProtected(CheckForUpdateProtectedRequest request, System.AsyncCallback callback, object asyncState);
        
        CheckForUpdateProtectedResponse EndCheckForUpdateProtected(System.IAsyncResult result);
        // CODEGEN: Generating message contract since member CreateCardPayment has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IGeneral/CreateCardPayment", ReplyAction = "http://tempuri.org/IGeneral/CreateCardPaymentResponse")]
        CreateCardPaymentResponse CreateCardPayment(CreateCardPaymentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IGeneral/CreateCardPayment", ReplyAction = "http://tempuri.org/IGeneral/CreateCardPaymentResponse")]
        System.IAsyncResult BeginCreateCardPayment(CreateCardPaymentRequest request, System.AsyncCallback callback, object asyncState);
        
        CreateCardPaymentResponse EndCreateCardPayment(System.IAsyncResult result);

        // CODEGEN: Generating message contract since member CreateInformationKey has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/CreateInformationKey", ReplyAction="http://tempuri.org/IGeneral/CreateInformationKeyResponse")]
        CreateInformationKeyResponse CreateInformationKey(CreateInformationKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/CreateInformationKey", ReplyAction="http://tempuri.org/IGeneral/CreateInformationKeyResponse")]
        System.IAsyncResult BeginCreateInformationKey(CreateInformationKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        CreateInformationKeyResponse EndCreateInformationKey(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member CreateOrUpdateCardInfo has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/CreateOrUpdateCardInfo", ReplyAction="http://tempuri.org/IGeneral/CreateOrUpdateCardInfoResponse")]
        CreateOrUpdateCardInfoResponse CreateOrUpdateCardInfo(CreateOrUpdateCardInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/CreateOrUpdateCardInfo", ReplyAction="http://tempuri.org/IGeneral/CreateOrUpdateCardInfoResponse")]
        System.IAsyncResult BeginCreateOrUpdateCardInfo(CreateOrUpdateCardInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        CreateOrUpdateCardInfoResponse EndCreateOrUpdateCardInfo(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member DeleteInformationKey has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/DeleteInformationKey", ReplyAction="http://tempuri.org/IGeneral/DeleteInformationKeyResponse")]
        DeleteInformationKeyResponse DeleteInformationKey(DeleteInformationKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/DeleteInformationKey", ReplyAction="http://tempuri.org/IGeneral/DeleteInformationKeyResponse")]
        System.IAsyncResult BeginDeleteInformationKey(DeleteInformationKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        DeleteInformationKeyResponse EndDeleteInformationKey(System.IAsyncResult result);

        // CODEGEN: Generating message contract since member DoPayment has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IGeneral/DoPayment", ReplyAction = "http://tempuri.org/IGeneral/DoPaymentResponse")]
        DoPaymentResponse DoPayment(DoPaymentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/DoPayment", ReplyAction="http://tempuri.org/IGeneral/DoPaymentResponse")]
        System.IAsyncResult BeginDoPayment(DoPaymentRequest request, System.AsyncCallback callback, object asyncState);
        
        DoPaymentResponse EndDoPayment(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member DoPayment2 has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/DoPayment2", ReplyAction="http://tempuri.org/IGeneral/DoPayment2Response")]
        DoPayment2Response DoPayment2(DoPayment2Request request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/DoPayment2", ReplyAction="http://tempuri.org/IGeneral/DoPayment2Response")]
        System.IAsyncResult BeginDoPayment2(DoPayment2Request request, System.AsyncCallback callback, object asyncState);
        
        DoPayment2Response EndDoPayment2(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member RequestLicenseKey has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/RequestLicenseKey", ReplyAction="http://tempuri.org/IGeneral/RequestLicenseKeyResponse")]
        RequestLicenseKeyResponse RequestLicenseKey(RequestLicenseKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/RequestLicenseKey", ReplyAction="http://tempuri.org/IGeneral/RequestLicenseKeyResponse")]
        System.IAsyncResult BeginRequestLicenseKey(RequestLicenseKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        RequestLicenseKeyResponse EndRequestLicenseKey(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member GetBuyerLicenceKeyEmailTemplate has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/GetBuyerLicenceKeyEmailTemplate", ReplyAction="http://tempuri.org/IGeneral/GetBuyerLicenceKeyEmailTemplateResponse")]
        GetBuyerLicenceKeyEmailTemplateResponse GetBuyerLicenceKeyEmailTemplate(GetBuyerLicenceKeyEmailTemplateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/GetBuyerLicenceKeyEmailTemplate", ReplyAction="http://tempuri.org/IGeneral/GetBuyerLicenceKeyEmailTemplateResponse")]
        System.IAsyncResult BeginGetBuyerLicenceKeyEmailTemplate(GetBuyerLicenceKeyEmailTemplateRequest request, System.AsyncCallback callback, object asyncState);
        
        GetBuyerLicenceKeyEmailTemplateResponse EndGetBuyerLicenceKeyEmailTemplate(System.IAsyncResult result);

        // CODEGEN: Generating message contract since member GetInfo has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/GetInfo", ReplyAction="http://tempuri.org/IGeneral/GetInfoResponse")]
        GetInfoResponse GetInfo(GetInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/GetInfo", ReplyAction="http://tempuri.org/IGeneral/GetInfoResponse")]
        System.IAsyncResult BeginGetInfo(GetInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetInfoResponse EndGetInfo(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member GetInformationKeys has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/GetInformationKeys", ReplyAction="http://tempuri.org/IGeneral/GetInformationKeysResponse")]
        GetInformationKeysResponse GetInformationKeys(GetInformationKeysRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/GetInformationKeys", ReplyAction="http://tempuri.org/IGeneral/GetInformationKeysResponse")]
        System.IAsyncResult BeginGetInformationKeys(GetInformationKeysRequest request, System.AsyncCallback callback, object asyncState);
        
        GetInformationKeysResponse EndGetInformationKeys(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member GetUniqueId has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/GetUniqueId", ReplyAction="http://tempuri.org/IGeneral/GetUniqueIdResponse")]
        GetUniqueIdResponse GetUniqueId(GetUniqueIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/GetUniqueId", ReplyAction="http://tempuri.org/IGeneral/GetUniqueIdResponse")]
        System.IAsyncResult BeginGetUniqueId(GetUniqueIdRequest request, System.AsyncCallback callback, object asyncState);
        
        GetUniqueIdResponse EndGetUniqueId(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member IsLicenseActive has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/IsLicenseActive", ReplyAction="http://tempuri.org/IGeneral/IsLicenseActiveResponse")]
        IsLicenseActiveResponse IsLicenseActive(IsLicenseActiveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/IsLicenseActive", ReplyAction="http://tempuri.org/IGeneral/IsLicenseActiveResponse")]
        System.IAsyncResult BeginIsLicenseActive(IsLicenseActiveRequest request, System.AsyncCallback callback, object asyncState);
        
        IsLicenseActiveResponse EndIsLicenseActive(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member PostSystemLog has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/PostSystemLog", ReplyAction="http://tempuri.org/IGeneral/PostSystemLogResponse")]
        PostSystemLogResponse PostSystemLog(PostSystemLogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/PostSystemLog", ReplyAction="http://tempuri.org/IGeneral/PostSystemLogResponse")]
        System.IAsyncResult BeginPostSystemLog(PostSystemLogRequest request, System.AsyncCallback callback, object asyncState);
        
        PostSystemLogResponse EndPostSystemLog(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member PostSystemLogAndNotify has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/PostSystemLogAndNotify", ReplyAction="http://tempuri.org/IGeneral/PostSystemLogAndNotifyResponse")]
        PostSystemLogAndNotifyResponse PostSystemLogAndNotify(PostSystemLogAndNotifyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/PostSystemLogAndNotify", ReplyAction="http://tempuri.org/IGeneral/PostSystemLogAndNotifyResponse")]
        System.IAsyncResult BeginPostSystemLogAndNotify(PostSystemLogAndNotifyRequest request, System.AsyncCallback callback, object asyncState);
        
        PostSystemLogAndNotifyResponse EndPostSystemLogAndNotify(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member RequestUpdate has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/RequestUpdate", ReplyAction="http://tempuri.org/IGeneral/RequestUpdateResponse")]
        RequestUpdateResponse RequestUpdate(RequestUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/RequestUpdate", ReplyAction="http://tempuri.org/IGeneral/RequestUpdateResponse")]
        System.IAsyncResult BeginRequestUpdate(RequestUpdateRequest request, System.AsyncCallback callback, object asyncState);
        
        RequestUpdateResponse EndRequestUpdate(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member SaveTransactions has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/SaveTransactions", ReplyAction="http://tempuri.org/IGeneral/SaveTransactionsResponse")]
        SaveTransactionsResponse SaveTransactions(SaveTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/SaveTransactions", ReplyAction="http://tempuri.org/IGeneral/SaveTransactionsResponse")]
        System.IAsyncResult BeginSaveTransactions(SaveTransactionsRequest request, System.AsyncCallback callback, object asyncState);
        
        SaveTransactionsResponse EndSaveTransactions(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member SendKey has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/SendKey", ReplyAction="http://tempuri.org/IGeneral/SendKeyResponse")]
        SendKeyResponse SendKey(SendKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/SendKey", ReplyAction="http://tempuri.org/IGeneral/SendKeyResponse")]
        System.IAsyncResult BeginSendKey(SendKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        SendKeyResponse EndSendKey(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member SetReleaseVersion has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/SetReleaseVersion", ReplyAction="http://tempuri.org/IGeneral/SetReleaseVersionResponse")]
        SetReleaseVersionResponse SetReleaseVersion(SetReleaseVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/SetReleaseVersion", ReplyAction="http://tempuri.org/IGeneral/SetReleaseVersionResponse")]
        System.IAsyncResult BeginSetReleaseVersion(SetReleaseVersionRequest request, System.AsyncCallback callback, object asyncState);
        
        SetReleaseVersionResponse EndSetReleaseVersion(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member SetReleaseVersionProtected has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/SetReleaseVersionProtected", ReplyAction="http://tempuri.org/IGeneral/SetReleaseVersionProtectedResponse")]
        SetReleaseVersionProtectedResponse SetReleaseVersionProtected(SetReleaseVersionProtectedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/SetReleaseVersionProtected", ReplyAction="http://tempuri.org/IGeneral/SetReleaseVersionProtectedResponse")]
        System.IAsyncResult BeginSetReleaseVersionProtected(SetReleaseVersionProtectedRequest request, System.AsyncCallback callback, object asyncState);
        
        SetReleaseVersionProtectedResponse EndSetReleaseVersionProtected(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since member GetProduct has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/GetProduct", ReplyAction="http://tempuri.org/IGeneral/GetProductResponse")]
        GetProductResponse GetProduct(GetProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/GetProduct", ReplyAction="http://tempuri.org/IGeneral/GetProductResponse")]
        System.IAsyncResult BeginGetProduct(GetProductRequest request, System.AsyncCallback callback, object asyncState);
        
        GetProductResponse EndGetProduct(System.IAsyncResult result);

        // CODEGEN: Generating message contract since member Version has one or more message parameters and at least one parameter has additional schema information that requires wrapping in an XmlElement
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGeneral/Version", ReplyAction="http://tempuri.org/IGeneral/VersionResponse")]
        VersionResponse Version(VersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGeneral/Version", ReplyAction="http://tempuri.org/IGeneral/VersionResponse")]
        System.IAsyncResult BeginVersion(VersionRequest request, System.AsyncCallback callback, object asyncState);
        
        VersionResponse EndVersion(System.IAsyncResult result);
    }
}
