namespace mireTec.Services.Local
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://miretec.tv/internals", ConfigurationName="Services.Local.INotificationManager", CallbackContract=typeof(INotificationManagerCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface INotificationManager
    {

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/Start")]
        void Start(string applicationName);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/Stop")]
        void Stop();

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/Notify")]
        void Notify(string message);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/NotifyDatabaseUpdated")]
        void NotifyDatabaseUpdated(string entityFullName);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface INotificationManagerCallback
    {

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/Notification")]
        void Notification(string message);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/DatabaseUpdated")]
        void DatabaseUpdated(string entityFullName);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/Hello")]
        void Hello(string from);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://miretec.tv/internals/INotificationManager/Bye")]
        void Bye(string from);
    }
}
