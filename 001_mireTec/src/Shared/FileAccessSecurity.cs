namespace mireTec.Shared
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Grants rights on folders the program creates, so that other accounts can use them.
    /// </summary>
    public static class FileAccessSecurity
    {
        /// <summary>
        /// Lets the given account read and run what is in the folder and below. Where ACLs are not
        /// supported (Mono), the folder's own permissions stay as they are.
        /// </summary>
        public static void AllowReadAndExecuteRights(string path, WellKnownSidType sidType)
        {
            try
            {
                DirectorySecurity security = Directory.GetAccessControl(path);
                security.AddAccessRule(new FileSystemAccessRule(
                    new SecurityIdentifier(sidType, null),
                    FileSystemRights.ReadAndExecute,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));
                Directory.SetAccessControl(path, security);
            }
            catch (PlatformNotSupportedException e)
            {
                Logger.TraceWarn("Access rights of {0} left as they are: {1}", path, e.Message);
            }
        }
    }
}
