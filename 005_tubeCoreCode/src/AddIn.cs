using System.Collections.Generic;
using Microsoft.MediaCenter.Hosting;

namespace tubeCore.Code
{
    /// <summary>
    /// The add-in class Media Center loads and launches: it gives the application its host and page
    /// session, shows the startup page while the application initializes, then the main menu.
    /// </summary>
    public class AddIn : IAddInModule, IAddInEntryPoint
    {
        public void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo)
        {
        }

        public void Uninitialize()
        {
        }

        public void Launch(AddInHost host)
        {
            var application = new Application { Host = host, Session = new FlexiblePageSession() };

            var startupPage = new StartupPage(Resources.Startup_Message);

            application.ShowStartupPage(startupPage);
            application.InitializeApplication();
            startupPage.LoadingComplete = true;
            application.GoToMenu();
        }
    }
}
