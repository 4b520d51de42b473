/*
 * Creates and configures the connection object that other SSH actions look up by name. At design
 * time PropertiesChanged keeps it registered with the project under a unique ConnectionName, and
 * Cleanup unregisters it. At run time Execute closes any earlier connection and copies the
 * action's properties onto the object. It then opens the connection, forwarding client messages as
 * action messages while it works. The fingerprint callback can store the server's key in the
 * ServerKey property on first use.
 */
using System;
using Rebex.Net;
using RentaRel.CustomActionApi;
using RentaRel.CustomActionApi.Interop;
using RentaRel.FinalBuilder.SSH.Clients;

namespace RentaRel.FinalBuilder.SSH
{
    public class ActionOpenConnection : StandardAction, ICustomActionDesignTimeCleanup
    {

        /// <summary>
        /// One client per action instance, created in the constructor; this same object is
        /// registered with the project service, so its Name must stay in step with that
        /// registration.
        /// </summary>
        protected RebexClient Client;

        public ActionOpenConnection()
        {
            Client = new RebexClient();
        }

        public override bool Execute()
        {
            try
            {
                // A connection left open from an earlier run is closed first so the settings below
                // take effect on Open.
                if (Client.IsConnected)
                    Client.Close();

                Client.Name = ExpandProperty("ConnectionName", true);
                Client.Server = ExpandProperty("Server", true);
                Client.Port = Convert.ToInt32(GetProperty("Port"));
                Client.ShellType = GetString("ShellType");
                Client.VerboseLogging = (bool)GetProperty("VerboseLogging");
                Client.Timeout = Convert.ToInt32(GetProperty("Timeout"));
                Client.UserName = ExpandProperty("UserName", true);
                Client.Password = Context.ExpandExpression(GetString("Token"), true);
                Client.SUPassword = Context.ExpandExpression(GetString("SUToken"), true);
                Client.PrivateKeyPassword = Context.ExpandExpression(GetString("PrivateToken"), true);
                Client.PrivateKeyFile = ExpandProperty("PrivateKeyFile");
                Client.ServerFingerprint = ExpandProperty("ServerKey");
         
               

                // Handlers are attached for this run only and removed in finally, so the shared
                // client keeps no reference to this action once Execute returns.
                Client.OnLog += Client_OnLog;
                Client.OnError += Client_OnError;
                Client.OnFingerprintRecieved += Client_OnFingerprintRecieved;

                if (Client.Open())
                {
                    SendMessage(String.Format("A connection was opened to {0} for user '{1}'", Client.Server, Client.UserName));
                    
                    return true;
                }
                // Open has already reported its own failure through OnError, which is still
                // subscribed here, so a false result needs no further message.
                return false;                
            }
            catch (Exception e)
            {
                SendMessage(e.Message, MessageType.Error);
                // Close disposes and drops the client's Ssh instance, so the next Open builds a
                // fresh one.
                Client.Close();
                return false;
            }
            finally
            {
                Client.OnLog -= Client_OnLog;
                Client.OnError -= Client_OnError;
                Client.OnFingerprintRecieved -= Client_OnFingerprintRecieved;

            }
        }

        public override void Validate()
        {
            if (String.IsNullOrEmpty(GetString("ConnectionName")))
            {
                SendValidationError("ConnectionName", "ConnectionName must be specified");
            }
            if (String.IsNullOrEmpty(GetString("UserName")))
            {
                SendValidationError("UserName", "UserName must be specified");
            }
            if (String.IsNullOrEmpty(GetString("Server")))
            {
                SendValidationError("Server", "A server must be specified");
            }
            if (String.IsNullOrEmpty(GetString("ShellType")))
            {
                SendValidationError("Shell Type", "A shell type must be specified");
            }
            // Either a password or a private key file is enough; validation fails only when both
            // are empty.
            if (String.IsNullOrEmpty(GetString("Token")) && String.IsNullOrEmpty(GetString("PrivateKeyFile")))
            {
                SendValidationError("Password", "A password and/or private key must be specified");
            }
        }

        /// <summary>
        /// Reuses PropertiesChanged so a loaded action registers its client the same way an edited
        /// one does.
        /// </summary>
        public override void Loaded()
        {
            PropertiesChanged();
        }

        public override void PropertiesChanged()
        {
            var newName = GetString("ConnectionName");
            // Nothing is done when the name is unchanged, so repeated property edits do not
            // re-register the object.
            if (Client.Name != newName)
            {

                // only ever registered during properties changed
                DesignTimeContext.ProjectObjectService.UnRegisterObject(Client);
                // The object is unregistered before its name changes and registered again
                // afterwards, so registration always happens under the final name.
                Client.Name = newName;
                if (string.IsNullOrEmpty(Client.Name))
                {
                    Client.Name = "Unamed Connection";
                }
                // Keeps prefixing until the name is free; e.g. if "Build" and "Copy of Build" are
                // both taken, the client becomes "Copy of Copy of Build".
                while (DesignTimeContext.ProjectObjectService.IsDuplicateObject(Client.Name, Client.Category))
                    Client.Name = "Copy of " + Client.Name;
                // Writes the adjusted name back so the property shown matches the registered name.
                SetProperty("ConnectionName", Client.Name);
                DesignTimeContext.ProjectObjectService.RegisterObject(Client);
            }
        }

        /// <summary>
        /// Called by the design-time host; skips unregistering when either the client or the
        /// project service is missing.
        /// </summary>
        public void Cleanup(ICustomActionDesignTimeContext Context)
        {
            if (Client != null && Context.ProjectObjectService != null)
            {
                Context.ProjectObjectService.UnRegisterObject(Client);
                
            }
        }

        /// <summary>
        /// Only when SetFingerprintIfNull is on and ServerKey is empty is the received fingerprint
        /// saved to the property and copied onto the client. The client compares against
        /// ServerFingerprint only after raising this event, so the stored value already applies to
        /// this same connection.
        /// </summary>
        protected void Client_OnFingerprintRecieved(string fingerprint)
        {
            if ((bool)GetProperty("SetFingerprintIfNull") && (string.IsNullOrEmpty(GetString("ServerKey"))))
            {
                SetProperty("ServerKey", fingerprint);
                Client.ServerFingerprint = fingerprint;
                SendMessage("WARNING: Server fingerprint not validated. Fingerprint set to the value provided by the server", MessageType.Warning);
            }
        }

        protected void Client_OnLog(string message)
        {
            SendMessage(message, MessageType.Detail);
        }

        private void Client_OnError(string message)
        {
            SendMessage(message, MessageType.Error);
        }


    }
}
