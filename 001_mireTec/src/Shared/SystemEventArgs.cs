namespace mireTec.Shared
{
    using System;

    /// <summary>
    /// Data handed on by a conversion launcher.
    /// </summary>
    public class SystemGetDataEventArgs : EventArgs
    {
        public SystemGetDataEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }
    }

    public class SystemMessageEventArgs : EventArgs
    {
        public SystemMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// An action to run on the UI thread.
    /// </summary>
    public class ActionArgs : EventArgs
    {
        public ActionArgs(Action action)
        {
            Action = action;
        }

        public Action Action { get; private set; }
    }
}
