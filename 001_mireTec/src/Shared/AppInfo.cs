using System;
using System.Reflection;

namespace mireTec.Shared
{
    /// <summary>
    /// The name, title and version of an assembly: one given, or one loaded by its name.
    /// </summary>
    public class AppInfo
    {
        private readonly Assembly _assembly;

        public AppInfo(Assembly assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// Loads the assembly by its simple name (e.g. "tubeCore", "mireTec.Service") from the
        /// program's folder.
        /// </summary>
        public AppInfo(string assemblyName)
            : this(Assembly.Load(assemblyName))
        {
        }

        /// <summary>
        /// The assembly's title attribute, else its name.
        /// </summary>
        public string Title
        {
            get
            {
                var title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(_assembly, typeof(AssemblyTitleAttribute));
                return title == null || Utility.IsStringEmpty(title.Title) ? _assembly.GetName().Name : title.Title;
            }
        }

        public Version Version
        {
            get { return _assembly.GetName().Version; }
        }
    }
}
