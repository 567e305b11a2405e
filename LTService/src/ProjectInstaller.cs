/*
 * Registers the service installers so that installation tools such as InstallUtil pick up this
 * class.
 */
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;

namespace LTService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
