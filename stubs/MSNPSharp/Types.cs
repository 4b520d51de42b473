// Replacement of the messenger client library's data and event types: only the members that
// MSNConnector uses. It talks to the network stand-in in stubs/MessengerServer.
using System;
using System.Collections.Generic;
using System.IO;

namespace MSNPSharp
{
	/// <summary>
	/// Only four states exist here; the library has more, such as Hidden and Idle. Messenger.Parse
	/// reads any other status name from the server as Online.
	/// </summary>
	public enum PresenceStatus { Offline, Online, Busy, Away }

	/// <summary>
	/// Only one member exists here; the library's enum also has other member types, such as email
	/// and phone members.
	/// </summary>
	public enum ClientType { PassportMember }

	public class Contact
	{
		public string Mail;
		public string Name;
		public PresenceStatus Status;
		public bool OnForwardList, OnAllowedList, OnReverseList, OnBlockedList;
		// The network stand-in knows none of these: they stay empty.
		public string HomePhone, WorkPhone, MobilePhone;
		public bool MobileAccess, MobileDevice;
		public bool Blocked { get { return OnBlockedList; } }
		public bool Online { get { return Status != PresenceStatus.Offline; } }
	}

	public class Owner : Contact
	{
		internal Messenger messenger;
		public event EventHandler<StatusChangeEventArgs> StatusChanged;
		public DisplayImage DisplayImage { get; set; }

		public new PresenceStatus Status
		{
			get { return base.Status; }
			set { messenger.Send("STATUS " + value); }
		}

		internal void SetStatus(PresenceStatus status)
		{
			PresenceStatus old = base.Status;
			base.Status = status;
			if (old != status)
				StatusChanged?.Invoke(this, new StatusChangeEventArgs(old));
		}
	}

	public class ContactList
	{
		private readonly Dictionary<string, Contact> contacts = new Dictionary<string, Contact>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The contact with this mail; one not yet known is added.</summary>
		public Contact this[string mail]
		{
			get
			{
				lock (contacts)
				{
					if (!contacts.TryGetValue(mail, out Contact c))
						contacts[mail] = c = new Contact { Mail = mail, Name = mail };
					return c;
				}
			}
		}

		public IEnumerable<Contact> All { get { lock (contacts) return new List<Contact>(contacts.Values); } }
		public IEnumerable<Contact> Reverse { get { return Where(c => c.OnReverseList); } }
		public IEnumerable<Contact> Allowed { get { return Where(c => c.OnAllowedList); } }

		private IEnumerable<Contact> Where(Predicate<Contact> test)
		{
			return new List<Contact>(All).FindAll(test);
		}

		internal void Clear()
		{
			lock (contacts) contacts.Clear();
		}
	}

	public class DisplayImage
	{
		public DisplayImage(string mail) { Mail = mail; }
		public string Mail { get; }
		public System.Drawing.Image Image { get; set; }
		public void RetrieveImage() { }
	}

	public class TextMessage
	{
		public TextMessage(string text) { Text = text; }
		public string Text { get; }
	}

	public class Credentials
	{
		public string Account;
		public string Password;
	}

	public class UnauthorizedException : Exception
	{
		public UnauthorizedException(string message) : base(message) { }
	}

	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(Exception e) { Exception = e; }
		public Exception Exception { get; }
	}

	public class SignedOffEventArgs : EventArgs { }

	public class MSNErrorEventArgs : EventArgs
	{
		public MSNErrorEventArgs(string error) { MSNError = error; }
		public string MSNError { get; }
	}

	public class StatusChangeEventArgs : EventArgs
	{
		public StatusChangeEventArgs(PresenceStatus old) { OldStatus = old; }
		public PresenceStatus OldStatus { get; }
	}

	public class ContactEventArgs : EventArgs
	{
		public ContactEventArgs(Contact c) { Contact = c; }
		public Contact Contact { get; }
	}

	public class TextMessageEventArgs : EventArgs
	{
		public TextMessageEventArgs(TextMessage m, Contact sender) { Message = m; Sender = sender; }
		public TextMessage Message { get; }
		public Contact Sender { get; }
	}

	public class ConversationCreatedEventArgs : EventArgs
	{
		public ConversationCreatedEventArgs(Conversation c, object initiator) { Conversation = c; Initiator = initiator; }
		public Conversation Conversation { get; }
		/// <summary>Who asked for the conversation; null when a contact opened it.</summary>
		public object Initiator { get; }
	}
}

namespace MSNPSharp.DataTransfer
{
	public class P2PTransferSession
	{
		public object ClientData;
		public Stream DataStream;
		public bool AutoCloseStream;
	}

	public class TransferProperties
	{
		public string RemoteContact;
	}

	public class MSNSLPInvitationEventArgs : EventArgs
	{
		public TransferProperties TransferProperties { get; } = new TransferProperties();
		public string Filename;
		public P2PTransferSession TransferSession { get; } = new P2PTransferSession();
		public bool Accept;
	}
}
