/*
 * Root tree node that builds the top-level sections from one shared CEBaseSettings. LoadChildren
 * rebuilds a fixed list in display order. The service node is added only when the current Windows
 * user is in the Administrators role, and the scripting node only in advanced mode. Configuration,
 * logging and license always appear.
 */
using CECommonUI;
using CEImport.Settings;
using System.Reflection;
using System.Security.Principal;

namespace SolveRia
{
    public class BaseApplicationViewModel : TreeViewItemViewModel
    {
        public BaseApplicationViewModel(CEBaseSettings settings)
            : base(null, false, "")
        {
            Icon = "/SolveRia;component/Images/Structure_16.png";
            Settings = settings;
        }

        public CEBaseSettings Settings { get; set; }

        public string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        protected bool IsAdministrator()
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public override void LoadChildren()
        {
            Children.SuspendNotifications();
            Children.Clear();
            Children.Add(new BaseConfigurationViewModel(Settings, this));
            if (IsAdministrator()) Children.Add(new ServiceViewModel(Settings, this));
            Children.Add(new LoggingViewModel(Settings, this));
            if (MainSettings.IsAdvancedMode)
                Children.Add(new ScriptingViewModel(Settings, this));
            Children.Add(new LicenseViewModel(Settings, this));
            Children.ResumeNotifications();
        }
    }
}
