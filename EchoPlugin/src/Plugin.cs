/*
 * Offers a single command word, "echo", and answers every chat call by returning the input text
 * unchanged.
 */
using System.Collections.Generic;
using Plugins;

namespace EchoPlugin
{
    public class Plugin : IPlugin
    {
        public List<string> Command {
            get {
                // A new list is built on each read, so a caller that changes it does not affect
                // later reads.
                var commands = new List<string>();
                commands.Add("echo");
                return commands;
            }
        }
        public string Chat(string Command, string UserID, string Input)
        {
            // Command and UserID are ignored, and a null Input comes back as null.
            return Input;
        }
    }
}
