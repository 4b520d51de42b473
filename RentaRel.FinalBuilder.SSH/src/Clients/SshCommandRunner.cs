/*
 * Runs one command over its own exec channel of an existing Ssh session rather than an interactive
 * shell. Standard output goes to StdOut and extended data to StdErr, both decoded with the session
 * encoding. Reading ends when the stop callback returns true, Poll times out, or Receive reports
 * end of data, and the exit code is read after the channel is closed.
 */
using System;
using System.Text;
using Rebex.Net;

namespace RentaRel.FinalBuilder.SSH.Clients
{
    public class SshCommandRunner
    {
         
         private readonly Ssh _ssh;
         private readonly Func<bool> _stopSignalled;
         private readonly int _timeout;
         public Action<string> StdOut { get; set; }
         public Action<string> StdErr { get; set; }


         /// <summary>
         /// stopSignalled must not be null, because the read loop invokes it directly on every
         /// pass.
         /// </summary>
         public SshCommandRunner(Ssh ssh, Func<bool> stopSignalled, int timeout)
         {
             _ssh = ssh;
             _stopSignalled = stopSignalled;
             _timeout = timeout;
         }

         public long RunCommand( string command )
        {
            long exitStatus = 0;
            SshChannel channel = null;
            try
            {
                channel = _ssh.Session.OpenSession();
                channel.RequestExec(command);
                    channel.ExtendedDataReceived += channel_ExtendedDataReceived;

                // Reads in 4096-byte chunks, and each chunk is decoded on its own.
                byte[] buffer = new byte[4096];

                while (!_stopSignalled.Invoke())
                {
                    if (!channel.Poll(_timeout * 1000, SocketSelectMode.SelectRead))
                        break; // timeout

                    int nRead = channel.Receive(buffer, 0, buffer.Length);
                    if (nRead <= 0)
                        break; // eof

                    if (StdOut != null)
                        StdOut(_ssh.Encoding.GetString(buffer, 0, nRead));
                }
            }
            catch (Exception e)
            {
                // 999 marks a failure, but a non-null ExitStatus read in finally replaces it with
                // the channel's own code.
                exitStatus = 999;
                if (StdErr != null)
                    StdErr(e.Message);
            }
            finally
            {
                if (channel != null)
                {
                    channel.ExtendedDataReceived -= channel_ExtendedDataReceived;
                    channel.Close();
                    // Null when the server sent no exit status, which leaves the 0 or 999 already
                    // set.
                    var status = channel.ExitStatus;
                    if (status != null)
                        exitStatus = status.ExitCode;
                }
            }
            return exitStatus;
        }

        void channel_ExtendedDataReceived(object sender, SshExtendedDataReceivedEventArgs e)
        {
            var data = e.GetData();
            if (StdErr != null)
                StdErr(_ssh.Encoding.GetString(data, 0, data.Length));
        }
    }
}
