using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace FrameworkCommon
{
    /// <summary>
    /// Windows service management class.
    /// </summary>
    public class WindowsServerHelper
    {
        /// <summary>
        /// Server instal directory.
        /// </summary>
        private static readonly string ServerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SwitchWindowsService.exe");
        /// <summary>
        /// Server name.
        /// </summary>
        private static readonly string ServerName = "MarsDetectServer";

        /// <summary>
        /// Whether to install the server or not..
        /// </summary>
        /// <returns>if the server has been installed, return <c>true</c>, otherwise return <c>false</c>.</returns>
        public static bool IsServerExisted()
        {
            try
            {
                // Names are compared ignoring case, since Windows service names are not
                // case-sensitive.
                ServiceController[] services = ServiceController.GetServices();
                foreach (ServiceController service in services)
                {
                    if (service.ServiceName.ToLower() == ServerName.ToLower())
                        return true;
                }
                // An empty service list, or a failure while listing services, is reported as not
                // installed.
                return false;
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error($"Failed to detect server: {ServerName}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary> 
        /// To install the server. 
        /// </summary> 
        /// <returns>if the server has been installed successfully, return <c>true</c>, otherwise return <c>false</c>.</returns>
        public static bool InstallServer()
        {
            try
            {
                // Without the service executable beside this assembly, the call returns false and
                // nothing is installed.
                if (File.Exists(ServerPath))
                {
                    // An already installed service counts as success, so calling this more than
                    // once is harmless.
                    if (!IsServerExisted())
                    {
                        using (AssemblyInstaller installer = new AssemblyInstaller())
                        {
                            installer.UseNewContext = true;
                            installer.Path = ServerPath;
                            // Commit gets the same state dictionary that Install filled, and the
                            // installer needs that to finish its work.
                            IDictionary installState = new Hashtable();
                            installer.Install(installState);
                            installer.Commit(installState);
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error($"Failed to install server: {ServerName}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary> 
        /// Whether the server is running or not.
        /// </summary> 
        /// <returns>if the server is running, return <c>true</c>, otherwise return <c>false</c>.</returns>
        public static bool IsServerRunning()
        {
            try
            {
                ServiceController[] services = ServiceController.GetServices();
                ServiceController service = services.FirstOrDefault(r => r.ServiceName.ToLower() == ServerName.ToLower());
                // A missing service, and any state other than Running such as StartPending, both
                // count as not running.
                return service != null && service.Status == ServiceControllerStatus.Running;
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error("Failed to get server state:" + ServerName, e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary> 
        /// To start the server. 
        /// </summary> 
        /// <returns>if the server has been started successfully, return <c>true</c>, otherwise return <c>false</c>.</returns>
        public static bool StartServer()
        {
            try
            {
                // This returns false only when the service is not installed; in any state but
                // Stopped it returns true without acting.
                if (IsServerExisted())
                {
                    using (ServiceController service = new ServiceController(ServerName))
                    {
                        // Start only sends the request and does not wait, so the service may still
                        // be StartPending when this returns.
                        if (service.Status == ServiceControllerStatus.Stopped)
                            service.Start();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error($"Failed to start server: {ServerName}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary> 
        /// To stop the server. 
        /// </summary> 
        /// <returns>if the server has been stopped successfully, return <c>true</c>, otherwise return <c>false</c>.</returns>
        public static bool StopServer()
        {
            try
            {
                // A missing service counts as success, since there is nothing to stop.
                if (IsServerExisted())
                {
                    using (ServiceController service = new ServiceController(ServerName))
                    {
                        // Stop is sent only while Running, and the call returns without waiting,
                        // so the service may still be StopPending.
                        if (service.Status == ServiceControllerStatus.Running)
                            service.Stop();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error($"Failed to stop server: {ServerName}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary> 
        /// To uninstall the server.. 
        /// </summary> 
        /// <returns>if the server has been uninstalled successfully, return <c>true</c>, otherwise return <c>false</c>.</returns>
        public static bool UninstallServer()
        {
            try
            {
                // With no service executable present, this returns true without uninstalling, even
                // if the service is still registered.
                if (File.Exists(ServerPath))
                {
                    using (AssemblyInstaller installer = new AssemblyInstaller())
                    {
                        installer.UseNewContext = true;
                        installer.Path = ServerPath;
                        // The saved install state is not kept, so null is passed and the installer
                        // works from the assembly alone.
                        installer.Uninstall(null);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error("Failed to uninstall server.", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary> 
        /// To get state of the server.
        /// </summary>
        /// <value>
        /// The <see cref="ServiceControllerStatus"/> the state value.
        /// </value>
        public static ServiceControllerStatus ServerState
        {
            // Unlike the other members, this does not catch errors, so a failure while listing
            // services reaches the caller.
            get
            {
                ServiceController[] services = ServiceController.GetServices();
                var serviceController = services.FirstOrDefault(r => r.ServiceName.ToLower() == ServerName.ToLower());
                if(serviceController != null)
                    return serviceController.Status;
                // A service that is not installed is reported as Stopped, so this value alone
                // cannot tell stopped from missing.
                return ServiceControllerStatus.Stopped;
            }
        }
    }
}
