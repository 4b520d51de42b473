/*
 * Runs one messenger account as an automated chat service: StartMSN stores the credentials, signs
 * in through Login and starts a one-minute timer that saves the contact list once and rebuilds the
 * connection whenever it is found down. Sign-in goes through several callbacks in turn: SignedIn
 * sets the status to Online, the status change sets the screen name, and contact synchronisation
 * adds reverse-list contacts before OnLogin is raised. Every incoming text is logged, split into a
 * command and its parameter, and answered line by line from the plugin loader.
 * ConnectionRetrySleep is the retry state that sign-off, connect-failure, authentication-failure
 * and timer handlers all share. Chat, ConversationCreated and ContactJoined share cEmail and cMsg
 * to deliver one outgoing message.
 */
using System;
using System.IO;
using System.Diagnostics;

using MSNPSharp;
using MSNPSharp.Core;
using MSNPSharp.DataTransfer;

using System.Collections;

using System.Collections.Generic;
using System.Text;

using System.Timers;

namespace MSNConnector
{
	/// <summary>
	/// Connection summary for MSNConnector.
	/// </summary>
	public class Connection
	{

		
		// Logon handler...
		public delegate void LoginEventHandler(object sender, System.EventArgs e); 
		/// <summary>
		/// Backing delegate for OnLogin; it stays null until a handler subscribes, so it is invoked
		/// with a null check.
		/// </summary>
		private LoginEventHandler _OnLogin;
		public event LoginEventHandler OnLogin
		{
			add { _OnLogin += value; }
			remove { _OnLogin -= value; }
		}

		// Connection data...
		private Timer connTimer;
		/// <summary>
		/// Kept so the timer can call StartMSN again with the same account after it recreates the
		/// messenger.
		/// </summary>
		public string Email;
		public string Password;
		/// <summary>
		/// Timer period in milliseconds: 1 * 60 * 1000 = 60000, one minute. It is read by the
		/// constructor and again by each StartMSN.
		/// </summary>
		public long ConnectionRetryTimeout = 1 * 60 * 1000;
		/// <summary>
		/// Messenger connection resource
		/// </summary>
		private Messenger messenger = new Messenger();
		/// <summary>
		/// Wait in milliseconds before reconnecting after a sign-off, starting at 10000 (10 s).
		/// Zero means retries have been abandoned; the sign-off, connect-failure and timer handlers
		/// all test for it.
		/// </summary>
		public int ConnectionRetrySleep = 10 * 1 * 1 * 1000;
		
		// Conversation parameters
		private string cEmail = null;
		/// <summary>
		/// Text that Chat queues for cEmail; it is sent and cleared only when that contact joins a
		/// conversation.
		/// </summary>
		private string cMsg = null;

		public Hashtable RandomResponses = new Hashtable();
		private Random rnd = new Random();
		private Hashtable pending = new Hashtable();
		/// <summary>
		/// Set after the first timer tick, so the contact list is written at most once per
		/// Connection.
		/// </summary>
		public bool ContactsSaved = false;
		/// <summary>
		/// Holds the URL when the picture was downloaded; otherwise it holds the local PNG path, or
		/// "" when nothing was found.
		/// </summary>
		public string DisplayImagePath = "";
		private Toolset.ConversationBlogger blogger = new Toolset.ConversationBlogger();

		#region Main Code Area

		public Connection()
		{
			// The timer is only created here; StartMSN attaches its handler and starts it.
			connTimer = new Timer(ConnectionRetryTimeout);
		}

		/// <summary>
		/// Returns the local PNG path that was used, "" when no image was found, or the exception
		/// text if any step throws, so callers get a string in every case.
		/// </summary>
		public string SetDisplayPicture(string Path)
		{
			string RootPath = "";
			try
			{
				string DisplayImagesFolder = @"C:\MSNService\DisplayImages\";
				if (Path.ToUpper().IndexOf("HTTP") >= 0)
				{
					RootPath = Path;
					try
					{
						// A GUID file name keeps each download from overwriting an earlier one.
						string temp = DisplayImagesFolder + Guid.NewGuid();
						if (!Directory.Exists(DisplayImagesFolder))
							Directory.CreateDirectory(DisplayImagesFolder);

						System.Net.WebClient wc = new System.Net.WebClient();
						wc.DownloadFile(Path, temp);
						Path = temp;
					}
					catch (Exception e)
					{
						Path = "";
					}

				}

				// A name that is not an existing file is retried relative to the images folder,
				// e.g. "me.jpg" becomes that folder plus "me.jpg".
				if (!File.Exists(Path))
				{
					Path = DisplayImagesFolder + Path;
					if (!File.Exists(Path))
						Path = "";
				}

				if (Path != "")
				{
                    // Check dimensions
                    bool NeedsResize = false;
                    int maxWidth = 0;
                    int maxHeight = 0;
                    // Scratch file for the PNG copy; it is moved to Path + ".png" once the
                    // dimensions have been read.
                    string Image2 = Path + "TEMP";
                    
                    System.Drawing.Bitmap ImgCheck = new System.Drawing.Bitmap(Path);
                    if (ImgCheck.RawFormat != System.Drawing.Imaging.ImageFormat.Png)
                        ImgCheck.Save(Image2, System.Drawing.Imaging.ImageFormat.Png);

                    // Either side above 100 pixels triggers scaling; the real size is kept in
                    // maxWidth and maxHeight for the ratio below.
                    if (ImgCheck.Width > 100 || ImgCheck.Height > 100)
                    {
                        maxWidth = ImgCheck.Width;
                        maxHeight = ImgCheck.Height;
                        NeedsResize = true;
                    }
                    ImgCheck.Dispose();

                    // Deleting any earlier PNG first lets the move succeed when the same picture
                    // is set again.
                    File.Delete(Path + ".png");
                    File.Move(Image2, Path + ".png");
                    Path += ".png";

					if (NeedsResize)
					{
						// Resizing Stuff Starts Here
						// Is the normal ratio width > height?
						if (maxWidth > maxHeight)
						{
							// Example: 400x200 gives Ratio 4, so the image becomes 100x50; a
							// 150x300 image takes the other branch, with Ratio 3, and becomes
							// 50x100.
							double Ratio = (double) maxWidth / 100;
							maxWidth = 100;
							// A very thin image's short side is kept at one pixel at least.
							maxHeight = Math.Max(1, (int) (maxHeight / Ratio));
							

						}
						else
						{
							double Ratio = (double) maxHeight / 100;
							maxHeight = 100;
							maxWidth= Math.Max(1, (int) (maxWidth / Ratio));
						}

                        // The thumbnail is written back over the same PNG file after the source
                        // bitmap is disposed, so the file is no longer held open.
                        ImgCheck = new System.Drawing.Bitmap(Path);
                        System.Drawing.Image NewImage = ImgCheck.GetThumbnailImage(maxWidth, maxHeight, null, IntPtr.Zero);
                        ImgCheck.Dispose();
                        NewImage.Save(Path);
                        NewImage.Dispose();

						// End Resizing Stuff
					}

                    // This bitmap is handed to the display image rather than disposed here.
                    ImgCheck = new System.Drawing.Bitmap(Path);
					DisplayImage dpi = new DisplayImage(messenger.Owner.Mail);
					dpi.Image = ImgCheck;
					messenger.Owner.DisplayImage = dpi;
				}

				DisplayImagePath = Path;

				// A downloaded picture is reported by its URL, not by its temporary local copy.
				if (RootPath != "")
					DisplayImagePath = RootPath;

				return Path;
			}
			catch (Exception e)
			{
				return e.ToString();
			}
		}

		/// <summary>
		/// Handlers are attached to the current messenger instance, which the timer may later
		/// replace, before Connect so that no early event is missed.
		/// </summary>
		public void Login(string Email, string Password)
		{
			// Attach the event handlers
			messenger.NameserverProcessor.ConnectionEstablished +=
				new EventHandler<EventArgs>(NameserverProcessor_ConnectionEstablished);

			messenger.Nameserver.SignedIn +=
				new EventHandler<EventArgs>(Nameserver_SignedIn);

			messenger.Nameserver.SignedOff +=
				new EventHandler<SignedOffEventArgs>(Nameserver_SignedOff);

			messenger.NameserverProcessor.ConnectingException +=
				new EventHandler<ExceptionEventArgs>(NameserverProcessor_ConnectingException);

			messenger.Nameserver.ExceptionOccurred +=
				new EventHandler<ExceptionEventArgs>(Nameserver_ExceptionOccurred);

			messenger.Nameserver.AuthenticationError +=
				new EventHandler<ExceptionEventArgs>(Nameserver_AuthenticationError);

			messenger.Nameserver.ServerErrorReceived +=
				new EventHandler<MSNErrorEventArgs>(Nameserver_ServerErrorReceived);


			messenger.ConversationCreated += new EventHandler<ConversationCreatedEventArgs>(messenger_ConversationCreated);
			messenger.TransferInvitationReceived += new EventHandler<MSNSLPInvitationEventArgs>(messenger_TransferInvitationReceived);

			// OnLogin is raised from this synchronisation handler, not from SignedIn, so
			// subscribers see the contact lists already loaded.
			messenger.Nameserver.ContactService.SynchronizationCompleted += new EventHandler<EventArgs>(ContactService_SynchronizationCompleted);

			// Setup the Credentials
			messenger.Credentials.Account = Email;
			messenger.Credentials.Password = Password;

			messenger.Connect();
		}

		/// <summary>
		/// Adds every contact on the reverse list who is missing from the allowed list (see
		/// IsAdded), then raises OnLogin.
		/// </summary>
		private void ContactService_SynchronizationCompleted(object sender, EventArgs e)
		{
			// Sync all of the reverse list
			foreach (Contact c in messenger.ContactList.Reverse)
			{
				if (!IsAdded(c.Mail))
				{
					messenger.Nameserver.ContactService.AddNewContact(c.Mail);
				}
			}

			
			_OnLogin?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// This function takes the specified email and password and logs the MSN Connector Service into it.
		/// </summary>
		/// <param name="Email">The email of the person to service.</param>
		/// <param name="Password">The password of the person to service.</param>
		public void StartMSN(string Email, string Password)
		{
			this.Email = Email;
			this.Password = Password;

			try
			{
				// The interval is reapplied because ConnectionRetryTimeout is public and may have
				// changed since construction.
				connTimer.Interval = ConnectionRetryTimeout;
				connTimer.AutoReset = true;
				// Removing before adding leaves a single Elapsed subscription even when the timer
				// itself calls StartMSN again.
				connTimer.Elapsed -= new ElapsedEventHandler(connTimer_Elapsed);
				connTimer.Elapsed += new ElapsedEventHandler(connTimer_Elapsed);
				SetStatus("Login");
				// Any exception from Login is caught below and only logged, and the timer is then
				// not started.
				Login(Email, Password);

				// Start the System Timer
				SetStatus("Connection Timer Started");
				connTimer.Start();
				connTimer.Enabled = true;

			}
			catch (Exception e)
			{
				SetStatus("Connecting failed: " + e.ToString());
			}
		}

		/// <summary>
		/// Sets the status of the currently running program and outputs it to the Trace log.
		/// </summary>
		/// <param name="status">The status.</param>
		public void SetStatus(string status)
		{
			Trace.WriteLine(status);
		}
		#endregion

		#region MSN Functions
		private void NameserverProcessor_ConnectionEstablished(object sender, System.EventArgs e)
		{
			SetStatus("Nameserver Processor Connected");
		}

		/// <summary>
		/// The status-change handler is attached before the status is set, so the change to Online
		/// reaches Owner_StatusChanged.
		/// </summary>
		private void Nameserver_SignedIn(object sender, System.EventArgs e)
		{
			// Go Online; the screenname is set once the status has changed

			SetStatus("Signed into the messenger network as " + messenger.Owner.Name);
			messenger.Owner.StatusChanged += new EventHandler<StatusChangeEventArgs>(Owner_StatusChanged);
			messenger.Owner.Status = PresenceStatus.Online;

		}
		/// <summary>
		/// Only a change to Online sets the screen name; other status changes are only logged.
		/// </summary>
		private void Owner_StatusChanged(object sender, StatusChangeEventArgs e)
		{
			SetStatus("Status Changed:" + messenger.Owner.Status);
			if (messenger.Owner.Status == PresenceStatus.Online)
			{
				SetScreenName("Anika");
			}
		}

		/// <summary>
		/// Sleeps on the thread that raised the event, then reconnects the same messenger. A zero
		/// delay skips the reconnect.
		/// </summary>
		private void Nameserver_SignedOff(object sender, SignedOffEventArgs e)
		{
			if (ConnectionRetrySleep > 0)
			{
				System.Threading.Thread.Sleep(ConnectionRetrySleep);
				messenger.Connect();
			}
		}

		/// <summary>
		/// UnauthorizedException is not logged here; other nameserver exceptions are logged in
		/// full.
		/// </summary>
		private void Nameserver_ExceptionOccurred(object sender, ExceptionEventArgs e)
		{
			if (e.Exception is UnauthorizedException)
				return;

			SetStatus("Nameserver exception:" + e.Exception.ToString());
		}

		private void NameserverProcessor_ConnectingException(object sender, ExceptionEventArgs e)
		{
			SetStatus("Connecting failed:" + e.Exception.ToString());
			ConnectionRetrySleep *= 10;
			// Each connect failure multiplies the wait by ten: 10 s, 100 s, then 1000 s, which
			// exceeds the 1000000 ms cap. At that point the delay is set to zero and no further
			// connect is attempted; a delay that is already zero stays so.
			if (ConnectionRetrySleep == 0 || ConnectionRetrySleep > 1000 * 1000)
				ConnectionRetrySleep = 0;
			else
				messenger.Connect();
		}

		/// <summary>
		/// Zeroing the delay stops the reconnects in Nameserver_SignedOff,
		/// NameserverProcessor_ConnectingException and connTimer_Elapsed.
		/// </summary>
		private void Nameserver_AuthenticationError(object sender, ExceptionEventArgs e)
		{
			ConnectionRetrySleep = 0;
			SetStatus("Authentication failed:" + e.Exception.ToString());
		}

		private void Nameserver_ServerErrorReceived(object sender, MSNErrorEventArgs e)
		{
			SetStatus("Server error received:" + e.MSNError);
		}

		/// <summary>
		/// Expects the session's ClientData to be a DisplayImage and loads the image once the
		/// transfer ends.
		/// </summary>
		private void session_TransferFinished(object sender, EventArgs e)
		{
			P2PTransferSession session = (P2PTransferSession)sender;
			DisplayImage img = (DisplayImage)session.ClientData;
			img.RetrieveImage();
		}
		
		private void messenger_ConversationCreated(object sender, ConversationCreatedEventArgs e)
		{
			// A pending Chat request invites its target into the conversation it created, not into
			// one that a contact opened (that has no initiator). The message itself is sent once
			// that contact joins.
			if (cEmail != null && e.Initiator != null)
			{
				e.Conversation.Invite(cEmail, ClientType.PassportMember);
			}

			e.Conversation.Switchboard.ContactJoined +=
				new EventHandler<ContactEventArgs>(Switchboard_ContactJoined);

			e.Conversation.Switchboard.TextMessageReceived +=
				new EventHandler<TextMessageEventArgs>(Switchboard_TextMessageReceived);
		}

		/// <summary>
		/// Linear scan of the allowed list by exact, case-sensitive mail match; it returns false
		/// for an empty list.
		/// </summary>
		public bool IsAdded(string Email)
		{
			foreach (Contact c in messenger.ContactList.Allowed)
			{
				if (c.Mail == Email)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Builds the XML by string concatenation with one Contact element per contact, numbered
		/// from 1 in list order.
		/// </summary>
		public void SaveContactList()
		{
			int ID = 1;
			StringBuilder strb = new System.Text.StringBuilder();

			strb.Append("<?xml version=\"1.0\"?><Contacts Owner=\"" + this.messenger.Owner.Mail + "\">");
			foreach (Contact contact in messenger.ContactList.All)
			{
				strb.Append("<Contact ID=\"" + ID + "\">");
				strb.Append(String.Format("<Blocked>{0}</Blocked>",contact.Blocked));
				strb.Append(String.Format("<HomePhone>{0}</HomePhone>",contact.HomePhone));
				strb.Append(String.Format("<Mail>{0}</Mail>",contact.Mail));
				strb.Append(String.Format("<MobileAccess>{0}</MobileAccess>",contact.MobileAccess));
				strb.Append(String.Format("<MobileDevice>{0}</MobileDevice>",contact.MobileDevice));
				strb.Append(String.Format("<MobilePhone>{0}</MobilePhone>",contact.MobilePhone));
				strb.Append(String.Format("<Name>{0}</Name>",System.Security.SecurityElement.Escape(contact.Name)));
				strb.Append(String.Format("<OnAllowedList>{0}</OnAllowedList>",contact.OnAllowedList));
				strb.Append(String.Format("<OnBlockedList>{0}</OnBlockedList>",contact.OnBlockedList));
				strb.Append(String.Format("<OnForwardList>{0}</OnForwardList>",contact.OnForwardList));
				strb.Append(String.Format("<Online>{0}</Online>",contact.Online));
				strb.Append(String.Format("<OnReverseList>{0}</OnReverseList>",contact.OnReverseList));
				strb.Append(String.Format("<Status>{0}</Status>",contact.Status));
				strb.Append(String.Format("<WorkPhone>{0}</WorkPhone>",contact.WorkPhone));
				strb.Append("</Contact>");
				ID++;
			}
			strb.Append("</Contacts>");

			// The file lives under a folder per owner and is overwritten on each save. Only the
			// display name, which a contact sets freely, is XML-escaped.
			string Path = @"C:\MSNService\" + this.messenger.Owner.Mail + "\\ContactLists\\";
			// One ContactLists folder per owner mail, created on demand.
			if (!Directory.Exists(Path))
				Directory.CreateDirectory(Path);
			Path += this.messenger.Owner.Mail + ".xml";

			// The writer is created without the append flag, so each save replaces the previous
			// file.
			StreamWriter sw = new StreamWriter(Path);
			sw.Write(strb.ToString());
			sw.Close();


		}

		#endregion

		#region Utility Functions
		/// <summary>
		/// Strips either status suffix, wherever it occurs, from the owner's name.
		/// </summary>
		public string GetPartialScreenName()
		{
			return messenger.Owner.Name.Replace(" (AI Online)","").Replace(" (AI Offline)","");
		}

		/// <summary>
		/// Only one pending message is held: a second Chat call before the first contact joins
		/// overwrites cEmail and cMsg.
		/// </summary>
		public void Chat(string Email, string msg)
		{
			cEmail = Email;
			cMsg = msg;
			messenger.CreateConversation();
		}

		public string GetStatus()
		{
			return messenger.Owner.Status.ToString();
		}
		public string GetFullScreenName()
		{
			return messenger.Owner.Name;
		}
		public void SetScreenName(string NewName)
		{
			messenger.Nameserver.SetScreenName(NewName);
		}
		#endregion

		/// <summary>
		/// Each tick flushes the trace, saves the contact list on the first tick only, and then
		/// checks the link.
		/// </summary>
		private void connTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			Trace.Flush();
			if (!ContactsSaved)
				SaveContactList();

			ContactsSaved = true;

			// A zero retry delay means retries were abandoned (see Nameserver_SignedOff), so a link
			// found down is not restarted either.
			if (!messenger.Connected && ConnectionRetrySleep > 0)
			{
				// The timer is stopped while a new Messenger replaces the old one, so no tick runs
				// during the restart; StartMSN also starts it again. Failures are swallowed, and
				// the timer is started regardless.
				connTimer.Stop();
				try
				{
				messenger = new Messenger();
				// StartMSN attaches the Elapsed handler once, however often it runs.
				StartMSN(Email, Password);
				}
				catch (Exception e2)
				{
				}
				connTimer.Start();
			}

		}

		#region File Transfers
		/// <summary>
		/// When someone attempts to invite me to a file transfer, this is called.
		/// </summary>
		/// <param name="sender">MSN.</param>
		/// <param name="e">The arguments for when there is an incoming file transfer.</param>
		private void messenger_TransferInvitationReceived(object sender, MSNSLPInvitationEventArgs e)
		{
			// Files are stored per owner and per sending contact; CreateDirectory does nothing if
			// the folder already exists.
			string SaveFolder = @"c:\MSNService\" + messenger.Owner.Mail + "\\DownloadedFiles\\" + messenger.ContactList[e.TransferProperties.RemoteContact].Mail + "\\";
			Directory.CreateDirectory(SaveFolder);
			// GetFileName drops any directory part of the offered name, so "..\x.txt" becomes
			// "x.txt" inside SaveFolder.
			string SavePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(SaveFolder, System.IO.Path.GetFileName(e.Filename)));
			// A resolved path outside the contact's folder is refused; the comparison ignores
			// case, as Windows paths do.
			if (!SavePath.StartsWith(System.IO.Path.GetFullPath(SaveFolder), StringComparison.OrdinalIgnoreCase))
			{
				e.Accept = false;
				return;
			}

			e.TransferSession.DataStream = new FileStream(SavePath, FileMode.Create, FileAccess.Write);
			e.Accept = true;
			// The transfer session is left to close the FileStream when the transfer ends.
			e.TransferSession.AutoCloseStream = true;

			LogConversation(messenger.ContactList[e.TransferProperties.RemoteContact].Mail, "File Transfer Initiated:" + SavePath, true);
		}

		#endregion



		/// <summary>
		/// Sends the queued message only when the contact that joins is the one that Chat targeted,
		/// then clears both fields so it is not sent twice.
		/// </summary>
		private void Switchboard_ContactJoined(object sender, ContactEventArgs e)
		{
			if (e.Contact.Mail == cEmail && cMsg != null)
			{
				SBMessageHandler switchboard = sender as SBMessageHandler;
				if (switchboard != null)
				{
					switchboard.SendTextMessage(new TextMessage(cMsg));
				}
				cMsg = null;
				cEmail = null;
			}
		}

		/// <summary>
		/// Appends one line per call to a log file named year-month-day, without zero padding, in a
		/// per-owner, per-contact folder; Response chooses whether the owner or the contact is
		/// written as the speaker.
		/// </summary>
		private void LogConversation(string From, string Text, bool Response)
		{
				string Path = @"c:\MSNService\" + messenger.Owner.Mail + "\\Conversations\\" + From + "\\";
				if (!Directory.Exists(Path))
					Directory.CreateDirectory(Path);
				DateTime now = DateTime.Now;
				Path += now.Year + "-" + now.Month + "-" + now.Day + ".log";
				StreamWriter sw = new StreamWriter(Path, true);
				sw.Write("[" + now.ToString() + "] ");
				if (Response)
				{
					sw.Write(messenger.Owner.Mail + ":" + Text + "\r\n");
				}
				else
				{
					sw.Write(From + ":" + Text + "\r\n");
				}
				
				sw.Close();
		}

		#region Conversations
		/// <summary>
		/// When a text message is recieved, this function is called.
		/// </summary>
		/// <param name="sender">MSN</param>
		/// <param name="e">The arguments of when a text message has been received.</param>
		private void Switchboard_TextMessageReceived(object sender, TextMessageEventArgs e)
		{
			// The incoming text is logged before any parsing, so it is recorded even if the plugin
			// call throws.
			LogConversation(e.Sender.Mail, e.Message.Text, false);
			SBMessageHandler switchboard = (SBMessageHandler)sender;
			string response = "";
            // The command is the first space-separated word, lowercased; e.g. "Weather London"
            // gives "weather".
            string command = e.Message.Text.Split(' ')[0].ToLower().Trim();
			
			// The length of the trimmed command is cut from the original text, so "Weather London"
			// leaves " London", which is trimmed to "London".
			string param = e.Message.Text.Substring(command.Length).Trim();
            string owner = "";

            // Only the first key in the switchboard's contact table is used as the contact passed
            // to the plugins; with no contacts it stays "".
            IEnumerator ie = switchboard.Contacts.Keys.GetEnumerator();
            while (ie.MoveNext())
            {
                owner = (string)ie.Current;
                break;
            }
            // The plugin loader gets the contact, the command and the parameter, and its reply is
            // both logged and sent.
            response = Plugins.PluginLoader.Chat(owner, command, param);

				Trace.WriteLine(String.Format("Contact:{0}, Command:{1}, Message:{2}, Response:{3}", owner,command,param,response));
				LogConversation(e.Sender.Mail, response, true);
				// Each line of the reply goes out as its own text message, so "a\nb" sends two
				// messages.
				foreach (string line in response.Split('\n'))
				{
					
					switchboard.SendTextMessage(new TextMessage(line));
				}
			

		}

		/// <summary>
		/// Has no body.
		/// </summary>
		private void Nameserver_ReverseAdded(object sender, ContactEventArgs e)
		{
			
		}
		#endregion
	}
}
