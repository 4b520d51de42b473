using System.Collections.Generic;

namespace Plugins
{
	/// <summary>
	/// A chat plug-in: answers the commands in its Command list.
	/// </summary>
	public interface IPlugin
	{
		List<string> Command { get; }
		string Chat(string Command, string UserID, string Input);
	}
}
