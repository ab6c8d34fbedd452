/*
 * Tests the save layer: string encryption, a per-user JSON save under
 * Application.persistentDataPath, account memory in PlayerPrefs and the streaming-assets text
 * reader. Each test resets state with Engine.Fresh or Engine.Home before using the static user
 * models. The assembly attribute turns off parallel runs because these statics, PlayerPrefs and
 * the save directory are shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void AesEncryptsAndDecryptsBack()
    {
        // The ciphertext must differ from the input yet decrypt back to it, including non-ASCII
        // text; an empty input maps to an empty string.
        string secret = LinAES.enc("存档 data 123");
        Assert.NotEqual("存档 data 123", secret);
        Assert.Equal("存档 data 123", LinAES.des(secret));
        Assert.Equal("", LinAES.enc(""));
    }

    [Fact]
    public void PerUserSaveIsWrittenAndReadBack()
    {
        Engine.Fresh();
        PELROBEXUserInfoModel.userName = "saver";
        // With no save file yet for this userName, reading saver.json yields this default object.
        Assert.Equal("{\"no\":\"1\"}", LinSteamingAssetsCtr.getJsonWith_CunDang("saver.json"));
        Assert.True(PELROBEXUserInfo.IsFirstLaunch());
        // needGuide is one-shot here, first 1 then 0, and refreshQianDaoInfo below likewise gives
        // true then false.
        Assert.Equal(1, PELROBEXUserInfo.needGuide());
        Assert.Equal(0, PELROBEXUserInfo.needGuide());
        Assert.True(PELROBEXUserInfo.refreshQianDaoInfo());
        Assert.False(PELROBEXUserInfo.refreshQianDaoInfo());
        PELROBEXUserInfo.setQianDao(3, 1);
        // Two increments of 5 must reach 110, so a fresh user starts with 100.
        XLUserInfo.IncreaseGeemCount(5);
        XLUserInfo.IncreaseGeemCount(5);
        XLUserInfo.IncreaseXinXinCount(2);
        XLUserInfo.setRenWuState(1, 2);
        XLUserInfo.setScore(77);
        XLUserInfo.setLiXianShouYiCount(1, 40);
        // Defaults before any write are 30 for remaining purchases and for each box limit (box 3
        // still reads 30 below), and 5 for remaining flips.
        Assert.Equal(30, XLUserInfo.getShenYuGouMaiCiShu());
        XLUserInfo.setGouMaiXianZhiWithIndex(2, 7);
        XLUserInfo.setShengYuGouMaiCiShu(12);
        Assert.Equal(5, XLUserInfo.getShenFanPaiCiShu());
        XLUserInfo.setShengYuFanPaiCiShu(4);
        XLUserInfo.saveFanPaiUpdateTime();
        // Reads happen only after saveData, saveJsonData and Exiet, so the assertions below cover
        // values that went through that sequence.
        PELROBEXUserInfo.saveData();
        PELROBEXUserInfo.saveJsonData();
        PELROBEXUserInfo.Exiet();

        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "saver.json")));
        Assert.False(PELROBEXUserInfo.IsFirstLaunch());
        Assert.Equal(0, PELROBEXUserInfo.needGuide());
        // setQianDao(3, 1) lands in the third of seven @-separated slots, so the index is 1-based.
        Assert.Equal("0@0@1@0@0@0@0", PELROBEXUserInfo.getQianDaoInfo());
        Assert.Equal(1, PELROBEXUserInfo.getQianDao(3));
        Assert.Equal(110, XLUserInfo.GetGeemCount());
        Assert.Equal(2, XLUserInfo.GetXinXinCount());
        Assert.Equal(2, XLUserInfo.getRenWuState(1));
        Assert.Equal(0, XLUserInfo.getRenWuState(2));
        Assert.Equal(77, XLUserInfo.getScore());
        Assert.Equal(40, XLUserInfo.getLiXianShouYiCount(1));
        Assert.Equal(7, XLUserInfo.getXianGouWithBoxIndex(2));
        Assert.Equal(30, XLUserInfo.getXianGouWithBoxIndex(3));
        Assert.Equal(12, XLUserInfo.getShenYuGouMaiCiShu());
        Assert.Equal(4, XLUserInfo.getShenFanPaiCiShu());
        // Timestamps are only bounded to two minutes so a slow run still passes.
        Assert.True(XLUserInfo.getLastUpdateFanPaiTimeInterval() < TimeSpan.FromMinutes(2));
        Assert.True(PELROBEXUserInfo.getLiKaiShiJian() < TimeSpan.FromMinutes(2));
    }

    [Fact]
    public void PauseInTheGameSavesTheUsersFile()
    {
        Engine.Home();
        PELROBEXUserInfo.setGuide(5);
        // The pause command alone must store guide value 5 and the exiteTime key.
        Player.Command("pause");
        PELROBEXUserInfo.Exiet();
        Assert.Equal(5, PELROBEXUserInfo.needGuide());
        Assert.False(PELROBEXUserInfo.IsFirstLaunch());
        Assert.True(PELROBEXUserInfo.HasKey("exiteTime"));
    }

    [Fact]
    public void AccountMemoryIsKeptInPlayerPrefs()
    {
        Engine.Fresh();
        PELROBEXUserInfoModel.userName = "alice";
        PELROBEXUserInfoModel.pwd = "pw1";
        PELROBEXUserInfoModel.saveCurrentUserName();
        PELROBEXUserInfoModel.SaveZhangHao();
        PELROBEXUserInfoModel.SaveYiJianZhuCe();
        PELROBEXUserInfoModel.Exied();
        Assert.Equal("alice", PELROBEXUserInfoModel.getLastUserName());
        Assert.Equal(new[] { "alice", "pw1" }, PELROBEXUserInfoModel.getOldZhangHao());
        Assert.Equal(new[] { "alice", "pw1" }, PELROBEXUserInfoModel.getYiJianZhuCe());
        Assert.Equal("alice", PELROBEXUserInfoModel.userName);
        // The device id must be stable across calls and equal the devidfa entry of the base info
        // dictionary.
        string idfa = PELROBEXUserInfoModel.getIDFA_First();
        Assert.Equal(idfa, PELROBEXUserInfoModel.getIDFA_First());
        Assert.Equal(idfa, PELROBEXUserInfoModel.getBaseInfoDic()["devidfa"]);
        Assert.Equal("1", PELROBEXUserInfoModel.getBaseInfoDic()["gid"]);
    }

    [Fact]
    public void StreamingAssetsTextIsReadOrEmpty()
    {
        string path = LinSteamingAssetsCtr.getCunDangFloderPath("test-cundang.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "存档内容");
        try
        {
            Assert.Equal("存档内容", LinSteamingAssetsCtr.GetTextForStreamingAssets(path));
            Assert.Equal("存档内容", LinSteamingAssetsCtr.GetTextForStreamingAssets("file://" + path));
        }
        finally { File.Delete(path); }
        string log = Engine.Capture(() => Assert.Equal("", LinSteamingAssetsCtr.GetTextForStreamingAssets(path)));
        Assert.Contains("www.error", log);
    }
}
