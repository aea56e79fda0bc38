/*
 * Sends usage telemetry to a cloud service as semicolon-separated key=value strings. Hello, Bye,
 * Error and the subclasses' event methods each build such a string and pass it to SendActivity.
 * SendActivity appends the external IP address, wraps the text with machine, product, session and
 * local IP in an ActivityDto, and posts it through a new GeneralClient. Session and Bye-tracking
 * state are static, so every activity object in the process shares them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using mireTec.Services.Dto;
using mireTec.Shared;
namespace mireTec.Services.Cloud
{
    internal abstract class ActivitiesBase : IActivities
    {
        /// <summary>
        /// Created once per process and shared by every subclass instance, so all activities from
        /// one run carry the same session.
        /// </summary>
        private static readonly Guid SessionId = Guid.NewGuid();
        /// <summary>
        /// Static, so after any instance has sent Bye, later Bye calls on any instance skip
        /// sending.
        /// </summary>
        private static bool _byeAlreadyCalled = false;
        protected ActivitiesBase()
        {
            MachineId = Utility.GetMacAddress();
            ProductName = Constants.ApplicationName;
        }

        /// <summary>
        /// Records each caller of Bye; a repeat call pops the last caller for its warning and then
        /// pushes the new one.
        /// </summary>
        private static readonly Stack<MethodBase> _byeCalledFromLast = new Stack<MethodBase>();

        public string MachineId { get; private set; }
        public string ProductName { get; private set; }

        public bool Hello()
        {
            var version = "Unknown";
            try
            {
                var info = new AppInfo(Assembly.GetEntryAssembly());
                version = info.Version.ToString();
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
            // If reading the entry assembly's version throws, the field reads Version=Unknown and
            // the Hello is still sent.
            return SendActivity(string.Format("Activity=Hello;Version={0};", version));
        }

        public bool Bye()
        {


            if (_byeAlreadyCalled)
            {

                if (_byeCalledFromLast.Count > 0 && _byeCalledFromLast.Peek() != null)
                {
                    Logger.TraceWarn("Bye() has already been called from {0}.", _byeCalledFromLast.Pop());
                }

                if (_byeCalledFromLast.Count > 0 && _byeCalledFromLast.Peek() != null)
                {
                    Logger.TraceWarn("Bye() has already been called before, but the system has lost track of where.");

                }

                _byeCalledFromLast.Push(new StackTrace().GetFrame(1).GetMethod());

                // Repeat calls report success without sending anything.
                return true;
            }
            _byeAlreadyCalled = true;
            _byeCalledFromLast.Push(new StackTrace().GetFrame(1).GetMethod());

            return
            SendActivity("Activity=Bye;");
            
        }

        public bool Error(Exception exception, string errorMessage)
        {
            // Semicolons separate the fields, so they are turned into "__" to keep the exception
            // and message texts from splitting into extra fields.
            string oneLineException = exception.ToString().Replace(";", "__");
            // A null errorMessage is sent as an empty field, and SendActivity adds the missing
            // trailing semicolon.
            return SendActivity(string.Format("Exception={0};ErrorMessage={1}", oneLineException, (errorMessage ?? string.Empty).Replace(";", "__")));

        }

        protected bool SendActivity(string data)
        {
            using (var client = GeneralClient.NewClient())
            {
                try
                {

                    if (Utility.IsStringEmpty(data))
                    {
                        Logger.TraceWarn("data value is empty. No activity sent.");
                        return false;
                    }

                    if (!data.EndsWith(";"))
                        data = data + ";";

                    // Example: Activity=Hello;Version=1.0 first gains a closing semicolon, giving
                    // Activity=Hello;Version=1.0;ExternalIPAddress=<ip>;.
                    data += string.Format("ExternalIPAddress={0};", MyIPAddress.GetExternalIPAddress());
                    var activity = new ActivityDto(ProductName, MachineId, data, SessionId,
                        Utility.GetIPAddress().ToString());
                    client.Activity(activity);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.TraceErr(ex);
                    // Failures inside this block, from the address lookups or the post, are logged
                    // and returned as false.
                    return false;
                }
            }
        }
    }
}
