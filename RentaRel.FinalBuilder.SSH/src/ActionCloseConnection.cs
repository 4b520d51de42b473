/*
 * Closes the named shared connection inside ActionBase's acquire-and-release cycle, naming the
 * server on success and turning any exception into an error message and a false result.
 */
using System;
using RentaRel.CustomActionApi;

namespace RentaRel.FinalBuilder.SSH
{
    class ActionCloseConnection : ActionBase
    {
        protected override bool OnExecute()
        {
          
            try
            {
                ClientWrapper.Close();
                SendMessage("Connection to " + ClientWrapper.Server + " has been closed");
                return true;
            }
            catch (Exception e)
            {
                SendMessage(e.Message, MessageType.Error);
                return false;
            }
        }
    }
}
