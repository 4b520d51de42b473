/*
 * Runs one shell command on the named connection, logs its output and can copy it into a build
 * variable, then checks its exit status. Client log events come through the overridden
 * Client_OnLog, which appends to a buffer that exists only when ResultVariable is set. The stop
 * callback is installed on the shared client for the run and removed in finally.
 */
using Rebex;
using Rebex.TerminalEmulation;
using System;
using RentaRel.CustomActionApi;

namespace RentaRel.FinalBuilder.SSH
{
    public class ActionExecuteCommand : ActionBase
    {

        /// <summary>
        /// Null until a run asks for capture; created fresh before each capturing command.
        /// </summary>
        private System.Text.StringBuilder _stdOut;

        protected bool TryReconnect
        {
            get { return (bool)GetProperty("TryReconnect"); }
        }

        protected override bool OnExecute()
        {
            var command = ExpandProperty("Command", true);
            var resultVariable = GetString("ResultVariable");
            var timeout = Convert.ToInt32(GetProperty("Timeout"));
            // A timeout of zero or less becomes 24 * 60 * 60 * 1000 = 86,400,000 ms, one day.
            if (timeout <= 0)
                timeout = 24 * 60 * 60 * 1000;

            // Lets the client ask the host whether the build has been told to stop.
            ClientWrapper.StopSignalled = () => Context.IsStopSignalled;

            var failOnTimeout = Convert.ToBoolean(GetProperty("FailOnTimeout"));

            var expectedStatus = Convert.ToUInt32(ExpandProperty("ExpectedExitStatus", true));

            var failOnExitStatus = Convert.ToBoolean(ExpandProperty("FailOnExitStatus", true));

            if (!CheckConnection(TryReconnect))
                return false;
            try
            {
                if (!String.IsNullOrEmpty(resultVariable))
                    _stdOut = new System.Text.StringBuilder();

                 // RunCommand returns 999 when not connected, on an exception, or when the status
                 // reply does not parse, so those cases fail the check below unless 999 is
                 // expected.
                 long exitStatus = ClientWrapper.RunCommand(command,  timeout);


                if (!OutputReceived)
                    SendMessage("[No output received]", MessageType.Detail);

                if (!String.IsNullOrEmpty(resultVariable))
                    Context.SetVariable(resultVariable, _stdOut.ToString());

                if(failOnExitStatus)
                {
                    // The unsigned expected value and the long result compare as long; e.g.
                    // expected 0 and returned 2 fails the action with both numbers in the message.
                    if (expectedStatus != exitStatus)
                    {
                        SendMessage($"Expected Exit Code [{expectedStatus}] but was returned [{exitStatus}].", MessageType.Error);
                        return false;
                    }
                }
                else
                {
                    ClientWrapper.VerboseLog($"Exit Code [{exitStatus}].");
                }
                return true;
            }
            catch (Exception e)
            {
                SendMessage(e.Message, MessageType.Error);
                return false;
             }
            finally
            {
                ClientWrapper.StopSignalled = null;
            }
        }

        /// <summary>
        /// Appends each logged message to the capture buffer when one exists, then passes it to the
        /// base handler so it is still shown and marks output as received.
        /// </summary>
        public override void Client_OnLog(string message)
        {
            _stdOut?.Append(message);
            base.Client_OnLog(message);
        }
        public override void Validate()
        {
            base.Validate();
            if (string.IsNullOrEmpty(GetString("Command")))
            {
                SendValidationError("Command", "A command to execute must be specified");
            }

        }


    }
}
