// Stand-in for the service program SwitchWindowsService.exe, which is not part of this library: it
// holds only the installer of the service MarsDetectServer, and its Main does nothing.
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SwitchWindowsService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceInstaller { ServiceName = "MarsDetectServer" });
        }
    }

    public static class Program
    {
        public static void Main()
        {
        }
    }
}
