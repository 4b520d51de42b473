/*
 * Base class for SSH actions that use a connection opened earlier and registered under a name.
 * Execute looks up the client by the ConnectionName property. It then hooks the client's log and
 * error events and the host's terminate event, and runs the subclass's OnExecute. A finally block
 * unhooks everything and releases the client, so the next action can acquire it. Client output
 * sets a flag that subclasses read through OutputReceived, and CheckConnection lets a subclass
 * verify or reopen the link first.
 */
using Rebex;
using System;
using RentaRel.CustomActionApi;
using Rebex.Net;
using RentaRel.CustomActionApi.Interop;
using RentaRel.FinalBuilder.SSH.Clients;

namespace RentaRel.FinalBuilder.SSH
{
    public abstract class ActionBase : StandardAction
    {
        /// <summary>
        /// Reset at the start of every Execute and set by either client event, so it reflects only
        /// output raised during the current run.
        /// </summary>
        private bool outputReceived;

        protected abstract bool OnExecute();

        protected RebexClient ClientWrapper { get; set; }

        protected bool OutputReceived { get { return outputReceived; } }

        /// <summary>
        /// Returns true while connected. When the link is down it reopens only if tryReconnect is
        /// set. A false Open is thrown as an ActionException and caught with everything else, so
        /// every failure ends as one error message and a false result.
        /// </summary>
        protected virtual bool CheckConnection(bool tryReconnect)
        {
            if (!ClientWrapper.IsConnected)
            {
                if (tryReconnect)
                {
                    SendMessage("Connection was lost: attempting to reconnect", MessageType.Warning);
                    try
                    {
                        if (!ClientWrapper.Open())
                            throw new ActionException("The connection could not be opened.");
                        SendMessage("Reconnection successful");
                    }
                    catch (Exception e)
                    {
                        SendMessage("Connection to the SSH server has been lost and cannot be re-established. " + e.Message, MessageType.Error);
                        return false;
                    }

                }
                else
                {
                    SendMessage("Connection to the SSH server has been lost.", MessageType.Error);
                    return false;
                }
            }
            return true;
        }

        public ActionBase()
        {

        }

        public override bool Execute()
        {
            var result = false;
            outputReceived = false;

            var connectionName = ExpandProperty("ConnectionName", true);
            var projectObjectService = Context.ProjectObjectService;

            // The as cast gives null both when no object has that name and when the object is not
            // a RebexClient, and both cases end the action here.
            ClientWrapper = projectObjectService.AquireProjectObject(connectionName, "SSH") as RebexClient;

            if (ClientWrapper == null)
            {
                Context.SendLogMessage("SSH connection not found: " + connectionName, StatusType.Error);
                return false;
            }
            // Handlers are attached only after the lookup succeeds, so the early return above
            // leaves nothing to detach.
            OnTerminate += ActionBase_OnTerminate;
            ClientWrapper.OnLog+= Client_OnLog;
            ClientWrapper.OnError+= Client_OnError;
            try
            {
                result = OnExecute();
            }
            catch (ActionException ex)
            {
                // Only ActionException is turned into a failed result here; the finally block
                // still runs for any exception.
                SendMessage("An error occurred while executing the action. " + ex.Message, MessageType.Error);
                return false;
            }
            finally
            {
                ClientWrapper.OnLog -= Client_OnLog;
                ClientWrapper.OnError -= Client_OnError;
                // Clearing ClientWrapper after release makes ActionBase_OnTerminate do nothing if
                // terminate fires once the action has finished.
                projectObjectService.ReleaseObject(ClientWrapper);
                ClientWrapper = null;
                OnTerminate -= ActionBase_OnTerminate;
            }
            return result;
        }

        public void ActionBase_OnTerminate(object sender, EventArgs e)
        {
            ClientWrapper?.Terminate();
        }

        /// <summary>
        /// Error and log text both count as output for OutputReceived; only the message type
        /// differs.
        /// </summary>
        public virtual void Client_OnError(string message)
        {
            outputReceived = true;
            SendMessage(message, MessageType.Error);
        }

        public virtual void Client_OnLog(string message)
        {
            outputReceived = true;
            SendMessage(message, MessageType.Detail);
        }
        public override void Validate()
        {
            if (String.IsNullOrEmpty(GetString("ConnectionName")))
            {
                SendValidationError("ConnectionName", "ConnectionName must be specified");
            }
        }

    }
}
