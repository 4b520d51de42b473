// Stand-in of the messenger network, which no longer exists: a plain line server on 127.0.0.1
// that the MSNPSharp replacement (stubs/MSNPSharp) signs into and that a person can speak with nc.
//
//   LOGIN <mail> <password>    -> OK <mail> <name>, a CONTACT line for each contact, END
//                                 (a wrong password: ERR auth, and the connection is closed)
//   ADD <mail>                 -> CONTACT line of the added contact (the other gets one of the adder)
//   NAME <screen name>         -> NAME <screen name>
//   STATUS <status>            -> STATUS <status>
//   MSG <mail> <text>          -> relayed as MSG <from> <text>
//   FILE <mail> <name> <base64> -> relayed as FILE <from> <name> <base64>
//   a text or file for an account that is not online -> ERR offline <mail>
//
// A CONTACT line is: CONTACT <mail> <lists> <status> <name>, lists a comma list of
// forward, allow, reverse (or -). Lists live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class Account
{
    public string Mail, Password, Name, Status = "Offline";
    public HashSet<string> Forward = new HashSet<string>(), Allow = new HashSet<string>(), Reverse = new HashSet<string>();
    public StreamWriter Writer;
}

static class Program
{
    static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
    static readonly object sync = new object();

    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: MessengerServer.exe <port> [accounts file]");
            return 2;
        }
        string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
        foreach (var line in File.ReadAllLines(file).Where(l => l.Trim() != "" && !l.StartsWith("#")))
        {
            var p = line.Trim().Split(new[] { ' ' }, 3);
            accounts[p[0]] = new Account { Mail = p[0], Password = p[1], Name = p.Length > 2 ? p[2] : p[0] };
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("Messenger stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Send(Account to, string line)
    {
        try { to.Writer?.WriteLine(line); } catch (IOException) { }
    }

    static string ContactLine(Account of, Account c)
    {
        var lists = new List<string>();
        if (of.Forward.Contains(c.Mail)) lists.Add("forward");
        if (of.Allow.Contains(c.Mail)) lists.Add("allow");
        if (of.Reverse.Contains(c.Mail)) lists.Add("reverse");
        return "CONTACT " + c.Mail + " " + (lists.Count == 0 ? "-" : string.Join(",", lists)) + " " + c.Status + " " + c.Name;
    }

    // Tells every online account that lists this one of its new state.
    static void Notify(Account me)
    {
        foreach (var other in accounts.Values.Where(a => a.Writer != null && a != me && (a.Forward.Contains(me.Mail) || a.Reverse.Contains(me.Mail))))
            Send(other, ContactLine(other, me));
    }

    static void Serve(TcpClient client)
    {
        Account me = null;
        var stream = client.GetStream();
        var reader = new StreamReader(stream, new UTF8Encoding(false));
        var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var p = line.Trim().Split(new[] { ' ' }, 2);
                string verb = p[0].ToUpperInvariant(), rest = p.Length > 1 ? p[1] : "";
                lock (sync)
                {
                    if (me == null)
                    {
                        var a = rest.Split(' ');
                        if (verb != "LOGIN" || a.Length < 2 || !accounts.TryGetValue(a[0], out me) || me.Password != a[1])
                        {
                            writer.WriteLine("ERR auth");
                            return;
                        }
                        if (me.Writer != null) Send(me, "ERR signed in elsewhere");
                        me.Writer = writer;
                        writer.WriteLine("OK " + me.Mail + " " + me.Name);
                        foreach (var mail in me.Forward.Union(me.Allow).Union(me.Reverse))
                            writer.WriteLine(ContactLine(me, accounts[mail]));
                        writer.WriteLine("END");
                        continue;
                    }
                    Handle(me, writer, verb, rest);
                }
            }
        }
        catch (IOException) { }
        finally
        {
            lock (sync)
            {
                if (me != null && me.Writer == writer)
                {
                    me.Writer = null;
                    me.Status = "Offline";
                    Notify(me);
                }
            }
            client.Close();
        }
    }

    static void Handle(Account me, StreamWriter writer, string verb, string rest)
    {
        switch (verb)
        {
            case "ADD":
                if (!accounts.TryGetValue(rest.Trim(), out var other))
                {
                    writer.WriteLine("ERR unknown " + rest.Trim());
                    return;
                }
                me.Forward.Add(other.Mail);
                me.Allow.Add(other.Mail);
                other.Reverse.Add(me.Mail);
                writer.WriteLine(ContactLine(me, other));
                if (other.Writer != null) Send(other, ContactLine(other, me));
                break;
            case "NAME":
                me.Name = rest;
                writer.WriteLine("NAME " + rest);
                Notify(me);
                break;
            case "STATUS":
                me.Status = rest.Trim();
                writer.WriteLine("STATUS " + me.Status);
                Notify(me);
                break;
            case "MSG":
            case "FILE":
                var q = rest.Split(new[] { ' ' }, 2);
                if (!accounts.TryGetValue(q[0], out var to) || to.Writer == null)
                    writer.WriteLine("ERR offline " + q[0]);
                else
                    Send(to, verb + " " + me.Mail + " " + (q.Length > 1 ? q[1] : ""));
                break;
            default:
                writer.WriteLine("ERR unknown command " + verb);
                break;
        }
    }
}
