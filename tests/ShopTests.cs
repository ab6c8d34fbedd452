/*
 * Drives the shop, the user-info fetch and the HTTP helpers against a local GameServer on
 * Engine.serverPort. Purchases go through the UI and are checked by the balance texts. The paid
 * item succeeds only while AndroidJavaObject.answerPaidForTest is set. Network failures come from
 * stopping the server, which is then restarted on the same port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Appended to user names below, giving each server port its own account names.
    /// </summary>
    static readonly int port = Engine.serverPort;

    static string Text(string name) { return Engine.Get<Text>(name).text; }

    /// <summary>
    /// Selects a cell, confirms, then waits on done because the purchase result arrives
    /// asynchronously.
    /// </summary>
    static void Buy(int cell, Func<bool> done)
    {
        Player.Command("click Cell" + cell);
        Player.Command("click ConfirmBuyBtn");
        Engine.Until(done);
    }

    [Fact]
    public void ShopListsBalancesAndBuysGemsHeartsAndMoney()
    {
        Engine.Home("shopper" + port);
        Player.Command("click OpenShopBtn");
        Engine.Until(() => Text("GemCountText") != "");
        Assert.Equal("X0", Text("GemCountText"));
        Assert.Equal("X0", Text("XinXinCountText"));
        Assert.Equal("6", Text("Cell0Price"));
        Assert.Equal("600", Text("Cell0Amount"));

        // With 0 gems cell 1 fails; after cell 2 adds 100 gems, cell 1 turns 100 gems into 5
        // hearts, leaving X0.
        Buy(1, () => Text("XUIMidMsgText") != "");
        Assert.Equal("钻石不足", Text("XUIMidMsgText"));
        Buy(2, () => Text("GemCountText") == "X100");
        Assert.NotNull(Player.Find("BuyResultView"));
        Player.Command("click BuyResultConfirmBtn");
        Assert.Null(Player.Find("BuyResultView"));
        Buy(1, () => Text("XinXinCountText") == "X5");
        Assert.Equal("X0", Text("GemCountText"));

        // Cell 0, price 6 for 600 gems, adds no gems until the paid flag is set; finally clears
        // the flag for later tests.
        Buy(0, () => Text("XUIMidMsgText") == "购买失败");
        Assert.Equal("购买失败", Text("XUIMidMsgText"));
        Assert.Equal("X0", Text("GemCountText"));
        AndroidJavaObject.answerPaidForTest = true;
        try { Buy(0, () => Text("GemCountText") == "X600"); }
        finally { AndroidJavaObject.answerPaidForTest = false; }
        Assert.Equal("X600", Text("GemCountText"));

        Player.Command("click CancelBuyBtn");
        Assert.Null(Player.Find("Prompt"));
        Player.Command("click ShopBackBtn");
        Assert.Null(Player.Find("Shop"));
    }

    [Fact]
    public void UserInfoFetchShowsItsMessageAndNetworkErrors()
    {
        Engine.Home("fetcher" + port);
        SXMainCanvasCtr.GetUserInfo();
        Engine.Until(() => Text("XUIMidMsgText") != "");
        Assert.Equal("获取信息成功", Text("XUIMidMsgText"));
        Engine.Get<Text>("XUIMidMsgText").text = "";
        SXNetCtr.GetUserInfo(SXNetCtr.WebReqCallBack_GetUserInfo);
        Engine.Until(() => Text("XUIMidMsgText") != "");
        Assert.Equal("获取信息成功", Text("XUIMidMsgText"));

        // With the server stopped the fetch shows another message and the shop's gem text stays
        // empty after a two-second wait; finally restarts the server for later tests.
        Engine.server.Stop();
        try
        {
            SXMainCanvasCtr.GetUserInfo();
            Engine.Until(() => Text("XUIMidMsgText") != "获取信息成功");
            Assert.Equal("网络错误", Text("XUIMidMsgText"));
            Player.Command("click OpenShopBtn");
            Engine.Until(() => Text("GemCountText") != "", 2);
            Assert.Equal("", Text("GemCountText"));
        }
        finally { Engine.server = GameServer.Start(port); }
    }

    [Fact]
    public void SignedPostAndAppcodeGetReachTheServer()
    {
        Engine.Home();
        int capturePort = Engine.FreePort();
        HttpListener capture = new HttpListener();
        capture.Prefixes.Add("http://127.0.0.1:" + capturePort + "/");
        capture.Start();
        List<HttpListenerRequest> seen = new List<HttpListenerRequest>();
        List<string> bodies = new List<string>();
        // Accepts exactly two requests and stores each body before closing the response, so the
        // lists are filled before the matching callback raises answered.
        Task.Run(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                HttpListenerContext c = capture.GetContext();
                bodies.Add(new StreamReader(c.Request.InputStream).ReadToEnd());
                seen.Add(c.Request);
                c.Response.Close();
            }
        });
        string url = "http://127.0.0.1:" + capturePort + "/";
        int answered = 0;
        LJFWL.Instance.LinPost(url, (req) => answered++, new Dictionary<string, string> { { "b", "2" }, { "a", "1" } });
        Engine.Until(() => answered == 1);
        LJFWL.Instance.LinGet(url, (req) => answered++, "code123");
        Engine.Until(() => answered == 2);
        capture.Stop();

        // Parameters given as b, a are sent sorted by key; the sign is the lowercase hex MD5 of
        // the values in that order joined by &, with the signing key appended, here "1&2" plus the
        // key.
        string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("1&2YOUR_SIGN_KEY"))).ToLowerInvariant();
        Assert.Equal("a=1&b=2&sign=" + sign, bodies[0]);
        Assert.Equal("GET", seen[1].HttpMethod);
        // The GET carries the app code in an APPCODE Authorization header.
        Assert.Equal("APPCODE code123", seen[1].Headers["Authorization"]);
    }
}
