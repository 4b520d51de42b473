/*
 * Saves and lists per-user bookmarks for a chat command plugin. "bmklist" returns the caller's
 * saved bookmarks, one per line; any other command stores Input as a new bookmark stamped with the
 * local time. Each bookmark is an XML file in a per-user BookmarkService folder under a fixed base
 * path, and the folders are created on first use. Listing reads back every .bmk file from that
 * same folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Plugins;

namespace Bookmark
{
    public class Plugin : IPlugin
    {
        public List<string> Command
        {
            get { List<string> commands = new List<string>(); commands.Add("bmk"); commands.Add("bmklist"); return commands; }
        }
        /// <summary>
        /// Only "bmklist" is matched exactly; any other command, including "bmk", falls through to
        /// saving Input.
        /// </summary>
        public string Chat(string Command, string UserID, string Input)
        {
            if (Command == "bmklist")
            {
                StringBuilder text = new StringBuilder();
                List<BookmarkItem> bookmarks = RetreiveList(UserID);

                foreach (BookmarkItem bookmark in bookmarks)
                {
                    text.Append(bookmark.ToString());
                    text.Append("\n");
                }

                return text.ToString();
            }
            else
            {
                RememberData(UserID, Input);
                return "Go it.";
            }
        }

        /// <summary>
        /// Resolves the user's folder to a full path and throws ArgumentException if it lands
        /// outside the base folder, as a UserID like "..\\x" would.
        /// </summary>
        private string UserStore(string UserID)
        {
            string baseFolder = Path.GetFullPath("c:\\MSNService\\");
            string folder = Path.GetFullPath(Path.Combine(baseFolder, UserID));
            if (!folder.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid user id.", "UserID");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            folder = Path.Combine(folder, "BookmarkService");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return folder;
        }
        private void RememberData(string UserID, string Input)
        {
            BookmarkItem bookmark = new BookmarkItem();
            bookmark.Date = DateTime.Now;
            bookmark.Data = Input;

            string folder = UserStore(UserID);

            // A fresh GUID names each file, so every save adds a new file and repeated identical
            // input is kept as separate bookmarks.
            string file = Path.Combine(folder, (Guid.NewGuid() + ".bmk"));

            Serialize.SerializeXMLToDisk(bookmark, file);
        }
        private List<BookmarkItem> RetreiveList(string UserID)
        {
            List<BookmarkItem> bookmarks = new List<BookmarkItem>();

            string folder = UserStore(UserID);

            // Bookmarks come back in the order GetFiles returns the files, not sorted by Date.
            string[] files = Directory.GetFiles(folder, "*.bmk");

            for(int i = 0; i < files.Length; i++)
            {
                BookmarkItem bookmark = Serialize.DeserializeXMLFromDisk(files[i], typeof(BookmarkItem)) as BookmarkItem;
                // Results that are not a BookmarkItem are dropped rather than failing the whole
                // list.
                if (bookmark != null)
                {
                    bookmarks.Add(bookmark);
                }
            }

            return bookmarks;
        }
    }

    public class BookmarkItem
    {
        private DateTime _Date;

        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        private string _Data;

        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        public override string ToString()
        {
            // Date is formatted with the current culture's default format.
            return string.Format("{0} - {1}", this.Date.ToString(), this.Data);
        }
    }
}
