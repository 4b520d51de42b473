/*
 * Runs Connection against a messenger server that the fixture loads from the MessengerServer
 * assembly and starts on a background thread in this process; its address is published in the
 * MESSENGER_SERVER environment variable. A contact signs in over a raw text socket through Peer,
 * adds the bot, and exchanges line commands (LOGIN, ADD, MSG, FILE) whose replies are picked out
 * by prefix. The reconnect tests briefly point that variable at DroppingServer and count the lines
 * a trace listener captures. Sign-in, replies and files arrive on other threads, so every check
 * polls through Wait.Until.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using MSNConnector;
using Xunit;

// The network stand-in, started in this process on a free loopback port.
public class MessengerServerFixture
{
    public readonly int Port;

    public MessengerServerFixture()
    {
        // Binding port 0 makes the OS choose a free loopback port; the listener is stopped again
        // so the server started next can bind that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        // Takes the assembly's entry point and invokes it with the port as its only argument; the
        // thread is a background one, so it does not keep the test process alive.
        var main = Assembly.Load("MessengerServer").EntryPoint;
        new Thread(() => main.Invoke(null, new object[] { new[] { Port.ToString() } })) { IsBackground = true }.Start();
        // Connection objects reach the server through this variable, which is why Against can
        // redirect them by swapping it.
        Environment.SetEnvironmentVariable("MESSENGER_SERVER", "127.0.0.1:" + Port);
        // The server starts asynchronously, so this polls until a TCP connect succeeds; a refused
        // connect throws SocketException and counts as not ready yet.
        Wait.Until(() => { try { new TcpClient("127.0.0.1", Port).Close(); return true; } catch (SocketException) { return false; } });
    }

    // A contact signed in by hand, as with nc.
    public class Peer
    {
        readonly StreamReader reader;
        readonly StreamWriter writer;

        public Peer(int port, string login)
        {
            // The 10 s receive timeout makes a ReadLine with no reply throw instead of hanging;
            // the reader and writer share one stream, and AutoFlush sends each line at once.
            var c = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 };
            reader = new StreamReader(c.GetStream());
            writer = new StreamWriter(c.GetStream()) { AutoFlush = true };
            Send("LOGIN " + login);
        }

        public void Send(string line) => writer.WriteLine(line);

        /// <summary>
        /// Discards every line that does not start with the prefix and returns the first one that
        /// does, or null once the server closes the stream; discarded lines cannot be read again
        /// later.
        /// </summary>
        public string ReadUntil(string prefix)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                if (line.StartsWith(prefix)) return line;
            return null;
        }
    }
}

public static class Wait
{
    /// <summary>
    /// Runs test every 50 ms until it returns true or ms milliseconds pass, so the default 10000
    /// allows about 200 tries; a timeout returns false, which callers must assert.
    /// </summary>
    public static bool Until(Func<bool> test, int ms = 10000)
    {
        for (var end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(50))
            if (test()) return true;
        return false;
    }
}

/// <summary>
/// Every class tagged "messenger" shares one fixture instance, so the server starts once, and xUnit
/// runs that collection's tests one after another, which matters because they change a process-wide
/// environment variable and the Trace listeners.
/// </summary>
[CollectionDefinition("messenger")]
public class MessengerCollection : ICollectionFixture<MessengerServerFixture> { }

[Collection("messenger")]
public class ConnectionTests
{
    const string Bot = "bot@example.com", Alice = "alice@example.com";
    readonly MessengerServerFixture server;

    public ConnectionTests(MessengerServerFixture server) { this.server = server; }

    /// <summary>
    /// The contact adds the bot and waits for the CONTACT reply first, so the bot's contact list
    /// already holds the contact when it signs in; OnLogin is hooked before StartMSN so the event
    /// cannot be missed.
    /// </summary>
    Connection SignIn(MessengerServerFixture.Peer alice)
    {
        alice.Send("ADD " + Bot);
        alice.ReadUntil("CONTACT " + Bot);
        var conn = new Connection { ConnectionRetryTimeout = 300 };
        var loggedIn = new ManualResetEvent(false);
        conn.OnLogin += (s, e) => loggedIn.Set();
        conn.StartMSN(Bot, "botpass");
        Assert.True(loggedIn.WaitOne(10000));
        return conn;
    }

    [Fact]
    public void SignsInGoesOnlineAddsContactsAndAnswersThroughPlugins()
    {
        var alice = new MessengerServerFixture.Peer(server.Port, Alice + " alicepass");
        var conn = SignIn(alice);
        // Status and screen name are set after login, so they are polled.
        Assert.True(Wait.Until(() => conn.GetStatus() == "Online" && conn.GetFullScreenName() == "Anika"));
        Assert.True(conn.IsAdded(Alice));

        // Clears this contact's plugin store, so bookmarks left from earlier runs do not add lines
        // to the two that bmklist is expected to return.
        string store = Path.Combine(Path.GetFullPath("c:\\MSNService\\"), Alice);
        if (Directory.Exists(store)) Directory.Delete(store, true);
        alice.Send("MSG " + Bot + " echo hello");
        Assert.Equal("MSG " + Bot + " hello", alice.ReadUntil("MSG"));
        alice.Send("MSG " + Bot + " bmk first");
        Assert.Equal("MSG " + Bot + " Go it.", alice.ReadUntil("MSG"));
        alice.Send("MSG " + Bot + " bmk second");
        alice.ReadUntil("MSG");
        alice.Send("MSG " + Bot + " bmklist");
        // bmklist answers one MSG per bookmark in no fixed order, so each text is checked to
        // appear exactly once.
        var lines = new[] { alice.ReadUntil("MSG"), alice.ReadUntil("MSG") };
        Assert.Single(lines, l => l.EndsWith(" - first"));
        Assert.Single(lines, l => l.EndsWith(" - second"));

        var now = DateTime.Now;
        // Month and day are not zero padded here, so month 3 gives "3" and not "03".
        string log = Path.GetFullPath(@"c:\MSNService\" + Bot + "\\Conversations\\" + Alice + "\\" + now.Year + "-" + now.Month + "-" + now.Day + ".log");
        Assert.Contains(Alice + ":echo hello", File.ReadAllText(log));
        string contacts = Path.GetFullPath(@"C:\MSNService\" + Bot + "\\ContactLists\\" + Bot + ".xml");
        // The contact list file is written asynchronously, so the test waits for it before reading
        // it.
        Assert.True(Wait.Until(() => File.Exists(contacts)));
        Assert.Contains("<Mail>" + Alice + "</Mail>", File.ReadAllText(contacts));

        conn.Chat(Alice, "hi from the bot");
        Assert.NotNull(alice.ReadUntil("MSG " + Bot + " hi from the bot"));

        // Sends four bytes as base64; waiting for a length of 4 keeps the test from reading a file
        // that is only partly written.
        alice.Send("FILE " + Bot + " note.txt " + Convert.ToBase64String(new byte[] { 1, 2, 3, 250 }));
        string saved = Path.Combine(Path.GetFullPath(@"c:\MSNService\" + Bot + "\\DownloadedFiles\\" + Alice + "\\"), "note.txt");
        Assert.True(Wait.Until(() => File.Exists(saved) && new FileInfo(saved).Length == 4));
        Assert.Equal(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(saved));

        string picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
        // A 400×200 picture is expected back as a PNG of 100×50, both sides divided by 4, so the
        // aspect ratio is kept; a second call with the same picture must return the same path.
        using (var bmp = new Bitmap(400, 200)) bmp.Save(picture, ImageFormat.Jpeg);
        string png = conn.SetDisplayPicture(picture);
        Assert.EndsWith(".png", png);
        using (var img = new Bitmap(png)) Assert.Equal(new Size(100, 50), img.Size);
        Assert.Equal(png, conn.SetDisplayPicture(picture));
    }

    [Fact]
    public void SignsInWithNoLoginHandler()
    {
        // Captures Trace output to check that signing in with no OnLogin subscriber writes no
        // "Nameserver exception" line.
        var trace = new Lines();
        Trace.Listeners.Add(trace);
        var alice = new MessengerServerFixture.Peer(server.Port, Alice + " alicepass");
        alice.Send("ADD " + Bot);
        alice.ReadUntil("CONTACT " + Bot);
        var conn = new Connection();
        conn.StartMSN(Bot, "botpass");
        // Online is answered after the contact list, whose end calls OnLogin.
        Assert.True(Wait.Until(() => conn.GetStatus() == "Online"));
        Trace.Listeners.Remove(trace);
        Assert.True(conn.IsAdded(Alice));
        Assert.DoesNotContain(trace.All, l => l.StartsWith("Nameserver exception"));
    }

    // A server that signs in any account and drops its first links, then stops listening.
    class DroppingServer
    {
        /// <summary>
        /// Counts accepted links; the accept thread writes it while tests poll it.
        /// </summary>
        public int Links;
        public readonly int Port;
        /// <summary>
        /// Keeps the links past the first drops referenced, so they stay open.
        /// </summary>
        readonly List<TcpClient> held = new List<TcpClient>();

        /// <summary>
        /// For each link it reads one line, answers with an OK line and END whatever the
        /// credentials, then closes the first drops links and holds the rest; after links accepts
        /// it stops listening, so later connects are refused.
        /// </summary>
        public DroppingServer(int drops, int links)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (Links < links)
                {
                    var c = l.AcceptTcpClient();
                    new StreamReader(c.GetStream()).ReadLine();
                    new StreamWriter(c.GetStream()) { AutoFlush = true }.Write("OK bob@example.com Bob\r\nEND\r\n");
                    // With drops 2 and links 3: links 1 and 2 are closed, link 3 is held, the loop
                    // ends and the listener stops.
                    if (++Links <= drops) c.Close(); else held.Add(c);
                }
                l.Stop();
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>
    /// Redirects sign-in to the fake server, waits until settled holds, then sleeps 400 ms so that
    /// any extra reconnects would show up in the trace; the finally block restores the address and
    /// removes the listener even when an assertion fails.
    /// </summary>
    static Lines Against(DroppingServer fake, Connection conn, Func<bool> settled)
    {
        var trace = new Lines();
        Trace.Listeners.Add(trace);
        string address = Environment.GetEnvironmentVariable("MESSENGER_SERVER");
        Environment.SetEnvironmentVariable("MESSENGER_SERVER", "127.0.0.1:" + fake.Port);
        try
        {
            conn.StartMSN("bob@example.com", "bobpass");
            Assert.True(Wait.Until(settled));
            Thread.Sleep(400);
        }
        finally
        {
            Environment.SetEnvironmentVariable("MESSENGER_SERVER", address);
            Trace.Listeners.Remove(trace);
        }
        return trace;
    }

    [Fact]
    public void EachDroppedLinkIsRestartedOnce()
    {
        // Two dropped links and one held link: one restart per drop gives exactly three "Login"
        // lines.
        var fake = new DroppingServer(2, 3);
        // The sign-off's own reconnect waits past the test.
        var conn = new Connection { ConnectionRetryTimeout = 200, ConnectionRetrySleep = 600000 };
        var trace = Against(fake, conn, () => fake.Links == 3);
        Assert.Equal(3, trace.All.Count(l => l == "Login"));
    }

    [Fact]
    public void AbandonedRetriesStayAbandoned()
    {
        // One link is accepted and dropped, then the server stops listening, so every reconnect
        // fails.
        var fake = new DroppingServer(1, 1);
        // The timer's reconnect abandons the retries while the sign-off still waits to reconnect.
        var conn = new Connection { ConnectionRetryTimeout = 20, ConnectionRetrySleep = 200 };
        var trace = Against(fake, conn, () => conn.ConnectionRetrySleep == 0);
        // Four failures abandon the retries (one more where two ticks overlap), and the sign-off's adds one.
        Assert.InRange(trace.All.Count(l => l.StartsWith("Connecting failed")), 4, 9);
    }

    [Fact]
    public void AWrongPasswordEndsWithNoReconnect()
    {
        var attempts = new Lines();
        Trace.Listeners.Add(attempts);
        // A wrong password against the real server must give one sign-in attempt and no reconnect;
        // the extra 500 ms lets any stray reconnect show before the count.
        var conn = new Connection { ConnectionRetryTimeout = 100 };
        conn.StartMSN(Bot, "wrong");
        Assert.True(Wait.Until(() => conn.ConnectionRetrySleep == 0));
        Thread.Sleep(500);
        Trace.Listeners.Remove(attempts);
        Assert.Equal(1, attempts.All.Count(l => l == "Login"));
        Assert.Equal("Offline", conn.GetStatus());
    }

    /// <summary>
    /// Collects each WriteLine message; Write is ignored. The lock is needed because Connection
    /// threads trace while tests read, and All returns a copy that can be enumerated safely.
    /// </summary>
    class Lines : TraceListener
    {
        readonly List<string> lines = new List<string>();
        public List<string> All { get { lock (lines) return new List<string>(lines); } }
        public override void Write(string message) { }
        public override void WriteLine(string message) { lock (lines) lines.Add(message); }
    }
}

[Collection("messenger")]
public class ServiceTests
{
    readonly MessengerServerFixture server;

    public ServiceTests(MessengerServerFixture server) { this.server = server; }

    [Fact]
    public void TheServiceAnswersAContactsEcho()
    {
        var alice = new MessengerServerFixture.Peer(server.Port, "alice@example.com alicepass");
        alice.Send("ADD bot@example.com");
        // Starts the service executable from the test output directory while the contact waits for
        // it to appear as an Online contact; finally stops it even when the echo check fails.
        var service = ServiceHost.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MSNServerService.exe"));
        try
        {
            Assert.NotNull(alice.ReadUntil("CONTACT bot@example.com forward,allow,reverse Online"));
            alice.Send("MSG bot@example.com echo from the service");
            Assert.Equal("MSG bot@example.com from the service", alice.ReadUntil("MSG"));
        }
        finally
        {
            service.Stop();
        }
    }
}
