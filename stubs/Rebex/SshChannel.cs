// Replacement of the Rebex SSH channel used by SshCommandRunner: an exec channel over SSH.NET's
// SshCommand, its standard output read through Poll and Receive, its standard error raised as
// ExtendedDataReceived during those calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Renci.SshNet;

namespace Rebex.Net
{
	public class SshExtendedDataReceivedEventArgs : EventArgs
	{
		private readonly byte[] data;
		internal SshExtendedDataReceivedEventArgs(byte[] data) { this.data = data; }
		public byte[] GetData() { return data; }
	}

	public class SshExitStatus
	{
		internal SshExitStatus(int code) { ExitCode = code; }
		public int ExitCode { get; }
	}

	public class SshChannel
	{
		private readonly SshClient client;
		private SshCommand command;
		private IAsyncResult run;
		private readonly Queue<byte[]> output = new Queue<byte[]>();
		private readonly Queue<byte[]> errors = new Queue<byte[]>();
		private int readers;
		private byte[] rest;

		internal SshChannel(SshClient client) { this.client = client; }

		public event EventHandler<SshExtendedDataReceivedEventArgs> ExtendedDataReceived;

		public SshExitStatus ExitStatus
		{
			get { return command?.ExitStatus == null ? null : new SshExitStatus(command.ExitStatus.Value); }
		}

		public void RequestExec(string commandText)
		{
			command = client.CreateCommand(commandText);
			run = command.BeginExecute();
			readers = 2;
			Pump(command.OutputStream, data => { lock (output) { output.Enqueue(data); Monitor.PulseAll(output); } });
			Pump(command.ExtendedOutputStream, data => { lock (output) { errors.Enqueue(data); Monitor.PulseAll(output); } });
		}

		private void Pump(Stream stream, Action<byte[]> received)
		{
			new Thread(() =>
			{
				byte[] buffer = new byte[4096];
				int n;
				try
				{
					while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						byte[] data = new byte[n];
						Array.Copy(buffer, data, n);
						received(data);
					}
				}
				catch (Exception) { }
				lock (output) { readers--; Monitor.PulseAll(output); }
			}) { IsBackground = true }.Start();
		}

		private bool Ended { get { return readers == 0; } }

		// Standard error is raised on the caller's thread, from Poll and Receive, as it arrives.
		private void RaiseExtendedData()
		{
			while (true)
			{
				byte[] data;
				lock (output)
				{
					if (errors.Count == 0)
						return;
					data = errors.Dequeue();
				}
				ExtendedDataReceived?.Invoke(this, new SshExtendedDataReceivedEventArgs(data));
			}
		}

		/// <summary>
		/// Waits up to the given microseconds until output can be received (or the command ended).
		/// </summary>
		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			DateTime end = DateTime.Now.AddTicks(microSeconds * 10L);
			while (true)
			{
				RaiseExtendedData();
				lock (output)
				{
					if (rest != null || output.Count > 0 || Ended)
						return true;
					TimeSpan left = end - DateTime.Now;
					if (left <= TimeSpan.Zero)
						return false;
					Monitor.Wait(output, left);
				}
			}
		}

		/// <summary>Gives received output; 0 once the command's output has ended.</summary>
		public int Receive(byte[] buffer, int offset, int count)
		{
			while (true)
			{
				RaiseExtendedData();
				lock (output)
				{
					byte[] data = rest ?? (output.Count > 0 ? output.Dequeue() : null);
					if (data != null)
					{
						int n = Math.Min(count, data.Length);
						Array.Copy(data, 0, buffer, offset, n);
						rest = null;
						if (n < data.Length)
						{
							rest = new byte[data.Length - n];
							Array.Copy(data, n, rest, 0, rest.Length);
						}
						return n;
					}
					if (Ended && errors.Count == 0)
						return 0;
					if (!Ended)
						Monitor.Wait(output);
				}
			}
		}

		/// <summary>
		/// Ends the command (cancelling it when its output has not ended), so that its exit status
		/// is known.
		/// </summary>
		public void Close()
		{
			if (command == null)
				return;
			try
			{
				if (!Ended)
					command.CancelAsync(false, 1000);
				command.EndExecute(run);
			}
			catch (Exception) { }
		}
	}
}
