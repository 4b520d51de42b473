/*
 * The managed installer finds this class through the RunInstaller attribute. It registers
 * MSNServerService to start automatically under the LocalSystem account. The name must match the
 * one Main searches for and the one Service1 sets.
 */
using System.ComponentModel;
using System.Configuration.Install;

[RunInstaller(true)]
public class ProjectInstaller : Installer
{
    System.ServiceProcess.ServiceInstaller serviceInstaller;
    System.ServiceProcess.ServiceProcessInstaller processInstaller;

    public ProjectInstaller()
    {


        processInstaller = new System.ServiceProcess.ServiceProcessInstaller();
        serviceInstaller = new System.ServiceProcess.ServiceInstaller();

        processInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
        serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
        serviceInstaller.ServiceName = "MSNServerService";
        Installers.Add(serviceInstaller);
        Installers.Add(processInstaller);
    }
}
