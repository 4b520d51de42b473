using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Plugins
{
	/// <summary>
	/// Loads the plug-ins from the Plugins folder beside the running program, once, and hands each
	/// chat command to the plug-in that offers it.
	/// </summary>
	public static class PluginLoader
	{
		private static List<IPlugin> plugins;
		private static readonly object sync = new object();

		private static List<IPlugin> Loaded()
		{
			lock (sync)
			{
				if (plugins != null)
					return plugins;
				plugins = new List<IPlugin>();
				string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
				if (!Directory.Exists(folder))
					return plugins;
				foreach (string file in Directory.GetFiles(folder, "*.dll"))
				{
					foreach (Type t in Assembly.LoadFrom(file).GetTypes())
					{
						if (typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
							plugins.Add((IPlugin)Activator.CreateInstance(t));
					}
				}
				return plugins;
			}
		}

		public static string Chat(string owner, string command, string param)
		{
			foreach (IPlugin p in Loaded())
			{
				if (p.Command.Contains(command))
					return p.Chat(command, owner, param);
			}
			return "Unknown command: " + command;
		}
	}
}
