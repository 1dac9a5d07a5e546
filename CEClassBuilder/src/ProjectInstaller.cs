/*
 * Marks an installer type for the install tools through RunInstaller(true); it defines no
 * installers of its own and only disposes its component container.
 */
using System.ComponentModel;
using System.Configuration.Install;

using CECommon;
using CECommon.Structures;

using System.ServiceProcess;

namespace CEClassBuilder
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;

        public ProjectInstaller()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
