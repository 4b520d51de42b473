/*
 * Tests SSH actions against a local sshd whose port, users, passwords, key and fingerprint come
 * from SSH_TEST_* variables. Most tests pass an option dictionary to SshActions.Program.Run and
 * check its exit code (0 success, 1 an action failed, 2 validation errors) and logged lines.
 * Others create actions by reflection and share one RuntimeContext so they find a connection by
 * name, or drive SshCommandRunner and RebexClient directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rebex.Net;
using RentaRel.CustomActionApi;
using RentaRel.FinalBuilder.SSH.Clients;
using Xunit;

// Against the sshd that tests/sshd.sh starts on 127.0.0.1 (its settings in SSH_TEST_* variables).
public class SshActionTests
{
    /// <summary>
    /// Fails the test with a message naming the variable when the sshd settings are missing.
    /// </summary>
    static string Env(string name) => Environment.GetEnvironmentVariable(name) ?? throw new InvalidOperationException(name + " is not set: start the sshd with tests/sshd.sh");

    // Runs the four actions as the SshActions example (the host's part) does.
    static (int Code, List<string> Lines) Run(params string[] options)
    {
        var o = new Dictionary<string, string>
        {
            ["server"] = "127.0.0.1", ["port"] = Env("SSH_TEST_PORT"), ["user"] = Env("SSH_TEST_USER"),
            ["password"] = Env("SSH_TEST_PASSWORD"), ["command"] = "whoami", ["commands"] = "whoami",
            ["server-key"] = Env("SSH_TEST_FINGERPRINT"),
        };
        // Options come as name, value pairs that override the defaults above.
        for (int i = 0; i < options.Length; i += 2)
            o[options[i]] = options[i + 1];
        var lines = new List<string>();
        int code = SshActions.Program.Run(o, lines.Add);
        return (code, lines);
    }

    [Theory]
    [InlineData("bash")]
    [InlineData("sh")]
    public void OpenExecuteCommandsAndClose(string shell)
    {
        // An empty server key with set-fingerprint true accepts the server's key, and the last
        // line reports it without colons; the commands are split at ';', su prompts for
        // su-password, and whoami gives the login user, the su user, then the login user again
        // after exit.
        var (code, lines) = Run("shell", shell, "command", "uname -a", "server-key", "", "set-fingerprint", "true",
            "su-password", Env("SSH_SU_PASSWORD"), "commands", "whoami;su - " + Env("SSH_SU_USER") + ";whoami;exit;whoami");
        Assert.Equal(0, code);
        Assert.Contains("Result = Linux", string.Join("\n", lines.Where(l => l.StartsWith("Result = "))));
        // Substring(31) strips the 30-character "[ActionExecuteCommands Detail]" tag and the space
        // after it; blank output lines are dropped.
        var output = lines.Where(l => l.StartsWith("[ActionExecuteCommands Detail]")).Select(l => l.Substring(31).Trim()).Where(l => l != "").ToList();
        Assert.Equal(new[] { Env("SSH_TEST_USER"), Env("SSH_SU_USER"), Env("SSH_TEST_USER") }, output);
        Assert.Contains("[ActionCloseConnection Info] Connection to 127.0.0.1 has been closed", lines);
        Assert.Equal("ServerKey = " + Env("SSH_TEST_FINGERPRINT").Replace(":", ""), lines.Last());
    }

    [Fact]
    public void KeyLoginWithTheServersFingerprint()
    {
        // An empty password with a key file makes the connection log in with the key.
        var (code, lines) = Run("password", "", "key", Env("SSH_TEST_KEY"), "server-key", Env("SSH_TEST_FINGERPRINT"));
        Assert.Equal(0, code);
        Assert.Contains("Result = " + Env("SSH_TEST_USER"), lines);
    }

    [Theory]
    [InlineData("00:11:22:33:44:55:66:77:88:99:aa:bb:cc:dd:ee:ff", "true")]
    [InlineData("", "false")]
    public void AWrongOrMissingServerKeyIsRefused(string serverKey, string setFingerprint)
    {
        // A fingerprint that does not match is refused even with set-fingerprint true, and a
        // missing one is refused with set-fingerprint false; either way no command runs.
        var (code, lines) = Run("server-key", serverKey, "set-fingerprint", setFingerprint);
        Assert.Equal(1, code);
        Assert.Contains("ActionOpenConnection failed", lines);
        Assert.DoesNotContain("ActionExecuteCommand succeeded", lines);
    }

    [Fact]
    public void ExitStatusAndTimeoutAreChecked()
    {
        // Exit status 3 fails against expected 0 and passes against expected 3.
        var (code, lines) = Run("command", "sh -c 'exit 3'", "expected-status", "0");
        Assert.Equal(1, code);
        Assert.Contains("[ActionExecuteCommand Error] Expected Exit Code [0] but was returned [3].", lines);
        Assert.Equal(0, Run("command", "sh -c 'exit 3'", "expected-status", "3").Code);
        // A command whose name only begins with su waits for no password.
        Assert.Equal(0, Run("command", "sum /dev/null", "expected-status", "0", "timeout", "5000").Code);
        // The action's timeout holds, not the 10 s of the prompt detection.
        (code, lines) = Run("command", "sleep 4; echo late", "expected-status", "0", "timeout", "2000");
        Assert.Equal(1, code);
        // The timed-out command is reported with status 999, the same value RunCommand returns
        // when nothing is connected.
        Assert.Contains("[ActionExecuteCommand Error] Expected Exit Code [0] but was returned [999].", lines);
    }

    [Fact]
    public void MissingConnectionNameOrCommandIsAValidationError()
    {
        // Empty connection name and command fail validation with code 2 before any action runs.
        var (code, lines) = Run("connection", "", "command", "");
        Assert.Equal(2, code);
        Assert.Contains("[validation ActionExecuteCommand] ConnectionName: ConnectionName must be specified", lines);
        Assert.Contains("[validation ActionExecuteCommand] Command: A command to execute must be specified", lines);
        Assert.DoesNotContain(lines, l => l.Contains("succeeded") || l.Contains("failed"));
    }

    [Fact]
    public void ManyCommandsRunOnOneOpenConnection()
    {
        // One ProjectObjectService and RuntimeContext are shared so later actions find the
        // connection that the open action registers under "many".
        var service = new ProjectObjectService();
        var runtime = new RuntimeContext(service);
        StandardAction Create(string type, params object[] properties)
        {
            // The true argument lets Activator use a non-public parameterless constructor.
            var a = (StandardAction)Activator.CreateInstance(Assembly.Load("RentaRel.FinalBuilder.SSH").GetType("RentaRel.FinalBuilder.SSH." + type), true);
            a.DesignTimeContext = new DesignTimeContext(service);
            a.Context = runtime;
            a.SetProperty("ConnectionName", "many");
            a.SetProperty("Timeout", 10000);
            for (int i = 0; i < properties.Length; i += 2)
                a.SetProperty((string)properties[i], properties[i + 1]);
            return a;
        }
        var open = Create("ActionOpenConnection", "Server", "127.0.0.1", "Port", Env("SSH_TEST_PORT"), "UserName", Env("SSH_TEST_USER"),
            "Token", Env("SSH_TEST_PASSWORD"), "ShellType", "bash", "VerboseLogging", false, "SetFingerprintIfNull", true);
        open.Loaded();
        Assert.True(open.Execute());
        // The test sshd allows two sessions on one connection: each command's shell must be released.
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(Create("ActionExecuteCommand", "Command", "echo run" + i, "ResultVariable", "Result", "FailOnTimeout", true,
                "TryReconnect", false, "FailOnExitStatus", "true", "ExpectedExitStatus", "0").Execute());
            // The command's output is stored in the runtime variable named by ResultVariable.
            Assert.Equal("run" + i, runtime.Variables["Result"]);
        }
        Assert.True(Create("ActionCloseConnection").Execute());
    }

    [Fact]
    public void AConnectionNameThatIsNotRegisteredFails()
    {
        // No open action ran on this context, so the name is unknown and exactly one error is
        // logged.
        var action = (StandardAction)Activator.CreateInstance(Assembly.Load("RentaRel.FinalBuilder.SSH").GetType("RentaRel.FinalBuilder.SSH.ActionExecuteCommand"));
        var context = new RuntimeContext(new ProjectObjectService());
        var log = new List<string>();
        context.LogMessage += (m, s) => log.Add(s + ": " + m);
        action.Context = context;
        action.SetProperty("ConnectionName", "nowhere");
        Assert.False(action.Execute());
        Assert.Equal(new[] { "Error: SSH connection not found: nowhere" }, log);
    }

    [Fact]
    public void NoCommandRunsWithoutAConnection()
    {
        // Neither client is connected, so both return 999 without running the command.
        Assert.Equal(999, new RebexClient().RunCommand("whoami", 1000));
        Assert.Equal(999, new SshCommandRunner(new Ssh(), () => false, 1000).RunCommand("whoami"));
    }

    [Fact]
    public void CommandRunnerGivesOutputErrorAndExitCode()
    {
        var ssh = new Ssh();
        ssh.Connect("127.0.0.1", int.Parse(Env("SSH_TEST_PORT")));
        ssh.Login(Env("SSH_TEST_USER"), Env("SSH_TEST_PASSWORD"));
        string stdout = "", stderr = "";
        // StdOut and StdErr receive output as it arrives; appending the pieces rebuilds each
        // stream, and RunCommand returns the remote exit status.
        var runner = new SshCommandRunner(ssh, () => false, 10000) { StdOut = s => stdout += s, StdErr = s => stderr += s };
        Assert.Equal(4, runner.RunCommand("echo out; echo err >&2; exit 4"));
        Assert.Equal("out\n", stdout);
        Assert.Equal("err\n", stderr);
        ssh.Disconnect();
    }
}
