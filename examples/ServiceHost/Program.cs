using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

// Does the Windows Service Control Manager's part for MSNServerService.exe, which these machines
// lack: loads the exe in a new AppDomain with its own config file and folder, creates Service1,
// calls OnStart, waits until standard input closes or Ctrl+C, then calls OnStop.
namespace ServiceHost
{
    public static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: ServiceHost.exe path/to/MSNServerService.exe");
                return 2;
            }
            var service = Start(args[0]);
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.WaitOne();
            service.Stop();
            return 0;
        }

        /// <summary>Starts the service as a service host does and gives a handle to stop it.</summary>
        public static ServiceRunner Start(string exePath)
        {
            exePath = Path.GetFullPath(exePath);
            var setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(exePath) + Path.DirectorySeparatorChar,
                ConfigurationFile = exePath + ".config",
            };
            var domain = AppDomain.CreateDomain("MSNServerService", null, setup);
            var runner = (ServiceRunner)domain.CreateInstanceFromAndUnwrap(typeof(ServiceRunner).Assembly.Location, typeof(ServiceRunner).FullName);
            runner.Start(exePath);
            return runner;
        }
    }

    /// <summary>Lives in the service's AppDomain and calls its protected OnStart and OnStop.</summary>
    public class ServiceRunner : MarshalByRefObject
    {
        ServiceBase service;

        public void Start(string exePath)
        {
            var type = Assembly.LoadFrom(exePath).GetType("MSNServerService.Service1", true);
            service = (ServiceBase)Activator.CreateInstance(type);
            Call("OnStart", new object[] { new string[0] });
        }

        public void Stop()
        {
            Call("OnStop", new object[0]);
        }

        void Call(string name, object[] args)
        {
            try
            {
                service.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public override object InitializeLifetimeService() { return null; }
    }
}
