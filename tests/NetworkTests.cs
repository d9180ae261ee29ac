/*
 * Drives the example game end to end against a logic server that runs in this process on a free
 * loopback port. The tests check sign-in, creation of the network player, new, save and load
 * flows, how bad or refused replies are handled, and the standalone start. Each test signs in
 * through Login: it sets FB_USER for the sign-in to read, builds the example, points
 * Utils.GameLogicServer at a server and clicks the login button. The test then reads the spawned
 * Player through NetworkClient.connection. Every test shares the one static server, so each one
 * takes fresh user ids from NewId to keep its saved data apart from the others.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using CommonUtils;
using gameProtobuf;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// Sign-in, the network player and saved games, through the start's own scenes and the stand-in
/// logic server on a loopback port.
/// </summary>
public class NetworkTests : EngineTest
{
    /// <summary>
    /// Set once by the static initializer, so all tests in the class talk to the same server. The
    /// URL has no trailing slash, and paths such as "/new-player" are appended to it.
    /// </summary>
    static readonly string Server = StartServer();
    static int nextId;

    /// <summary>
    /// Binding to port 0 makes the OS pick an unused port. The port number is read and then
    /// released for the caller to bind.
    /// </summary>
    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static string StartServer()
    {
        string url = "http://127.0.0.1:" + FreePort() + "/";
        GameLogicServer.Program.Start(url);
        return url.TrimEnd('/');
    }

    static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>
    /// Valid only after login has spawned the local player. Before that, or after a cancelled
    /// login, connection is null and reading this throws.
    /// </summary>
    static Player NetworkPlayer { get { return NetworkClient.connection.identity.GetComponent<Player>(); } }

    /// <summary>
    /// Starts the example's first scene as user id, logs in and lets the menu ask once.
    /// </summary>
    static void Login(string id, string server = null)
    {
        // The value is the id followed by comma-separated profile fields. A null id clears the
        // variable, which the cancelled-login test uses to make the sign-in report cancellation.
        Environment.SetEnvironmentVariable("FB_USER", id == null ? null : id + ",Ada,Lovelace,ada@example.org");
        Example.Build();
        // Callers pass their own server to point the client at a garbage or TLS endpoint instead
        // of the shared one.
        Utils.GameLogicServer = server ?? Server;
        Host.Frames(240);
        Host.Click(Find("LoginBtn"));
        Host.Frames(2);
    }

    /// <summary>
    /// Combines the process id with a counter that is incremented before use, e.g. "user-4321-1"
    /// and then "user-4321-2", so no two logins in a run reuse an id.
    /// </summary>
    static string NewId() { return "user-" + Environment.ProcessId + "-" + ++nextId; }

    [Fact]
    public void LoginReadsTheUserAndTheServerCreatesTheirPlayer()
    {
        string id = NewId();
        Login(id);
        var logon = Find("NetworkManager").GetComponent<LogonNetworkManager>();
        // The logo's alpha is 1 after a successful login and 0.4 after a cancelled one (checked in
        // the next test).
        Assert.Equal(1f, Find("FbLogo").GetComponent<Image>().color.a);
        Assert.Equal(id, logon.PlayerId);
        Assert.Equal("Ada", NetworkPlayer.playerName);
        Assert.Equal(id, NetworkPlayer.playerId);
        Assert.True(NetworkPlayer.CompareTag("NetworkPlayer"));
        logon.SetHostname("campus.example");
        Assert.Equal("campus.example", logon.networkAddress);
    }

    [Fact]
    public void CancelledLoginStartsNoClient()
    {
        string log = Capture(() => Login(null));
        Assert.Contains("User cancelled login", log);
        Assert.Equal(0.4f, Find("FbLogo").GetComponent<Image>().color.a);
        Assert.Null(NetworkClient.connection);
    }

    [Fact]
    public void FBLoginButtonTurnsItsLogoOpaque()
    {
        FBLoginButton button = null;
        Scene("Intro", () =>
        {
            button = Make<FBLoginButton>("FBLogin");
            button.FbLogo = Make<Image>("Logo").gameObject;
            button.FbLogo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        });
        button.CallFBLogin();
        Assert.Equal(1f, button.FbLogo.GetComponent<Image>().color.a);
    }

    [Fact]
    public void NewUserCheckedOnceThenNewGameOpensGameMainAtTheSpawn()
    {
        int checks = 0;
        // Counts every existence check the player raises. Five more frames with still one check
        // shows the menu asks only once.
        Player.OnCheck += (p, exists) => checks++;
        Login(NewId());
        Host.Frames(5);
        Assert.Equal(1, checks);
        // A brand-new id has no save on the server, so loading stays disabled.
        Assert.False(Find("LoadGameBtn").GetComponent<Button>().interactable);

        // The request runs beside the frames: the click returns before the reply.
        Host.Click(Find("NewGameBtn"));
        Assert.Null(NetworkPlayer.playerPkg);
        // Four frames give the reply time to arrive and GameMain to load.
        Host.Frames(4);
        Assert.Equal("Ada", NetworkPlayer.playerPkg.PlayerData.Name);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
        var spawn = Find("NewGame").transform.Find("SpawnEnter").position;
        var player = GameObject.FindWithTag("Player").transform.position;
        Assert.Equal(spawn.x, player.x);
        Assert.Equal(spawn.z, player.z);
        // x and z must match the spawn point exactly. Height may be up to one unit below it, so y
        // is checked by range.
        Assert.InRange(player.y, spawn.y - 1f, spawn.y);
    }

    [Fact]
    public void SaveReplacesThePackageWithTheServersAndLoadOpensIt()
    {
        string id = NewId();
        Login(id);
        Host.Click(Find("NewGameBtn"));
        Host.Frames(3);
        var created = NetworkPlayer.playerPkg;
        // Editing the local package before saving lets the later load prove that the value went
        // through the server.
        created.PlayerData.PasswordManager.Add("hunter2");
        Host.Click(Find("HelpBtn"));
        string log = Capture(() => { Host.Click(Find("SaveGameBtn")); Host.Frames(2); });
        Assert.Contains("Gamesave Success!", log);
        // After saving, the player holds the package from the server's reply, not the object
        // edited locally.
        Assert.NotSame(created, NetworkPlayer.playerPkg);

        // Tears down this session so the second Login starts fresh with the same id. Loading is
        // now enabled because the server holds a save.
        Dispose();
        Login(id);
        Assert.True(Find("LoadGameBtn").GetComponent<Button>().interactable);
        Assert.True(NetworkPlayer.playerExists);
        Host.Click(Find("LoadGameBtn"));
        Host.Frames(3);
        Assert.Equal("hunter2", NetworkPlayer.playerPkg.PlayerData.PasswordManager[0]);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RefusalsAndMissingPackagesChangeNothing()
    {
        int saves = 0;
        Player.OnSaveGame += (p, saved) => saves++;
        Login(NewId());
        // Loading with no save leaves the package empty and the menu scene active.
        NetworkPlayer.LoadGame();
        Host.Frames(3);
        Assert.Null(NetworkPlayer.playerPkg);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // Saving with no package at all raises no OnSaveGame event.
        Host.Click(Find("SaveGameBtn"));
        Assert.Equal(0, saves);

        // An empty package is sent, refused and logged as a failure, and the event is raised
        // exactly once.
        NetworkPlayer.playerPkg = new PlayerPackage();
        string log = Capture(() => { Host.Click(Find("SaveGameBtn")); Host.Frames(2); });
        Assert.Contains("Gamesave Fail!", log);
        Assert.Equal(1, saves);
    }

    [Fact]
    public void AnUndecodableReplyReachesTheCallbacksAsNothing()
    {
        // Answers every request with whatever reply holds at that moment. The lambda captures the
        // variable, so the reassignment below changes all later answers.
        var garbage = new HttpListener();
        string url = "http://127.0.0.1:" + FreePort() + "/";
        garbage.Prefixes.Add(url);
        garbage.Start();
        byte[] reply = { 0x0A, 0xFF, 0xFF };
        Task.Run(() =>
        {
            while (garbage.IsListening)
            {
                var context = garbage.GetContext();
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        });
        bool? exists = null;
        Player.OnCheck += (p, e) => exists = e;
        Login(NewId(), url.TrimEnd('/'));
        Host.Click(Find("NewGameBtn"));
        Host.Frames(3);
        // An undecodable reply is reported to OnCheck as the player not existing.
        Assert.False(exists);
        Assert.Null(NetworkPlayer.playerPkg);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // A SUCCESS whose package can't be decoded still reaches the player, with no package.
        reply = Utils.ProtoSerialize(new GameMsg { Status = GameStatus.SUCCESS, Data = reply });
        Host.Click(Find("NewGameBtn"));
        Host.Frames(3);
        garbage.Stop();
        Assert.Null(NetworkPlayer.playerPkg);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnHttpsServerWithAnotherCertificateIsRefused()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        var tls = new TcpListener(IPAddress.Loopback, 0);
        tls.Start();
        int handshakes = 0;
        // Accepts every connection and attempts a TLS handshake, swallowing failures so the loop
        // keeps accepting. handshakes counts attempts, which proves the client did reach the
        // server.
        Task.Run(async () =>
        {
            while (true)
            {
                using var client = await tls.AcceptTcpClientAsync();
                handshakes++;
                try
                {
                    using var ssl = new SslStream(client.GetStream());
                    await ssl.AuthenticateAsServerAsync(certificate);
                }
                catch (Exception)
                {
                }
            }
        });
        int checks = 0;
        Player.OnCheck += (p, e) => checks++;
        string log = Capture(() => Login(NewId(), "https://127.0.0.1:" + ((IPEndPoint)tls.LocalEndpoint).Port));
        tls.Stop();
        Assert.True(handshakes > 0);
        // The client logs its send failure, and OnCheck is never raised.
        Assert.Contains("SENT FAIL", log);
        Assert.Equal(0, checks);
    }

    [Fact]
    public void ChatLinesAreTrimmedAndBlankOnesDropped()
    {
        Player player = null;
        // The Player is built offline in a plain scene, so CmdSend is called directly rather than
        // over the network.
        Scene("Chat", () => player = Make<Player>("NetworkPlayer"));
        var heard = new System.Collections.Generic.List<string>();
        Player.OnMessage += (p, message) => heard.Add(message);
        player.CmdSend(" hi ");
        player.CmdSend("   ");
        Assert.Equal(new[] { "hi" }, heard);
    }

    [Fact]
    public void TheStartTakesTheLogicServerFromItsArguments()
    {
        var dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
        // Runs the built example in a separate dotnet process with "LOGICSERVER <url>" as its
        // arguments. Its input is a script of clicks and frames ending in quit.
        var start = new ProcessStartInfo("dotnet", "\"" + dll + "\" LOGICSERVER " + Server)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // Here FB_USER holds only the id and a first name.
        start.Environment["FB_USER"] = NewId() + ",Ada";
        using var run = Process.Start(start);
        run.StandardInput.Write("click LoginBtn\nclick NewGameBtn\nframes 2\nquit\n");
        run.StandardInput.Close();
        string output = run.StandardOutput.ReadToEnd();
        // Waits at most 60000 ms, one minute, for the script to finish.
        Assert.True(run.WaitForExit(60000));
        // The new-player URL appearing in the output shows that the server address came from the
        // arguments.
        Assert.Contains(Server + "/new-player", output);
        Assert.Contains("LoadLevel Finished", output);
    }
}
