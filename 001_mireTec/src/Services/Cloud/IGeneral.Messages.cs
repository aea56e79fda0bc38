namespace mireTec.Services.Cloud
{
    // The request and response messages of the operations of IGeneral, in the form svcutil
    // generates for wrapped message contracts; the bodies carry the Dto classes of Services/Dto.
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Activity", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ActivityRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ActivityDto activity;
        
        public ActivityRequest()
        {
        }
        
        public ActivityRequest(mireTec.Services.Dto.ActivityDto activity)
        {
            this.activity = activity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ActivityResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ActivityResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool ActivityResult;
        
        public ActivityResponse()
        {
        }
        
        public ActivityResponse(bool ActivityResult)
        {
            this.ActivityResult = ActivityResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ActivityProtected", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ActivityProtectedRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public mireTec.Services.Dto.ActivityDto activity;
        
        public ActivityProtectedRequest()
        {
        }
        
        public ActivityProtectedRequest(string password, mireTec.Services.Dto.ActivityDto activity)
        {
            this.password = password;
            this.activity = activity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ActivityProtectedResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ActivityProtectedResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool ActivityProtectedResult;
        
        public ActivityProtectedResponse()
        {
        }
        
        public ActivityProtectedResponse(bool ActivityProtectedResult)
        {
            this.ActivityProtectedResult = ActivityProtectedResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckForUpdate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CheckForUpdateRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.CheckForUpdateDto checkForUpdate;
        
        public CheckForUpdateRequest()
        {
        }
        
        public CheckForUpdateRequest(mireTec.Services.Dto.CheckForUpdateDto checkForUpdate)
        {
            this.checkForUpdate = checkForUpdate;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckForUpdateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CheckForUpdateResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ReleaseVersionDto CheckForUpdateResult;
        
        public CheckForUpdateResponse()
        {
        }
        
        public CheckForUpdateResponse(mireTec.Services.Dto.ReleaseVersionDto CheckForUpdateResult)
        {
            this.CheckForUpdateResult = CheckForUpdateResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckForUpdateProtected", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CheckForUpdateProtectedRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public mireTec.Services.Dto.CheckForUpdateDto checkForUpdate;
        
        public CheckForUpdateProtectedRequest()
        {
        }
        
        public CheckForUpdateProtectedRequest(string password, mireTec.Services.Dto.CheckForUpdateDto checkForUpdate)
        {
            this.password = password;
            this.checkForUpdate = checkForUpdate;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckForUpdateProtectedResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CheckForUpdateProtectedResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ReleaseVersionDto CheckForUpdateProtectedResult;
        
        public CheckForUpdateProtectedResponse()
        {
        }
        
        public CheckForUpdateProtectedResponse(mireTec.Services.Dto.ReleaseVersionDto CheckForUpdateProtectedResult)
        {
            this.CheckForUpdateProtectedResult = CheckForUpdateProtectedResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateCardPayment", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateCardPaymentRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Shared.CreditCardInformation creditCardInformation;
        
        public CreateCardPaymentRequest()
        {
        }
        
        public CreateCardPaymentRequest(mireTec.Shared.CreditCardInformation creditCardInformation)
        {
            this.creditCardInformation = creditCardInformation;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateCardPaymentResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateCardPaymentResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string CreateCardPaymentResult;
        
        public CreateCardPaymentResponse()
        {
        }
        
        public CreateCardPaymentResponse(string CreateCardPaymentResult)
        {
            this.CreateCardPaymentResult = CreateCardPaymentResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInformationKey", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateInformationKeyRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Guid key;
        
        public CreateInformationKeyRequest()
        {
        }
        
        public CreateInformationKeyRequest(string productName, System.Guid key)
        {
            this.productName = productName;
            this.key = key;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInformationKeyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateInformationKeyResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool CreateInformationKeyResult;
        
        public CreateInformationKeyResponse()
        {
        }
        
        public CreateInformationKeyResponse(bool CreateInformationKeyResult)
        {
            this.CreateInformationKeyResult = CreateInformationKeyResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateOrUpdateCardInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateOrUpdateCardInfoRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Shared.CreditCardInformation creditCardInformation;
        
        public CreateOrUpdateCardInfoRequest()
        {
        }
        
        public CreateOrUpdateCardInfoRequest(mireTec.Shared.CreditCardInformation creditCardInformation)
        {
            this.creditCardInformation = creditCardInformation;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateOrUpdateCardInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateOrUpdateCardInfoResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool CreateOrUpdateCardInfoResult;
        
        public CreateOrUpdateCardInfoResponse()
        {
        }
        
        public CreateOrUpdateCardInfoResponse(bool CreateOrUpdateCardInfoResult)
        {
            this.CreateOrUpdateCardInfoResult = CreateOrUpdateCardInfoResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteInformationKey", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteInformationKeyRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Guid key;
        
        public DeleteInformationKeyRequest()
        {
        }
        
        public DeleteInformationKeyRequest(string productName, System.Guid key)
        {
            this.productName = productName;
            this.key = key;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteInformationKeyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteInformationKeyResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteInformationKeyResult;
        
        public DeleteInformationKeyResponse()
        {
        }
        
        public DeleteInformationKeyResponse(bool DeleteInformationKeyResult)
        {
            this.DeleteInformationKeyResult = DeleteInformationKeyResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DoPayment", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DoPaymentRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Shared.CreditCardInformation creditCardInformation;
        
        public DoPaymentRequest()
        {
        }
        
        public DoPaymentRequest(mireTec.Shared.CreditCardInformation creditCardInformation)
        {
            this.creditCardInformation = creditCardInformation;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DoPaymentResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DoPaymentResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DoPaymentResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string status;
        
        public DoPaymentResponse()
        {
        }
        
        public DoPaymentResponse(bool DoPaymentResult, string status)
        {
            this.DoPaymentResult = DoPaymentResult;
            this.status = status;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DoPayment2", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DoPayment2Request
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.TransactionDto transaction;
        
        public DoPayment2Request()
        {
        }
        
        public DoPayment2Request(mireTec.Services.Dto.TransactionDto transaction)
        {
            this.transaction = transaction;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DoPayment2Response", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DoPayment2Response
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DoPayment2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string status;
        
        public DoPayment2Response()
        {
        }
        
        public DoPayment2Response(bool DoPayment2Result, string status)
        {
            this.DoPayment2Result = DoPayment2Result;
            this.status = status;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestLicenseKey", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class RequestLicenseKeyRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Cloud.LicenseKeyParams licenseKeyParams;
        
        public RequestLicenseKeyRequest()
        {
        }
        
        public RequestLicenseKeyRequest(mireTec.Services.Cloud.LicenseKeyParams licenseKeyParams)
        {
            this.licenseKeyParams = licenseKeyParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestLicenseKeyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class RequestLicenseKeyResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string RequestLicenseKeyResult;
        
        public RequestLicenseKeyResponse()
        {
        }
        
        public RequestLicenseKeyResponse(string RequestLicenseKeyResult)
        {
            this.RequestLicenseKeyResult = RequestLicenseKeyResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBuyerLicenceKeyEmailTemplate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBuyerLicenceKeyEmailTemplateRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        public GetBuyerLicenceKeyEmailTemplateRequest()
        {
        }
        
        public GetBuyerLicenceKeyEmailTemplateRequest(string productName)
        {
            this.productName = productName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBuyerLicenceKeyEmailTemplateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBuyerLicenceKeyEmailTemplateResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GetBuyerLicenceKeyEmailTemplateResult;
        
        public GetBuyerLicenceKeyEmailTemplateResponse()
        {
        }
        
        public GetBuyerLicenceKeyEmailTemplateResponse(string GetBuyerLicenceKeyEmailTemplateResult)
        {
            this.GetBuyerLicenceKeyEmailTemplateResult = GetBuyerLicenceKeyEmailTemplateResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetInfoRequest
    {
        
        public GetInfoRequest()
        {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetInfoResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GetInfoResult;
        
        public GetInfoResponse()
        {
        }
        
        public GetInfoResponse(string GetInfoResult)
        {
            this.GetInfoResult = GetInfoResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInformationKeys", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetInformationKeysRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        public GetInformationKeysRequest()
        {
        }
        
        public GetInformationKeysRequest(string productName)
        {
            this.productName = productName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInformationKeysResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetInformationKeysResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Guid[] GetInformationKeysResult;
        
        public GetInformationKeysResponse()
        {
        }
        
        public GetInformationKeysResponse(System.Guid[] GetInformationKeysResult)
        {
            this.GetInformationKeysResult = GetInformationKeysResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUniqueId", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetUniqueIdRequest
    {
        
        public GetUniqueIdRequest()
        {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUniqueIdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetUniqueIdResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Guid GetUniqueIdResult;
        
        public GetUniqueIdResponse()
        {
        }
        
        public GetUniqueIdResponse(System.Guid GetUniqueIdResult)
        {
            this.GetUniqueIdResult = GetUniqueIdResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsLicenseActive", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsLicenseActiveRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string licenseKey;
        
        public IsLicenseActiveRequest()
        {
        }
        
        public IsLicenseActiveRequest(string productName, string licenseKey)
        {
            this.productName = productName;
            this.licenseKey = licenseKey;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsLicenseActiveResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsLicenseActiveResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool IsLicenseActiveResult;
        
        public IsLicenseActiveResponse()
        {
        }
        
        public IsLicenseActiveResponse(bool IsLicenseActiveResult)
        {
            this.IsLicenseActiveResult = IsLicenseActiveResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostSystemLog", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class PostSystemLogRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ErrorLogDto errorLog;
        
        public PostSystemLogRequest()
        {
        }
        
        public PostSystemLogRequest(mireTec.Services.Dto.ErrorLogDto errorLog)
        {
            this.errorLog = errorLog;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostSystemLogResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class PostSystemLogResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool PostSystemLogResult;
        
        public PostSystemLogResponse()
        {
        }
        
        public PostSystemLogResponse(bool PostSystemLogResult)
        {
            this.PostSystemLogResult = PostSystemLogResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostSystemLogAndNotify", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class PostSystemLogAndNotifyRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ErrorLogDto errorLog;
        
        public PostSystemLogAndNotifyRequest()
        {
        }
        
        public PostSystemLogAndNotifyRequest(mireTec.Services.Dto.ErrorLogDto errorLog)
        {
            this.errorLog = errorLog;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostSystemLogAndNotifyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class PostSystemLogAndNotifyResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool PostSystemLogAndNotifyResult;
        
        public PostSystemLogAndNotifyResponse()
        {
        }
        
        public PostSystemLogAndNotifyResponse(bool PostSystemLogAndNotifyResult)
        {
            this.PostSystemLogAndNotifyResult = PostSystemLogAndNotifyResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestUpdate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class RequestUpdateRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.CheckForUpdateDto checkForUpdate;
        
        public RequestUpdateRequest()
        {
        }
        
        public RequestUpdateRequest(mireTec.Services.Dto.CheckForUpdateDto checkForUpdate)
        {
            this.checkForUpdate = checkForUpdate;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestUpdateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class RequestUpdateResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ProductDto RequestUpdateResult;
        
        public RequestUpdateResponse()
        {
        }
        
        public RequestUpdateResponse(mireTec.Services.Dto.ProductDto RequestUpdateResult)
        {
            this.RequestUpdateResult = RequestUpdateResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveTransactions", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveTransactionsRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.TransactionDto[] transactions;
        
        public SaveTransactionsRequest()
        {
        }
        
        public SaveTransactionsRequest(mireTec.Services.Dto.TransactionDto[] transactions)
        {
            this.transactions = transactions;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveTransactionsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveTransactionsResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool SaveTransactionsResult;
        
        public SaveTransactionsResponse()
        {
        }
        
        public SaveTransactionsResponse(bool SaveTransactionsResult)
        {
            this.SaveTransactionsResult = SaveTransactionsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendKey", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SendKeyRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Cloud.LicenseKeyParams licenseKeyParams;
        
        public SendKeyRequest()
        {
        }
        
        public SendKeyRequest(mireTec.Services.Cloud.LicenseKeyParams licenseKeyParams)
        {
            this.licenseKeyParams = licenseKeyParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendKeyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SendKeyResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool SendKeyResult;
        
        public SendKeyResponse()
        {
        }
        
        public SendKeyResponse(bool SendKeyResult)
        {
            this.SendKeyResult = SendKeyResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetReleaseVersion", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetReleaseVersionRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ReleaseVersionDto releaseVersion;
        
        public SetReleaseVersionRequest()
        {
        }
        
        public SetReleaseVersionRequest(mireTec.Services.Dto.ReleaseVersionDto releaseVersion)
        {
            this.releaseVersion = releaseVersion;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetReleaseVersionResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetReleaseVersionResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool SetReleaseVersionResult;
        
        public SetReleaseVersionResponse()
        {
        }
        
        public SetReleaseVersionResponse(bool SetReleaseVersionResult)
        {
            this.SetReleaseVersionResult = SetReleaseVersionResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetReleaseVersionProtected", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetReleaseVersionProtectedRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public mireTec.Services.Dto.ReleaseVersionDto releaseVersion;
        
        public SetReleaseVersionProtectedRequest()
        {
        }
        
        public SetReleaseVersionProtectedRequest(string password, mireTec.Services.Dto.ReleaseVersionDto releaseVersion)
        {
            this.password = password;
            this.releaseVersion = releaseVersion;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetReleaseVersionProtectedResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetReleaseVersionProtectedResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool SetReleaseVersionProtectedResult;
        
        public SetReleaseVersionProtectedResponse()
        {
        }
        
        public SetReleaseVersionProtectedResponse(bool SetReleaseVersionProtectedResult)
        {
            this.SetReleaseVersionProtectedResult = SetReleaseVersionProtectedResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProduct", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetProductRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        public GetProductRequest()
        {
        }
        
        public GetProductRequest(string productName)
        {
            this.productName = productName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProductResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetProductResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public mireTec.Services.Dto.ProductDto[] GetProductResult;
        
        public GetProductResponse()
        {
        }
        
        public GetProductResponse(mireTec.Services.Dto.ProductDto[] GetProductResult)
        {
            this.GetProductResult = GetProductResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Version", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class VersionRequest
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string productName;
        
        public VersionRequest()
        {
        }
        
        public VersionRequest(string productName)
        {
            this.productName = productName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VersionResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class VersionResponse
    {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string VersionResult;
        
        public VersionResponse()
        {
        }
        
        public VersionResponse(string VersionResult)
        {
            this.VersionResult = VersionResult;
        }
    }
}
