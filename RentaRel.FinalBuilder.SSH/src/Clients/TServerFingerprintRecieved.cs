/*
 * Callback signature through which the client reports the server's key fingerprint as text.
 */
namespace RentaRel.FinalBuilder.SSH.Clients
{
    public delegate void TServerFingerprintRecieved(string fingerprint);
}
