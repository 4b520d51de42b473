/*
 * Callback signature through which the SSH client reports one log or error message.
 */
namespace RentaRel.FinalBuilder.SSH.Clients
{
    public delegate void TLog(string message);
}
