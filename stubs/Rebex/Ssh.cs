// Replacement of the paid Rebex SSH library: only the members that the SSH actions use, handing
// the work to the SSH.NET package (Renci.SshNet).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using Rebex.TerminalEmulation;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Rebex
{
	/// <summary>A server key's MD5 fingerprint; ToString gives it as hex without colons.</summary>
	public class SshFingerprint
	{
		private readonly byte[] md5;
		internal SshFingerprint(byte[] md5) { this.md5 = md5; }
		public override string ToString() { return BitConverter.ToString(md5).Replace("-", "").ToLowerInvariant(); }
	}
}

namespace Rebex.Net
{
	public enum SocketSelectMode { SelectRead }

	public class SshException : Exception
	{
		public SshException(string message, Exception inner = null) : base(message, inner) { }
	}

	public class SshSettings
	{
		/// <summary>SSH.NET always reads the server's welcome line before going on.</summary>
		public bool WaitForServerWelcomeMessage { get; set; }
	}

	public class SshPrivateKey
	{
		internal readonly PrivateKeyFile Key;
		public SshPrivateKey(string path, string password)
		{
			Key = password == null ? new PrivateKeyFile(path) : new PrivateKeyFile(path, password);
		}
	}

	public class SshFingerprintEventArgs : EventArgs
	{
		internal SshFingerprintEventArgs(Rebex.SshFingerprint f) { Fingerprint = f; }
		public Rebex.SshFingerprint Fingerprint { get; }
		public bool Accept { get; set; }
	}

	public class SshMessageEventArgs : EventArgs
	{
		internal SshMessageEventArgs(string m) { Message = m; }
		public string Message { get; }
	}

	public class SshAuthenticationRequestItem
	{
		internal SshAuthenticationRequestItem(string prompt) { Prompt = prompt; }
		public string Prompt { get; }
	}

	public class SshAuthenticationRequestEventArgs : EventArgs
	{
		internal SshAuthenticationRequestEventArgs(string instructions, IList<SshAuthenticationRequestItem> items)
		{
			Instructions = instructions;
			Items = new ReadOnlyCollection<SshAuthenticationRequestItem>(items);
		}
		public string Instructions { get; }
		public ReadOnlyCollection<SshAuthenticationRequestItem> Items { get; }
	}

	public class SshTunnelErrorEventArgs : EventArgs
	{
		public Exception Error { get; internal set; }
	}

	public class Ssh : IDisposable
	{
		private string host;
		private int port;
		private string acceptedFingerprint;
		private SshClient client;
		private SshPrivateKey partialKey;
		private string offeredMethods = "";

		public Ssh() { Session = new SshSession(this); }

		public int Timeout { get; set; } = 60000;
		public SshSettings Settings { get; } = new SshSettings();
		public Encoding Encoding { get; set; } = Encoding.UTF8;
		public string ServerName { get; private set; }
		public SshSession Session { get; }
		public bool IsConnected { get { return client != null ? client.IsConnected : acceptedFingerprint != null; } }

		public event EventHandler<SshFingerprintEventArgs> FingerprintCheck;
		public event EventHandler<SshMessageEventArgs> BannerReceived;
		public event EventHandler<SshAuthenticationRequestEventArgs> AuthenticationRequest;
		/// <summary>No tunnels are opened here, so this never fires.</summary>
		public event EventHandler<SshTunnelErrorEventArgs> TunnelError;

		internal SshClient Client
		{
			get
			{
				if (client == null || !client.IsConnected)
					throw new SshException("Not connected and logged in.");
				return client;
			}
		}

		/// <summary>
		/// Connects and checks the server's key through FingerprintCheck; no user is logged in yet.
		/// </summary>
		public void Connect(string serverName, int serverPort)
		{
			host = serverName;
			port = serverPort;
			acceptedFingerprint = null;
			ConnectionInfo info = Info("none", new NoneAuthenticationMethod("none"));
			string offered = null;
			bool refused = false;
			using (SshClient probe = new SshClient(info))
			{
				probe.HostKeyReceived += (s, e) =>
				{
					SshFingerprintEventArgs check = new SshFingerprintEventArgs(new Rebex.SshFingerprint(e.FingerPrint));
					offered = check.Fingerprint.ToString();
					FingerprintCheck?.Invoke(this, check);
					refused = FingerprintCheck != null && !check.Accept;
					e.CanTrust = !refused;
				};
				try
				{
					probe.Connect();
				}
				catch (SshAuthenticationException e)
				{
					// The server was reached and its key accepted; logging in comes next. The
					// message lists the methods the server offers.
					offeredMethods = e.Message;
				}
				catch (SshConnectionException e) when (refused)
				{
					ServerName = info.ServerVersion;
					throw new SshException("The server's fingerprint " + offered + " was not accepted.", e);
				}
				catch (Exception e)
				{
					ServerName = info.ServerVersion;
					throw new SshException(e.Message, e);
				}
			}
			ServerName = info.ServerVersion;
			acceptedFingerprint = offered;
		}

		public void Login(string userName, string password)
		{
			List<AuthenticationMethod> methods = new List<AuthenticationMethod>();
			if (partialKey != null)
				methods.Add(new PrivateKeyAuthenticationMethod(userName, partialKey.Key));
			methods.Add(new PasswordAuthenticationMethod(userName, password ?? ""));
			KeyboardInteractiveAuthenticationMethod interactive = new KeyboardInteractiveAuthenticationMethod(userName);
			interactive.AuthenticationPrompt += (s, e) =>
			{
				List<SshAuthenticationRequestItem> items = new List<SshAuthenticationRequestItem>();
				foreach (AuthenticationPrompt p in e.Prompts)
				{
					items.Add(new SshAuthenticationRequestItem(p.Request));
					p.Response = password ?? "";
				}
				AuthenticationRequest?.Invoke(this, new SshAuthenticationRequestEventArgs(e.Instruction, items));
			};
			methods.Add(interactive);
			Login(Info(userName, methods.ToArray()));
			partialKey = null;
		}

		/// <summary>
		/// A key that the server takes only as a partial success throws an SshException saying so;
		/// a password login after it completes the authentication.
		/// </summary>
		public void Login(string userName, SshPrivateKey key)
		{
			try
			{
				Login(Info(userName, new PrivateKeyAuthenticationMethod(userName, key.Key)));
			}
			// The key went through when the server offered it at first but now asks for a method
			// that only a password login gives.
			catch (SshException e) when (e.InnerException is SshAuthenticationException && e.Message.StartsWith("No suitable authentication method") && offeredMethods.Contains("publickey"))
			{
				partialKey = key;
				throw new SshException("Authentication with the private key was partially successful; the server asks for more.", e);
			}
		}

		private void Login(ConnectionInfo info)
		{
			if (acceptedFingerprint == null)
				throw new SshException("Not connected.");
			info.AuthenticationBanner += (s, e) => BannerReceived?.Invoke(this, new SshMessageEventArgs(e.BannerMessage));
			SshClient c = new SshClient(info);
			c.HostKeyReceived += (s, e) => e.CanTrust = new Rebex.SshFingerprint(e.FingerPrint).ToString() == acceptedFingerprint;
			try
			{
				c.Connect();
			}
			catch (Exception e)
			{
				c.Dispose();
				throw new SshException(e.Message, e);
			}
			client?.Dispose();
			client = c;
		}

		private ConnectionInfo Info(string userName, params AuthenticationMethod[] methods)
		{
			ConnectionInfo info = new ConnectionInfo(host, port, userName, methods);
			if (Timeout > 0)
				info.Timeout = TimeSpan.FromMilliseconds(Timeout);
			info.Encoding = Encoding;
			return info;
		}

		/// <summary>Throws an SshException when the connection is no longer usable.</summary>
		public void CheckConnectionState()
		{
			if (client == null)
			{
				if (acceptedFingerprint == null)
					throw new SshException("Not connected.");
				return;
			}
			try
			{
				Client.SendKeepAlive();
			}
			catch (Exception e) when (!(e is SshException))
			{
				throw new SshException(e.Message, e);
			}
		}

		/// <summary>Opens a shell; Scripting.Close releases it.</summary>
		public Scripting StartScripting(TerminalOptions options)
		{
			return new Scripting(Client.CreateShellStream("vt100", 1000, 50, 0, 0, 65536));
		}

		public void Disconnect()
		{
			acceptedFingerprint = null;
			client?.Disconnect();
		}

		public void Dispose()
		{
			Disconnect();
			client?.Dispose();
			client = null;
		}
	}

	public class SshSession
	{
		private readonly Ssh ssh;
		internal SshSession(Ssh ssh) { this.ssh = ssh; }

		public SshChannel OpenSession() { return new SshChannel(ssh.Client); }
	}
}
