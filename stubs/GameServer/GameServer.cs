// Stand-in for the game's account server: POST forms to /api/user/get, /api/user/addCoins and
// /api/user/addProps keep coins and props per uname in memory, from 0, and answer
// {"status":0,"content":{"coins":C,"props":P}}, or status 1 without uname.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class GameServer
{
    static readonly Dictionary<string, int[]> users = new Dictionary<string, int[]>();

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 8101);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.Error.WriteLine("GameServer listening on 127.0.0.1:" + port);
        new Thread(() =>
        {
            try { while (true) Answer(listener.GetContext()); }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        string uname = form["uname"], answer = "{\"status\":1}";
        if (!string.IsNullOrEmpty(uname))
        {
            lock (users)
            {
                if (!users.TryGetValue(uname, out int[] account)) users[uname] = account = new int[2];
                string path = context.Request.Url.AbsolutePath;
                if (path == "/api/user/addCoins") account[0] += int.Parse(form["num"]);
                if (path == "/api/user/addProps") account[1] += int.Parse(form["num"]);
                answer = "{\"status\":0,\"content\":{\"coins\":" + account[0] + ",\"props\":" + account[1] + "}}";
            }
        }
        byte[] body = Encoding.UTF8.GetBytes(answer);
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
