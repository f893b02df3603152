/*
 * Writes one message at each of the five log levels and prints where today's log file lies. It
 * then drives the service through install, start, stop and uninstall, printing each call's result
 * and the state after starting and stopping.
 */
using System;
using System.IO;
using FrameworkCommon;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            SystemLogCtrl.Debug("A debug message.");
            SystemLogCtrl.Info("An information message.");
            SystemLogCtrl.Warn("A warning message.");
            SystemLogCtrl.Error("An error message.");
            SystemLogCtrl.Fault("A fault message.");
            // The path is the Log folder under the base directory, with a file named by today's
            // date as eight digits: year, month, day.
            Console.WriteLine($"Log file: {Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"Log/{DateTime.Today:yyyyMMdd}.log")}");

            Console.WriteLine($"InstallServer: {WindowsServerHelper.InstallServer()}");
            Console.WriteLine($"StartServer: {WindowsServerHelper.StartServer()}");
            Console.WriteLine($"IsServerRunning: {WindowsServerHelper.IsServerRunning()}");
            Console.WriteLine($"ServerState: {WindowsServerHelper.ServerState}");
            Console.WriteLine($"StopServer: {WindowsServerHelper.StopServer()}");
            Console.WriteLine($"ServerState: {WindowsServerHelper.ServerState}");
            Console.WriteLine($"UninstallServer: {WindowsServerHelper.UninstallServer()}");
            // The tests expect false here once uninstall has succeeded.
            Console.WriteLine($"IsServerExisted: {WindowsServerHelper.IsServerExisted()}");
        }
    }
}
