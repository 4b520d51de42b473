/*
 * Runs a list of commands, one per line of the Commands property, in a single scripted shell
 * session on the named connection. Blank lines are dropped, a timeout of zero or less becomes one
 * day, and the stop callback is removed from the shared client even if the run throws.
 */
using Rebex.Net;
using System;
using RentaRel.CustomActionApi;

namespace RentaRel.FinalBuilder.SSH
{
    class ActionExecuteCommands : ActionBase
    {
        public override void Validate()
        {
            base.Validate();
            if (string.IsNullOrEmpty(GetString("Commands")))
            {
                SendValidationError("Commands", "A list of commands must be specified");
            }
        }

        protected override bool OnExecute()
        {
            ClientWrapper.StopSignalled = () => Context.IsStopSignalled;
            var timeout = (int)GetProperty("timeout");
            if (timeout <= 0)
                timeout = 24 * 60 * 60 * 1000;

            var commands = ExpandProperty("Commands").Split(new string[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                return ClientWrapper.RunCommands(commands, timeout);
            }
            finally
            {
                ClientWrapper.StopSignalled = null;
            }
        }

    
    }
}
