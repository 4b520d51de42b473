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
            // A new list is built on every read.
            get { List<string> c = new List<string>(); c.Add("bmk"); c.Add("bmklist"); return c; }
        }
        public string Chat(string Command, string UserID, string Input)
        {
            // Any command other than "bmklist" is treated as a save.
            if (Command == "bmklist")
            {
                StringBuilder b = new StringBuilder();
                List<BookmarkItem> l = RetreiveList(UserID);

                foreach (BookmarkItem i in l)
                {
                    b.Append(i.ToString());
                    b.Append("\n");
                }

                return b.ToString();
            }
            else
            {
                RememberData(UserID, Input);
                return "Go it.";
            }
        }

        private string UserStore(string UserID)
        {
            string b = Path.GetFullPath("c:\\MSNService\\");
            string c = Path.GetFullPath(Path.Combine(b, UserID));
            // GetFullPath resolves any ".." in the user id, so this prefix test keeps every store
            // inside the base folder. The trailing separator on the base means a sibling folder
            // sharing its name as a prefix does not match.
            if (!c.StartsWith(b, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid user id.", "UserID");
            if (!Directory.Exists(c))
                Directory.CreateDirectory(c);

            c = Path.Combine(c, "BookmarkService");
            if (!Directory.Exists(c))
                Directory.CreateDirectory(c);

            return c;
        }
        private void RememberData(string UserID, string Input)
        {
            BookmarkItem b = new BookmarkItem();
            b.Date = DateTime.Now;
            b.Data = Input;

            string c = UserStore(UserID);

            // A fresh GUID per file means two saves never overwrite each other.
            string l = Path.Combine(c, (Guid.NewGuid() + ".bmk"));

            Serialize.SerializeXMLToDisk(b, l);
        }
        private List<BookmarkItem> RetreiveList(string UserID)
        {
            List<BookmarkItem> l = new List<BookmarkItem>();

            string c = UserStore(UserID);

            // GetFiles gives no guaranteed order, so the list is not sorted by date.
            string[] s = Directory.GetFiles(c, "*.bmk");

            for(int i = 0; i < s.Length; i++)
            {
                string v = s[i];
                BookmarkItem x = Serialize.DeserializeXMLFromDisk(v, typeof(BookmarkItem)) as BookmarkItem;
                // Files that come back as null or as another type are skipped rather than failing
                // the whole list.
                if (x != null)
                {
                    l.Add(x);
                }
            }

            return l;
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
            // The date is formatted with the current culture.
            return string.Format("{0} - {1}", this.Date.ToString(), this.Data);
        }
    }
}
