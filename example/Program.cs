// The start: builds LoadScene and HomeScene in code, as their scene files would, starts the
// account server stand-in unless SX_SERVER_URL names one, and plays the scenes from typed
// commands on standard input.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        if (Environment.GetEnvironmentVariable("SX_SERVER_URL") == null)
        {
            GameServer.Start(8101);
            Environment.SetEnvironmentVariable("SX_SERVER_URL", "http://127.0.0.1:8101");
        }
        Scenes.Register();
        Player.Run(Console.In);
    }
}

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("LoadScene", LoadScene);
        SceneManager.Register("HomeScene", HomeScene);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, 0, 0, active).AddComponent<T>();
    }

    static Button MakeButton(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static LinItemPack Pack(LinItemType type, float amount)
    {
        return new LinItemPack { allItems = new List<LinItem> { new LinItem { itemType = type, amount = amount } } };
    }

    static void LoadScene()
    {
        Add<Camera>("Main Camera");
        Add<AdmobGA>("AdmobGA");
        QiDongPanelCtr splash = Add<QiDongPanelCtr>("QiDongPanel");
        splash.baiFenBiText = Add<Text>("BaiFenBiText", splash.transform);
        splash.jinDuCtr = Add<LInJinDuViewCtr>("JinDu", splash.transform);
        splash.jinDuCtr.jinDuImg = splash.jinDuCtr.gameObject.AddComponent<Image>();
        splash.jinDuCtr.jinDuImg.fillAmount = 0;
        Add<Text>("JinDuText", splash.jinDuCtr.transform);
        LoadWaiting loading = Add<LoadWaiting>("LoadWaiting");
        loading.loadbar = loading.gameObject.AddComponent<Image>();
        loading.loadbar.fillAmount = 0;
    }

    static void HomeScene()
    {
        // The play-time timer ticks before the second timer on the camera, so its reminder shows.
        XLDingShiCtr timer = Add<XLDingShiCtr>("DingShi");
        timer.timeText = Add<Text>("DingShiTimeText", timer.transform);
        QiangZhiTUiChuPanelCtr exitPanel = timer.qtCtr = Add<QiangZhiTUiChuPanelCtr>("QiangZhiPanel", Make("QiangZhiParent", timer.transform).transform, false);
        exitPanel.tiShiNeiRongText = Add<Text>("QiangZhiText", exitPanel.transform);
        exitPanel.queDingBtn = MakeButton("QiangZhiQueDingBtn", exitPanel.transform);
        exitPanel.exitBtn = MakeButton("QiangZhiExitBtn", exitPanel.transform);

        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<PELROBEXDingShi>();
        camera.AddComponent<PELROBEXShiMingTool>();
        Add<Home>("Home");
        Add<AudioSource>("Music").gameObject.AddComponent<PELROBEXPlayMusic>();
        Add<PELROBEXUserInfo>("UserInfo");
        Add<LJFWL>("LJFWL");
        Add<PaymentCtr>("PaymentCtr");
        XUIMidMsg midMsg = Add<XUIMidMsg>("XUIMidMsg");
        midMsg.msgText = Add<Text>("XUIMidMsgText", midMsg.transform);

        SXMainCanvasCtr main = Add<SXMainCanvasCtr>("MainCanvas");
        main.gameObject.AddComponent<Canvas>();
        main.openShopBtn = MakeButton("OpenShopBtn", main.transform);
        SXShopCtr shop = main.shopPanelCtr = Add<SXShopCtr>("Shop", main.transform, false);
        shop.goldCountText = Add<Text>("GemCountText", shop.transform);
        shop.xinXinCountText = Add<Text>("XinXinCountText", shop.transform);
        shop.buyItemDesText = Add<Text>("BuyItemDesText", shop.transform);
        shop.backBtn = MakeButton("ShopBackBtn", shop.transform);
        shop.CellParent = Make("Cells", shop.transform).transform;
        shop.allCommodities = new List<LinCommodity>
        {
            new LinCommodity { commidities = Pack(LinItemType.gem, 600), currencies = Pack(LinItemType.money, 6) },
            new LinCommodity { commidities = Pack(LinItemType.key, 5), currencies = Pack(LinItemType.gem, 100) },
            new LinCommodity { commidities = Pack(LinItemType.gem, 100), currencies = Pack(LinItemType.key, 1) },
        };
        for (int i = 0; i < shop.allCommodities.Count; i++)
        {
            SXShopCellCtr cell = MakeButton("Cell" + i, shop.CellParent).gameObject.AddComponent<SXShopCellCtr>();
            cell.priceText = Add<Text>("Cell" + i + "Price", cell.transform);
            cell.targetItemAmountText = Add<Text>("Cell" + i + "Amount", cell.transform);
        }
        shop.promtGO = Make("Prompt", shop.transform, 0, 0, false);
        shop.cancelBuyBtn = MakeButton("CancelBuyBtn", shop.promtGO.transform);
        shop.confirmBuyBtn = MakeButton("ConfirmBuyBtn", shop.promtGO.transform);
        shop.buyResultView = Make("BuyResultView", shop.transform, 0, 0, false);
        shop.buyResultViewConfirmBtn = MakeButton("BuyResultConfirmBtn", shop.buyResultView.transform);

        SXLoginPanelCtr login = Add<SXLoginPanelCtr>("LoginPanel");
        login.privacyPanelBtn = MakeButton("PrivacyBtn", login.transform);
        SXPrivacyTextPanelCtr privacy = Add<SXPrivacyTextPanelCtr>("PrivacyPanel", login.transform, false);
        login.privacyPanel = privacy.gameObject;
        login.privacyPanelBackBtn = MakeButton("PrivacyBackBtn", privacy.transform);
        login.privacyPanelBackBtn.onClick.AddListener(privacy.BackBtnClicked);
        SXPrivacyPolicy policy = Add<SXPrivacyPolicy>("PrivacyToggle", login.transform);
        policy.privacyToggle = policy.gameObject.AddComponent<Toggle>();

        XLLoginTiShi tip = Add<XLLoginTiShi>("LoginTiShi");
        tip.tiShiNeiRongText = Add<Text>("LoginTiShiText", tip.transform);
        tip.queDingBtn = MakeButton("LoginTiShiQueDingBtn", tip.transform);

        Button testButton = MakeButton("TestButton", null, -300, -250);
        testButton.onClick.AddListener(testButton.gameObject.AddComponent<TestBtn>().btnClicked);
        Make("Blocker", null, -300, -250).AddComponent<Image>().gameObject.AddComponent<LinShiJianLanJie>();

        LinYinDaoPanelCtr guide = Add<LinYinDaoPanelCtr>("YinDaoPanel");
        guide.gameObject.AddComponent<MutiRect>();
        guide.transform.sizeDelta = new Vector2(800, 600);
        guide.jianTouImg = Add<Image>("JianTou", guide.transform);
        guide.allTargetImgs = new[] { Make("YinDaoTarget", guide.transform, 100, 50).AddComponent<Image>() };
    }
}
