/*
 * Wraps a Rebex Ssh client as a named project object that actions share. Open connects and logs in
 * by key or password, and RunCommand or RunCommands drive an interactive shell through terminal
 * scripting. Each scripting session first replaces the shell prompt with a fixed marker so output
 * can be read up to it, then RunCommand asks the shell for the last exit status. Messages leave
 * through OnLog and OnError, VerboseLog is gated by VerboseLogging, and host-key acceptance
 * depends on ServerFingerprint. Close disposes the Ssh instance, and Open creates a new one when
 * none exists.
 */
using Rebex.Net;
using Rebex.TerminalEmulation;
using System;
using RentaRel.CustomActionApi.Interop;

namespace RentaRel.FinalBuilder.SSH.Clients
{
    public class RebexClient : IProjectObject
    {
        /// <summary>
        /// Command that prints the previous command's status, chosen per shell type by SetPrompt;
        /// RunCommand skips the status query when it is empty.
        /// </summary>
        private string _errorLevelCmd;

        private Ssh SSHClient { get; set; }

        public string UserName { get; set; }
             
        public string Server { get; set; }
        /// <summary>
        /// Can be set from outside but read only by this class and derived classes.
        /// </summary>
        public string Password { protected get; set; }
        public string SUPassword { protected get; set; }

        public string PrivateKeyFile { get; set; }
        public string PrivateKeyPassword { get; set; }

        public string ServerFingerprint { get; set; }

        public string ShellType { get; set; }
        public bool VerboseLogging { get; set; }
        /// <summary>
        /// Copied onto the Ssh instance only in InitialiseClient, so a change applies once a new
        /// instance is created.
        /// </summary>
        public int Timeout { get; set; } = 5000;
        /// <summary>
        /// Open uses 22 instead when this is zero or negative.
        /// </summary>
        public int Port { get; set; } = 22;



        

        /// <summary>
        /// Matches the type name ActionBase passes when acquiring, and duplicate-name checks are
        /// made within this category.
        /// </summary>
        public string Category => "SSH";

        public string Name { get; set; }

        /// <summary>
        /// Set by the execute actions for the length of a run and cleared afterwards.
        /// </summary>
        public Func<bool> StopSignalled { get; set; }

        /// <summary>
        /// True only if an Ssh instance exists, reports itself connected, and passes
        /// CheckConnectionState without throwing.
        /// </summary>
        public bool IsConnected => SSHClient != null && SSHClient.IsConnected && CheckIsConnected();

        private bool CheckIsConnected()
        {
            try
            {
                SSHClient.CheckConnectionState();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        public RebexClient()
        {
                
        }

        public event TLog OnLog;
        public event TLog OnError;
        public event TServerFingerprintRecieved OnFingerprintRecieved;

        /// <summary>
        /// Used on host terminate: it disconnects but keeps the instance, and any exception is
        /// discarded.
        /// </summary>
        public void Terminate()
        {
            try
            {
                Log("Terminating..");
                SSHClient?.Disconnect();
            }
            catch ( Exception )
            {

            }
        }

        public void Reset()
        {
            Close();
        }

        /// <summary>
        /// The instance is always released, even when Disconnect throws; that error is logged, not
        /// rethrown.
        /// </summary>
        public void Close()
        {
            if (SSHClient != null)
            {
                try
                {
                    if (SSHClient.IsConnected)
                        SSHClient.Disconnect();
                }
                catch (Exception ex)
                {
                    Log(ex.Message);
                }
                finally
                {
                    ReleaseClient();
                }

            }
        }

        public bool Open()
        {
            // A new instance is needed on first use and after every Close.
            if (SSHClient == null)
                InitialiseClient();


            // An already connected client returns true without logging in again.
            if (!IsConnected)
            {
                // E.g. Port 0 connects on 22, Port 2222 on 2222.
                var useport = (Port <= 0 ) ? 22 : Port;
                VerboseLog(string.Format("Initiating SSH connection to {0} for {1} on port {2}", Server, UserName, useport));
                try
                {
                    SSHClient.Connect(Server, useport);
                    if (!(string.IsNullOrEmpty(SSHClient.ServerName)))
                        VerboseLog("Server software identified itself as: " + SSHClient.ServerName);
                }
                catch (Exception ex)
                {
                    // On a failed connect the server's identification is logged at normal level
                    // rather than verbose, beside the error.
                    if (!(string.IsNullOrEmpty(SSHClient.ServerName)))
                        Log("Server software identified itself as: " + SSHClient.ServerName);

                    Error(ex.Message);
                    return false;
                }
                try
                {
                    // With a key file the key is tried first, and an empty key password is passed
                    // as null.
                    if (!string.IsNullOrEmpty(PrivateKeyFile))
                    {
                        VerboseLog("Loading private key file " + PrivateKeyFile);
                        var sPrivateKeyPassword = string.IsNullOrEmpty(PrivateKeyPassword) ? null : PrivateKeyPassword;
                        var privateKey = new SshPrivateKey(PrivateKeyFile, sPrivateKeyPassword);
                        VerboseLog("Attempting login with private key file " + PrivateKeyFile);
                        try
                        {
                            SSHClient.Login(UserName, privateKey);
                        }
                        catch (SshException ex)
                        {
                            // When the server reports key login as only partially successful, a
                            // password login follows on the same connection; any other
                            // SshException goes to the outer catch.
                            if (ex.Message.Contains("partially successful"))
                            {
                                VerboseLog(ex.Message ?? "");
                                SSHClient.Login(UserName, Password);
                            }
                            else
                                throw;

                        }

                    }
                    else
                    {
                        SSHClient.Login(UserName, Password);
                    }
                    // Reached after either login path; this is the only success message Open logs
                    // outside verbose mode.
                    Log("Login successful");
                    return true;
                }
                catch (Exception ex)
                {
                    Error(ex.Message);
                    // A failed login leaves no connection behind, so the next Open logs in again.
                    SSHClient.Disconnect();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts a scripting session with no auto-wrap, ignoring the substitute character, and
        /// sets the marker prompt. The caller's timeout is applied last because SetPrompt uses its
        /// own 10-second timeout for detection.
        /// </summary>
        private Scripting ConfigureScripting(int timeout)
        {
            var options = new TerminalOptions();
            options.AutoWrapMode = AutoWrapMode.None;
            options.IgnoreSubstituteCharacter = true;
            var scripting = SSHClient.StartScripting(options);
            SetPrompt(scripting);
            scripting.Timeout = timeout;
            return scripting;

        }

        /// <summary>
        /// Chooses per shell the command that sets the prompt to the marker and the command that
        /// prints the last status; e.g. bash gets PS1='FBAT-XXX&gt;' and reads status with echo $?.
        /// </summary>
        private void SetPrompt(Scripting scripting)
        {
            var FBprompt = "FBAT-XXX>";
            var newPrompt = string.Empty;
            _errorLevelCmd = "echo $?";

            switch (ShellType.ToLower())
            {

                case "csh":
                case "tcsh":
                    newPrompt = $"set prompt='{FBprompt}'";
                    break;

                case "ksh":
                case "bash":
                    newPrompt = $"PS1='{FBprompt}'";
                    break;

                // Plain sh also clears PS2 so continuation lines print no prompt.
                case "sh":
                    newPrompt = $"PS1='{FBprompt}'";
                    scripting.SendCommand("PS2=''\n");
                    break;

                case "zsh":
                    newPrompt = $"PROMPT='{FBprompt}'";
                    break;

                // cmd builds its prompt with $g and reads status from %ERRORLEVEL%.
                case "cmd":
                    FBprompt = "FBAT-XXX$g";
                    newPrompt = $"PROMPT {FBprompt}";
                    _errorLevelCmd = "echo %ERRORLEVEL%";
                    break;


                // PowerShell's $? is a success flag, so it is mapped to 0 on success and 1
                // otherwise.
                case "psh":    // PowerShell
                    newPrompt = "function prompt { 'FBAT-XXX>'}";   
                    _errorLevelCmd = "if ($?) { 0 } else { 1 }";
                    break;

                // An unknown shell type clears the marker, so prompt setup below is skipped.
                default:
                    FBprompt = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(FBprompt))
            {
                // The caller's timeout is set later by ConfigureScripting, replacing this
                // detection timeout.
                scripting.Timeout = 10000;  // shorter timeout for the initial detection

                scripting.DetectPrompt();   // Determine the server-side prompt, assuming nothing is known.

                scripting.Prompt = FBprompt;

                // For zsh the session switches to bash, and PS1 replaces the PROMPT command built
                // above before it is sent.
                if ((ShellType.ToLower() == "zsh"))
                {
                    VerboseLog("Changing shell to bash");
                    scripting.SendCommand("bash");
                    newPrompt = $"PS1='{FBprompt}'";
                }


                scripting.SendCommand(newPrompt);
                // Detects again after the prompt change, so later reads stop at the marker prompt.
                scripting.DetectPrompt();

            }
            return;

        }

        /// <summary>
        /// Sends each command in turn and logs its output up to the prompt; no exit status is read.
        /// The first exception logs an error, skips the rest and returns false, and the scripting
        /// session is closed in every case.
        /// </summary>
        public bool RunCommands(string[] commands, int timeout)
        {
            if (!IsConnected)
                return false;

            Scripting scripting = ConfigureScripting(timeout);
            try
            {

                foreach (string cmd in commands)
                {
                    VerboseLog("Running : " + cmd);
                    // A command whose first space-separated word is "su" is sent raw. The code
                    // waits for a "Password:" or "password:" prompt and answers with SUPassword,
                    // or Password when that is null; e.g. "su - deploy" matches, "sudo ls" does
                    // not.
                    if (cmd.Split(' ')[0] == "su")
                    {
                        var asPassword = (SUPassword ?? Password);
                        scripting.Send(cmd + "\n");
                        scripting.ReadUntil(ScriptEvent.FromRegex("[Pp]assword:"));
                        scripting.Send(asPassword + "\n");

                        // this command may not return any data - ensure it's sent first
                        string response = scripting.ReadUntilPrompt();  //timeout occurs w/"su"
                        if (!string.IsNullOrEmpty(response))
                        {
                            Log(response);
                        }
                    }
                    else
                    {
                        scripting.SendCommand(cmd);
                        var lastresponse = scripting.ReadUntilPrompt();
                        Log(lastresponse);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Error(ex.Message);
                return false;
            }
            finally
            {
                scripting.Close();
            }
        }

        /// <summary>
        /// Returns the parsed status of one command, or 999 when not connected, on any exception,
        /// or when the status reply does not parse; e.g. after "ls /missing" in bash the status
        /// query prints 2 and 2 is returned.
        /// </summary>
        public long RunCommand(string command, int timeout)
        {
            // Stays 0 when the status query is skipped.
            var exitStatus = 0;

                   

            if (!IsConnected)
                return 999;

            string response = string.Empty;
            Scripting scripting = ConfigureScripting(timeout);
            try
            {

                if (command.Split(' ')[0] == "su")
                {
                    var asPassword = (SUPassword ?? Password);
                    scripting.Send(command + "\n");
                    scripting.ReadUntil(ScriptEvent.FromRegex("[Pp]assword:"));
                    scripting.Send(asPassword+"\n");
                    // this command may not return any data - ensure it's sent first
                    response = scripting.ReadUntilPrompt();  //timeout occurs w/"su"
                    if (!string.IsNullOrEmpty(response))
                    {
                        Log(response);
                    }

                }
                else
                {
                    scripting.SendCommand(command);

                    response = scripting.ReadUntilPrompt();
                    if (!string.IsNullOrEmpty(response))
                    {
                        Log(response);
                    }
                    
                }

                if (!string.IsNullOrEmpty(_errorLevelCmd))
                {
                    scripting.SendCommand(_errorLevelCmd);
                    response = scripting.ReadUntilPrompt();
                    // The status is the first line; a shell may add job notices after it.
                    if (!int.TryParse(response.Split('\n')[0], out exitStatus))
                        exitStatus = 999;
                }

            }
            catch (Exception ex)
            {
                Error(ex.Message);
                return 999;
            }
            finally
            {
                scripting.Close();
            }

            return exitStatus;
        }

       
        /// <summary>
        /// Public so actions can emit messages under the same VerboseLogging switch.
        /// </summary>
        public virtual void VerboseLog(string message)
        {
            if (VerboseLogging && OnLog != null)
                OnLog(message);
        }

        protected virtual void Log(string message)
        {
            OnLog?.Invoke(message);
        }

        protected virtual void Error(string message)
        {
            OnError?.Invoke(message);
        }

        /// <summary>
        /// The field is set to null even if Dispose throws, so the next Open always creates a new
        /// instance.
        /// </summary>
        private void ReleaseClient()
        {
            if (SSHClient == null)
                return;
            SSHClient.AuthenticationRequest -= SSHClient_AuthenticationRequest;
            SSHClient.BannerReceived -= SSHClient_BannerReceived;
            try
            {
                SSHClient.Dispose();
            }
            finally
            {
                SSHClient = null;
            }
        }

        /// <summary>
        /// Handlers are attached once per instance, and Timeout is copied here, so later Timeout
        /// changes reach only the next instance.
        /// </summary>
        private void InitialiseClient()
        {
            SSHClient = new Ssh();
            SSHClient.AuthenticationRequest += SSHClient_AuthenticationRequest;
            SSHClient.BannerReceived += SSHClient_BannerReceived;
            SSHClient.FingerprintCheck += SSHClient_FingerprintCheck;
            SSHClient.TunnelError += SSHClient_TunnelError;
            SSHClient.Timeout = Timeout;
            SSHClient.Settings.WaitForServerWelcomeMessage = true;

        }

        private void SSHClient_TunnelError(object sender, SshTunnelErrorEventArgs e)
        {
            Log("SSH Tunnel Error : " + e.Error.Message);
        }

        /// <summary>
        /// OnFingerprintRecieved is raised before the check so a subscriber can set
        /// ServerFingerprint in time. With none set the key is refused.
        /// </summary>
        private void SSHClient_FingerprintCheck(object sender, SshFingerprintEventArgs e)
        {
            var receivedFingerprint = e.Fingerprint.ToString();
            VerboseLog("Server key received, fingerprint " + receivedFingerprint);
            OnFingerprintRecieved?.Invoke(receivedFingerprint);
            if (string.IsNullOrEmpty(ServerFingerprint))
            {
                e.Accept = false;
                Log($"Server fingerprint {receivedFingerprint} refused: no server key is specified");
                return;
            }
            else
            {
                // Colons are stripped from the expected value only, then the strings must match
                // exactly; e.g. "ab:cd" is compared as "abcd".
                var expectedFingerprint = ServerFingerprint.Replace(":", string.Empty);
                if (receivedFingerprint == expectedFingerprint)
                {
                    e.Accept = true;
                    return;
                }
                else
                {
                    e.Accept = false;
                    Log($"Server fingerprint {receivedFingerprint} did not match the one specified {expectedFingerprint}");
                }
            }
        }

        private void SSHClient_BannerReceived(object sender, SshMessageEventArgs e)
        {
            Log(e.Message);
        }

        /// <summary>
        /// Only logs the instructions and each prompt at verbose level.
        /// </summary>
        private void SSHClient_AuthenticationRequest(object sender, SshAuthenticationRequestEventArgs e)
        {
            VerboseLog("Authentication request : " + e.Instructions);

            foreach (var item in e.Items)
            {
                VerboseLog(item.Prompt);
            }
        }
    }
}
