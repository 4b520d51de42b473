/*
 * Main turns "--name value" argument pairs into a case-insensitive option table and passes it to
 * Run. Run loads the SSH action assembly and creates four actions through the local Create, which
 * gives each the same service, runtime context, message logging, connection name and timeout, and
 * keeps them in a list. That list order (open, command, commands, close) is then used in three
 * passes: Loaded on all, Validate on all, and Execute on all. The exit code is 2 for usage or
 * validation errors, 1 when any action fails, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using RentaRel.CustomActionApi;

// Does the build-automation host's part for the SSH actions: creates them by type name, sets their
// properties from the arguments, runs them through design time, Validate, then Execute in order.
namespace SshActions
{
    public static class Program
    {
        static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Arguments are read two at a time, so a trailing odd argument is dropped and a
            // repeated option keeps its last value. Leading dashes are trimmed, so "-port 22" and
            // "--Port 22" both fill the key port.
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];
            // Only server is required here; every other option falls back to a default through Opt
            // in Run.
            if (!options.ContainsKey("server"))
            {
                Console.Error.WriteLine("usage: SshActions.exe --server HOST [--port N] --user NAME [--password P] [--key FILE]"
                    + " [--server-key FINGERPRINT] [--set-fingerprint true] [--shell bash] [--su-password P]"
                    + " --command CMD [--expected-status N] --commands \"CMD1;CMD2\" [--connection NAME]");
                return 2;
            }
            return Run(options, Console.WriteLine);
        }

        /// <summary>Runs open, execute command, execute commands and close; 0 when all succeed.</summary>
        public static int Run(IDictionary<string, string> o, Action<string> print)
        {
            // Opt returns the caller's fallback when the option is missing, so an absent --user
            // becomes an empty string.
            string Opt(string name, string fallback) => o.TryGetValue(name, out var v) ? v : fallback;
            // One service instance is handed to every design-time context and to the runtime
            // context, and the same runtime is given to every action.
            var service = new ProjectObjectService();
            var runtime = new RuntimeContext(service);
            runtime.LogMessage += (m, s) => print("[log " + s + "] " + m);
            var assembly = Assembly.Load("RentaRel.FinalBuilder.SSH");
            var actions = new List<StandardAction>();
            StandardAction Create(string type)
            {
                // Passing true to GetType throws when the type name is not in the assembly.
                // Passing true to CreateInstance lets a non-public constructor be used.
                var a = (StandardAction)Activator.CreateInstance(assembly.GetType("RentaRel.FinalBuilder.SSH." + type, true), true);
                a.DesignTimeContext = new DesignTimeContext(service);
                a.Context = runtime;
                a.Message += (m, t) => print("[" + type + " " + t + "] " + m);
                // Every action gets the same connection name, "ssh" unless --connection is given,
                // so the command and close actions name the connection that open creates.
                a.SetProperty("ConnectionName", Opt("connection", "ssh"));
                // int.Parse throws on a non-numeric --timeout or --port, before any action runs.
                a.SetProperty("Timeout", int.Parse(Opt("timeout", "30000")));
                actions.Add(a);
                return a;
            }

            var open = Create("ActionOpenConnection");
            open.SetProperty("Server", o["server"]);
            open.SetProperty("Port", int.Parse(Opt("port", "22")));
            open.SetProperty("UserName", Opt("user", ""));
            open.SetProperty("Token", Opt("password", ""));
            open.SetProperty("SUToken", Opt("su-password", ""));
            open.SetProperty("PrivateKeyFile", Opt("key", ""));
            open.SetProperty("PrivateToken", Opt("key-password", ""));
            open.SetProperty("ServerKey", Opt("server-key", ""));
            open.SetProperty("SetFingerprintIfNull", bool.Parse(Opt("set-fingerprint", "false")));
            open.SetProperty("ShellType", Opt("shell", "bash"));
            open.SetProperty("VerboseLogging", bool.Parse(Opt("verbose", "false")));

            var command = Create("ActionExecuteCommand");
            command.SetProperty("Command", Opt("command", ""));
            command.SetProperty("ResultVariable", "Result");
            command.SetProperty("FailOnTimeout", true);
            command.SetProperty("TryReconnect", false);
            // This property gets a string, "True" or "False" from bool.ToString, and becomes True
            // only when --expected-status was passed. The expected status defaults to "0".
            command.SetProperty("FailOnExitStatus", o.ContainsKey("expected-status").ToString());
            command.SetProperty("ExpectedExitStatus", Opt("expected-status", "0"));

            var commands = Create("ActionExecuteCommands");
            // Semicolons become line breaks, so --commands "ls;pwd" gives two command lines.
            commands.SetProperty("Commands", Opt("commands", "").Replace(";", Environment.NewLine));

            // The close action is created last, so it also validates and executes last.
            Create("ActionCloseConnection");

            // Design time: the open action registers its named connection.
            foreach (var a in actions)
                a.Loaded();

            int errors = 0;
            foreach (var a in actions)
            {
                // The handler is attached before Validate so every reported error is counted. Each
                // handler names its own action, because a foreach variable is fresh on each pass.
                a.ValidationError += (p, m) => { errors++; print("[validation " + a.GetType().Name + "] " + p + ": " + m); };
                a.Validate();
            }
            // Any validation error stops the run before anything executes.
            if (errors > 0)
                return 2;

            int result = 0;
            foreach (var a in actions)
            {
                bool ok = a.Execute();
                print(a.GetType().Name + (ok ? " succeeded" : " failed"));
                if (!ok)
                {
                    result = 1;
                    // Only a failed open stops the loop; after any other failure the remaining
                    // actions, including close, still run, and the result stays 1.
                    if (a == open) break;
                }
            }
            // Result is the variable that the command action was told to fill; "(not set)" is
            // printed when the runtime holds no such variable.
            print("Result = " + (runtime.Variables.TryGetValue("Result", out var r) ? r : "(not set)"));
            // ServerKey is read after execution, so this shows the value the open action holds at
            // that point.
            print("ServerKey = " + open.GetString("ServerKey"));
            return result;
        }
    }
}
