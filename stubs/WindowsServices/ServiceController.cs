// Stand-in for the Windows service control manager of System.ServiceProcess, whose ServiceController
// throws NotImplementedException under Mono on Linux. Each installed service is one file, holding its
// name and status, in one folder under the temp folder, so an install is seen by the next run.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7,
    }

    /// <summary>Registers the service <see cref="ServiceName"/> as Stopped on install, and removes it on uninstall.</summary>
    public class ServiceInstaller : Installer
    {
        public string ServiceName { get; set; }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            ServiceController.Save(ServiceName, ServiceControllerStatus.Stopped);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            File.Delete(ServiceController.FileOf(ServiceName));
        }
    }

    /// <summary>Reads, starts and stops an installed service.</summary>
    public class ServiceController : Component
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "WindowsServices");

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        public ServiceControllerStatus Status
        {
            get
            {
                string file = FileOf(ServiceName);
                if (!File.Exists(file))
                    throw new InvalidOperationException($"Service {ServiceName} was not found on computer '.'.");
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllLines(file)[1]);
            }
        }

        public static ServiceController[] GetServices() => Directory.Exists(Folder)
            ? Directory.GetFiles(Folder).Select(f => new ServiceController(File.ReadAllLines(f)[0])).ToArray()
            : new ServiceController[0];

        public void Start()
        {
            if (Status != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException($"Cannot start service {ServiceName}: it is {Status}.");
            Save(ServiceName, ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            if (Status != ServiceControllerStatus.Running)
                throw new InvalidOperationException($"Cannot stop service {ServiceName}: it is {Status}.");
            Save(ServiceName, ServiceControllerStatus.Stopped);
        }

        internal static string FileOf(string name) => Path.Combine(Folder, name.ToLowerInvariant());

        internal static void Save(string name, ServiceControllerStatus status)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FileOf(name), new[] { name, status.ToString() });
        }
    }
}
