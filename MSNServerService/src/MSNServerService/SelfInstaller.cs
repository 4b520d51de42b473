/*
 * Installs or removes the service in the running executable by passing that executable's path to
 * the .NET managed installer. The "/u" argument selects uninstall. Each method turns any exception
 * into false, so the caller can show a message instead of crashing.
 */
using System.ServiceProcess;
using System.Reflection;
using System.Configuration.Install;

namespace MSNServerService
{
    public static class SelfInstaller
    {
        /// <summary>
        /// Path of the loaded assembly, which is this service's own executable. It is read once,
        /// when the class is first used.
        /// </summary>
        private static readonly string _exePath = Assembly.GetExecutingAssembly().Location;

        /// <summary>
        /// Any installer failure is caught and reported as false, and Main then says it failed.
        /// </summary>
        public static bool InstallMe()
        {  
                try
                {
                    ManagedInstallerClass.InstallHelper(new string[] { _exePath });
                }
                catch
                {
                    return false;
                }
            return true;
        }

        public static bool UninstallMe()
        {
                try
                {
                    ManagedInstallerClass.InstallHelper(new string[] { "/u", _exePath });
                }
                catch
                {
                    return false;
                }
            return true;
        }
    }
}
