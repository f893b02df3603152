/*
 * Runs the service helper through a full install, start, stop and uninstall cycle, and through
 * calls made while the service is absent. xUnit builds a new instance for each test, so the
 * constructor first removes any service left by an earlier run.
 */
using System.ServiceProcess;
using FrameworkCommon;
using Xunit;

namespace FrameworkCommon.Tests
{
    // One class, since every test here shares the installed services of the stand-in service manager.
    public class WindowsServerHelperTests
    {
        public WindowsServerHelperTests()
        {
            // Results are ignored, since either call may fail when nothing is installed or
            // running.
            WindowsServerHelper.StopServer();
            WindowsServerHelper.UninstallServer();
        }

        [Fact]
        public void InstallsStartsStopsAndUninstallsTheService()
        {
            Assert.True(WindowsServerHelper.InstallServer());
            Assert.True(WindowsServerHelper.IsServerExisted());

            Assert.True(WindowsServerHelper.StartServer());
            Assert.True(WindowsServerHelper.IsServerRunning());
            Assert.Equal(ServiceControllerStatus.Running, WindowsServerHelper.ServerState);

            // Stopping sets the state back to Stopped, which is what lets the uninstall that
            // follows succeed.
            Assert.True(WindowsServerHelper.StopServer());
            Assert.Equal(ServiceControllerStatus.Stopped, WindowsServerHelper.ServerState);

            Assert.True(WindowsServerHelper.UninstallServer());
            Assert.False(WindowsServerHelper.IsServerExisted());
        }

        [Fact]
        public void AServiceThatIsNotInstalledCannotStartAndCountsAsStopped()
        {
            Assert.False(WindowsServerHelper.StartServer());
            // The test expects that stopping an absent service returns true and that its state
            // reads as Stopped.
            Assert.True(WindowsServerHelper.StopServer());
            Assert.False(WindowsServerHelper.IsServerRunning());
            Assert.Equal(ServiceControllerStatus.Stopped, WindowsServerHelper.ServerState);
        }
    }
}
