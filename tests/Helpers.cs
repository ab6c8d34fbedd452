/*
 * Shared setup for the tests. It starts a local account server on a free port and publishes its
 * address in the SX_SERVER_URL environment variable. Fresh resets the engine so each test gets its
 * own save folder. The other helpers load the home scene, find components by object name, run
 * frames until a condition holds and capture console output.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

static class Engine
{
    // The account server stand-in on a free port, which SXNetCtr is pointed at.
    public static readonly int serverPort = FreePort();
    /// <summary>
    /// Field initializers run in text order, so serverPort is chosen before the server starts on
    /// it, and both run before the static constructor sets the variable. The explicit constructor
    /// makes all of this happen on the first use of any Engine member.
    /// </summary>
    public static HttpListener server = GameServer.Start(serverPort);

    static Engine() { Environment.SetEnvironmentVariable("SX_SERVER_URL", "http://127.0.0.1:" + serverPort); }

    // A fresh engine and save folder, with the default account (a minor) and no cached save.
    public static void Fresh()
    {
        Player.Clear();
        // A new GUID folder for each call keeps one test's saves out of the next test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        PELROBEXUserInfoModel.Exied();
        PELROBEXUserInfoModel.adult = null;
        PELROBEXUserInfo.Exiet();
        PELROBEXShiMingTool.startGameTime = default(DateTime);
        PELROBEXDingShi.faDong = true;
        PELROBEXDingShi.oneSecondPassAct = null;
        Scenes.Register();
    }

    public static void Home(string userName = null)
    {
        Fresh();
        PELROBEXUserInfoModel.userName = userName;
        Player.Load("HomeScene");
        Player.Frame();
    }

    /// <summary>
    /// Find gives null when no active object has that name, so this then throws a
    /// NullReferenceException.
    /// </summary>
    public static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }

    public static string Today { get { return DateTime.Now.ToShortDateString(); } }

    public static bool Night { get { return DateTime.Now.Hour >= 22 || DateTime.Now.Hour < 8; } }

    public static void Until(Func<bool> done, double seconds = 5)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        // On timeout this returns without failing, so the caller's assert is what reports the
        // failure.
        while (!done() && DateTime.Now < end) { Player.Frame(); Thread.Sleep(20); }
    }

    public static string Capture(Action act, bool output = false)
    {
        StringWriter w = new StringWriter();
        TextWriter old = output ? Console.Out : Console.Error;
        if (output) Console.SetOut(w); else Console.SetError(w);
        try { act(); }
        finally { if (output) Console.SetOut(old); else Console.SetError(old); }
        return w.ToString();
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port, which is read back and released for
        // the server to take.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
