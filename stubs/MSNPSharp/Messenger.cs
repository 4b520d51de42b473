// Replacement of the messenger client library's connection: speaks the line protocol of
// stubs/MessengerServer and raises the events a client of the real library sees.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MSNPSharp.Core;
using MSNPSharp.DataTransfer;

namespace MSNPSharp.Core
{
	public class NameserverProcessor
	{
		public event EventHandler<EventArgs> ConnectionEstablished;
		public event EventHandler<ExceptionEventArgs> ConnectingException;

		internal void OnConnectionEstablished(object sender) { ConnectionEstablished?.Invoke(sender, EventArgs.Empty); }
		internal void OnConnectingException(object sender, Exception e) { ConnectingException?.Invoke(sender, new ExceptionEventArgs(e)); }
	}
}

namespace MSNPSharp
{
	public class Nameserver
	{
		private readonly Messenger messenger;
		internal Nameserver(Messenger m) { messenger = m; ContactService = new ContactService(m); }

		public event EventHandler<EventArgs> SignedIn;
		public event EventHandler<SignedOffEventArgs> SignedOff;
		public event EventHandler<ExceptionEventArgs> ExceptionOccurred;
		public event EventHandler<ExceptionEventArgs> AuthenticationError;
		public event EventHandler<MSNErrorEventArgs> ServerErrorReceived;

		public ContactService ContactService { get; }

		public void SetScreenName(string name) { messenger.Send("NAME " + name); }

		internal void OnSignedIn() { SignedIn?.Invoke(this, EventArgs.Empty); }
		internal void OnSignedOff() { SignedOff?.Invoke(this, new SignedOffEventArgs()); }
		internal void OnException(Exception e) { ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(e)); }
		internal void OnAuthenticationError(Exception e) { AuthenticationError?.Invoke(this, new ExceptionEventArgs(e)); }
		internal void OnServerError(string error) { ServerErrorReceived?.Invoke(this, new MSNErrorEventArgs(error)); }
	}

	public class ContactService
	{
		private readonly Messenger messenger;
		internal ContactService(Messenger m) { messenger = m; }

		public event EventHandler<EventArgs> SynchronizationCompleted;

		public void AddNewContact(string mail)
		{
			Contact c = messenger.ContactList[mail];
			c.OnForwardList = c.OnAllowedList = true;
			messenger.Send("ADD " + mail);
		}

		internal void OnSynchronizationCompleted() { SynchronizationCompleted?.Invoke(this, EventArgs.Empty); }
	}

	public class SBMessageHandler
	{
		private readonly Messenger messenger;
		internal SBMessageHandler(Messenger m) { messenger = m; }

		/// <summary>The contacts in the conversation, by mail.</summary>
		public Dictionary<string, Contact> Contacts { get; } = new Dictionary<string, Contact>();

		public event EventHandler<ContactEventArgs> ContactJoined;
		public event EventHandler<TextMessageEventArgs> TextMessageReceived;

		public void SendTextMessage(TextMessage message)
		{
			// Each contact gets its own MSG line. Line breaks become spaces because a message
			// travels as one protocol line, whereas the library keeps them.
			foreach (string mail in new List<string>(Contacts.Keys))
				messenger.Send("MSG " + mail + " " + message.Text.Replace("\r", "").Replace("\n", " "));
		}

		internal void Join(Contact c)
		{
			Contacts[c.Mail] = c;
			ContactJoined?.Invoke(this, new ContactEventArgs(c));
		}

		internal void OnText(Contact from, string text) { TextMessageReceived?.Invoke(this, new TextMessageEventArgs(new TextMessage(text), from)); }
	}

	public class Conversation
	{
		private readonly Messenger messenger;
		internal readonly List<string> invited = new List<string>();
		internal Conversation(Messenger m) { messenger = m; Switchboard = new SBMessageHandler(m); }

		public SBMessageHandler Switchboard { get; }

		/// <summary>The contact joins once the conversation has been handed to its creator.</summary>
		public void Invite(string mail, ClientType type) { invited.Add(mail); }

		internal void JoinInvited()
		{
			foreach (string mail in invited)
				messenger.Join(this, messenger.ContactList[mail]);
			invited.Clear();
		}
	}

	public class Messenger
	{
		public const int DefaultPort = 1863;
		private TcpClient client;
		private StreamWriter writer;
		private bool signedIn;
		private readonly Dictionary<string, Conversation> conversations = new Dictionary<string, Conversation>(StringComparer.OrdinalIgnoreCase);

		public Messenger()
		{
			Nameserver = new Nameserver(this);
			Owner = new Owner { messenger = this };
		}

		public NameserverProcessor NameserverProcessor { get; } = new NameserverProcessor();
		public Nameserver Nameserver { get; }
		public Credentials Credentials { get; } = new Credentials();
		public ContactList ContactList { get; } = new ContactList();
		public Owner Owner { get; }
		public bool Connected { get { return signedIn && client != null && client.Connected; } }

		public event EventHandler<ConversationCreatedEventArgs> ConversationCreated;
		public event EventHandler<MSNSLPInvitationEventArgs> TransferInvitationReceived;

		/// <summary>
		/// The server's address: appSettings key MessengerServer or environment variable
		/// MESSENGER_SERVER, as host:port; 127.0.0.1 and the stand-in's port by default.
		/// </summary>
		public static string ServerAddress
		{
			get
			{
				return Environment.GetEnvironmentVariable("MESSENGER_SERVER")
					?? ConfigurationManager.AppSettings["MessengerServer"]
					?? "127.0.0.1:" + DefaultPort;
			}
		}

		public void Connect()
		{
			string[] address = ServerAddress.Split(':');
			TcpClient c = new TcpClient();
			try
			{
				c.Connect(address[0], int.Parse(address[1]));
			}
			catch (Exception e)
			{
				c.Close();
				NameserverProcessor.OnConnectingException(this, e);
				return;
			}
			client = c;
			signedIn = false;
			ContactList.Clear();
			lock (conversations) conversations.Clear();
			writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
			NameserverProcessor.OnConnectionEstablished(this);
			Send("LOGIN " + Credentials.Account + " " + Credentials.Password);
			new Thread(() => Read(c)) { IsBackground = true, Name = "messenger" }.Start();
		}

		internal void Send(string line)
		{
			try
			{
				writer.WriteLine(line);
			}
			catch (Exception e)
			{
				Nameserver.OnException(e);
			}
		}

		public Conversation CreateConversation() { return CreateConversation(this); }

		private Conversation CreateConversation(object initiator)
		{
			Conversation conv = new Conversation(this);
			ConversationCreated?.Invoke(this, new ConversationCreatedEventArgs(conv, initiator));
			// Only contacts invited from a ConversationCreated handler join. JoinInvited is called
			// nowhere else, so an Invite made after CreateConversation returns is recorded but
			// never joins. The library can invite into an open conversation at any time.
			conv.JoinInvited();
			return conv;
		}

		internal void Join(Conversation conv, Contact c)
		{
			lock (conversations) conversations[c.Mail] = conv;
			conv.Switchboard.Join(c);
		}

		private void Read(TcpClient c)
		{
			StreamReader reader = new StreamReader(c.GetStream(), new UTF8Encoding(false));
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					try
					{
						Handle(line);
					}
					catch (Exception e)
					{
						Nameserver.OnException(e);
					}
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			signedIn = false;
			c.Close();
			Nameserver.OnSignedOff();
		}

		private void Handle(string line)
		{
			string[] p = line.Split(new[] { ' ' }, 2);
			string rest = p.Length > 1 ? p[1] : "";
			string[] a = rest.Split(new[] { ' ' }, 4);
			switch (p[0])
			{
				case "OK":
					Owner.Mail = a[0];
					Owner.Name = a.Length > 1 ? rest.Substring(a[0].Length + 1) : a[0];
					signedIn = true;
					Nameserver.OnSignedIn();
					break;
				case "CONTACT":
					Contact contact = ContactList[a[0]];
					contact.OnForwardList = a[1].Contains("forward");
					contact.OnAllowedList = a[1].Contains("allow");
					contact.OnReverseList = a[1].Contains("reverse");
					contact.Status = Parse(a[2]);
					contact.Name = a.Length > 3 ? a[3] : a[0];
					break;
				case "END":
					Nameserver.ContactService.OnSynchronizationCompleted();
					break;
				case "NAME":
					Owner.Name = rest;
					break;
				case "STATUS":
					Owner.SetStatus(Parse(rest));
					break;
				case "MSG":
					Contact from = ContactList[a[0]];
					ConversationWith(from).Switchboard.OnText(from, rest.Substring(a[0].Length).TrimStart(' '));
					break;
				case "FILE":
					ReceiveFile(a[0], a[1], a.Length > 2 ? a[2] : "");
					break;
				case "ERR":
					if (rest == "auth")
						Nameserver.OnAuthenticationError(new UnauthorizedException("The server refused the account or password."));
					else
						Nameserver.OnServerError(rest);
					break;
			}
		}

		private static PresenceStatus Parse(string status)
		{
			PresenceStatus s;
			return Enum.TryParse(status, true, out s) ? s : PresenceStatus.Online;
		}

		/// <summary>The contact's open conversation; the first message opens a new one.</summary>
		private Conversation ConversationWith(Contact c)
		{
			Conversation conv;
			lock (conversations)
				if (conversations.TryGetValue(c.Mail, out conv))
					return conv;
			conv = CreateConversation(null);
			Join(conv, c);
			return conv;
		}

		private void ReceiveFile(string from, string name, string base64)
		{
			// The whole file arrives as one base64 line and is written in one step, with none of
			// the library's chunked P2P transfer or progress events. If the handler leaves Accept
			// false or gives no DataStream, the data is dropped.
			byte[] data = Convert.FromBase64String(base64.Trim());
			MSNSLPInvitationEventArgs e = new MSNSLPInvitationEventArgs { Filename = name };
			e.TransferProperties.RemoteContact = from;
			TransferInvitationReceived?.Invoke(this, e);
			if (!e.Accept || e.TransferSession.DataStream == null)
				return;
			e.TransferSession.DataStream.Write(data, 0, data.Length);
			if (e.TransferSession.AutoCloseStream)
				e.TransferSession.DataStream.Close();
		}
	}
}
