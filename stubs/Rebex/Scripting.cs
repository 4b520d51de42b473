// Replacement of the Rebex terminal scripting that RebexClient uses: a shell over SSH.NET's
// ShellStream, with prompt detection and reading up to a prompt or a pattern.
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Rebex.Net;
using Renci.SshNet;

namespace Rebex.TerminalEmulation
{
	public enum AutoWrapMode { None }

	public class TerminalOptions
	{
		public AutoWrapMode AutoWrapMode { get; set; }
		public bool IgnoreSubstituteCharacter { get; set; }
	}

	public class ScriptEvent
	{
		internal readonly Regex Pattern;
		private ScriptEvent(Regex pattern) { Pattern = pattern; }
		public static ScriptEvent FromRegex(string pattern) { return new ScriptEvent(new Regex(pattern)); }
	}

	public class Scripting
	{
		// Terminal control sequences and carriage returns, left out of what is read.
		private static readonly Regex Control = new Regex(@"\x1B(\[[0-?]*[ -/]*[@-~]|\][^\x07]*\x07|[()][0-9A-B]|[=>])|\r|\x07");
		private const int QuietMilliseconds = 500;
		private readonly ShellStream stream;
		private readonly StringBuilder received = new StringBuilder();
		private string lastCommand;

		internal Scripting(ShellStream stream) { this.stream = stream; }

		public int Timeout { get; set; } = 60000;
		public string Prompt { get; set; }

		/// <summary>Closes the shell's channel.</summary>
		public void Close() { stream.Dispose(); }

		public void Send(string text)
		{
			stream.Write(text);
			stream.Flush();
		}

		/// <summary>Sends a command and Enter; ReadUntilPrompt leaves out its echo.</summary>
		public void SendCommand(string command)
		{
			lastCommand = command.TrimEnd('\n');
			Send(command + "\n");
		}

		// Reads what has arrived, waiting up to wait milliseconds for something; false if nothing came.
		private bool Fill(int wait)
		{
			for (DateTime end = DateTime.Now.AddMilliseconds(wait); !stream.DataAvailable; Thread.Sleep(10))
				if (DateTime.Now >= end)
					return false;
			received.Append(Control.Replace(stream.Read(), ""));
			return true;
		}

		private string Take(int length)
		{
			string text = received.ToString(0, length);
			received.Remove(0, length);
			return text;
		}

		public string ReadUntil(ScriptEvent scriptEvent)
		{
			DateTime end = DateTime.Now.AddMilliseconds(Timeout);
			while (true)
			{
				Match m = scriptEvent.Pattern.Match(received.ToString());
				if (m.Success)
					return Take(m.Index + m.Length);
				if (!Fill(Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
					throw new SshException("Timeout: '" + scriptEvent.Pattern + "' was not received.");
			}
		}

		/// <summary>
		/// Reads up to the prompt and gives the output between them, without the echo of the last
		/// command sent and without the prompt.
		/// </summary>
		public string ReadUntilPrompt()
		{
			string text = ReadUntil(ScriptEvent.FromRegex(Regex.Escape(Prompt)));
			text = text.Substring(0, text.Length - Prompt.Length);
			if (lastCommand != null)
			{
				int echo = text.IndexOf(lastCommand + "\n", StringComparison.Ordinal);
				if (echo >= 0)
					text = text.Substring(echo + lastCommand.Length + 1);
				lastCommand = null;
			}
			return text.TrimEnd('\n');
		}

		/// <summary>
		/// Reads until the shell has been quiet for a moment after printing a line that does not end
		/// (a prompt), and takes that line as the prompt.
		/// </summary>
		public void DetectPrompt()
		{
			DateTime end = DateTime.Now.AddMilliseconds(Timeout);
			while (Fill(QuietMilliseconds) || received.Length == 0 || received[received.Length - 1] == '\n')
				if (DateTime.Now >= end)
					throw new SshException("Timeout: no prompt was received.");
			string text = Take(received.Length);
			Prompt = text.Substring(text.LastIndexOf('\n') + 1);
			lastCommand = null;
		}
	}
}
