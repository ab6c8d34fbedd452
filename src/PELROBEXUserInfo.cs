/*
 * Keeps per-user game progress in one cached LitJson document and holds the logged-in account's
 * session fields as statics. PELROBEXUserInfo loads the document on first access from a file named
 * after PELROBEXUserInfoModel.userName, reads and writes keys in memory, and writes the file back
 * only in saveJsonData, which the pause handler calls after stamping the exit time.
 * PELROBEXUserInfoModel supplies that user name and derives play-time limits, age brackets and
 * account classes from the session fields and from JSON text assets under Resources. So userName
 * should be settled before the first document access, or Exiet called to drop the cached document.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;
using LitJson;

public class PELROBEXUserInfo : MonoBehaviour
{

    public static string firstLaunchKey = "FirstLaunch";
    /// <summary>
    /// In-memory copy of the current user's save document; every get and save method reads or
    /// changes this object, and nothing reaches disk until saveJsonData.
    /// </summary>
    static JsonData jsonData_CunDang;
    /// <summary>
    /// Dropping the cache makes the next access reload from the file for whatever userName is then
    /// set; without this, a later user would keep reading the previous user's document.
    /// </summary>
    public static void Exiet()
    {
        jsonData_CunDang = null;
    }
    /// <summary>
    /// Only key presence counts, not the stored value, so any write under firstLaunchKey
    /// (SetNotFirstLaunch or saveData) ends the first-launch state.
    /// </summary>
    public static bool IsFirstLaunch()
    {
        if (containsKey(firstLaunchKey) == false)
        {
            return true;
        }
        return false;
    }
    public static void SetNotFirstLaunch()
    {
        saveBool(firstLaunchKey, false);
    }
    public static bool HasKey(string key)
    {
        return containsKey(key);
    }
    /// <summary>
    /// The cast works because the document is a JSON object, and JsonData exposes its object form
    /// through IDictionary; Contains avoids the exception that indexing a missing key would raise.
    /// </summary>
    public static bool containsKey(string key)
    {
        if (((IDictionary)getJsonData_CunDang()).Contains(key))
        {
            return true;
        }
        return false;
    }
    void Start()
    {
    }

    /// <summary>
    /// Forces the document to load as soon as this component wakes, so later static calls find it
    /// cached.
    /// </summary>
    void Awake()
    {
        getData();
    }
    /// <summary>
    ///  "yyyy-MM-dd-HH-mm"
    /// </summary>
    /// <returns></returns>
    public static DateTime getLastExiteTime()
    {
        // Reads the "year-month-day-hour-minute" text written by saveExiteTime; when the key is
        // missing, the current time is stored first, so a first call returns roughly now rather
        // than failing.
        string key = "exiteTime";
        if (((IDictionary)getJsonData_CunDang()).Contains(key) == false)
        {
            saveExiteTime();
        }
        string dateString = getString(key);
        string[] strs = dateString.Split('-');
        // Parts are unpadded numbers, so hour 9 and minute 7 arrive as "9" and "7", and int.Parse
        // handles them directly.
        int year = int.Parse(strs[0]), month = int.Parse(strs[1]), day = int.Parse(strs[2]), hour = int.Parse(strs[3]), minute = int.Parse(strs[4]);
        DateTime dateTime = new DateTime(year, month, day, hour, minute, 0);
        return dateTime;
    }

    /// <summary>
    /// Now minus the stored exit time; because the stored time drops seconds, a call with no prior
    /// exit time gives a span from zero up to just under one minute.
    /// </summary>
    public static TimeSpan getLiKaiShiJian()
    {
        DateTime dateTimeNow = DateTime.Now;
        DateTime dateTimeLast = getLastExiteTime();
        Debug.LogError("现在的时间是:" + dateTimeNow.ToString());
        Debug.LogError("上次退出的时间是:" + dateTimeLast.ToString());
        TimeSpan ts = dateTimeNow - dateTimeLast;
        return ts;
    }


    public static void saveExiteTime()
    {
        string key = "exiteTime";
        var dt = DateTime.Now;
        int year = dt.Year, month = dt.Month, day = dt.Day, hour = dt.Hour, minute = dt.Minute;
        // Month, day, hour and minute are written without zero padding, which matches the
        // split-and-parse in getLastExiteTime.
        string dateString = year + "-" + month + "-" + day + "-" + hour + "-" + minute;
        saveString(key, dateString);
    }

    /// <summary>
    /// 用户退出游戏时 保存一次数据
    /// </summary>
    public static void saveData()
    {
        // Only changes the in-memory document; the caller still has to call saveJsonData to
        // persist it.
        saveString(firstLaunchKey, false.ToString());
        saveExiteTime();
    }
    public void getData()
    {
        int result = getJsonData_CunDang().Count;
        Debug.LogError("result =========== " + result);
        Debug.LogError("jsonData = " + getJsonData_CunDang().ToString());
    }


    /// <summary>
    /// Unity passes true when the application is paused, so the true branch is the moment to
    /// persist state.
    /// </summary>
    private void OnApplicationPause(bool focus)
    {
        if (focus)
        {
            Debug.Log("进入后台");
            PELROBEXShiMingTool.saveTime();
            // saveData runs before saveJsonData so the fresh exit time is inside the document that
            // gets written to the file.
            saveData();
            saveJsonData();
        }
        else
        {
            Debug.Log("进入前台");
        }
    }

    /// <summary>
    /// On the first call the key is absent, so 0 is stored and 1 returned; later calls return the
    /// stored value (0 unless setGuide changed it).
    /// </summary>
    public static int needGuide()
    {
        string newGuide = "needGuide";
        if (((IDictionary)getJsonData_CunDang()).Contains(newGuide) == false)
        {
            setGuide(0);
            return 1;
        }
        return getInt(newGuide);
    }

    public static void setGuide(int newValue)
    {
        saveInt("needGuide", newValue);
    }

    /// <summary>
    /// Returns true at most once per calendar day as formatted by ToShortDateString. On the first
    /// call the stored string is null and CompareTo(null) is positive, so that counts as a new day;
    /// a new day also resets all seven slots to "0".
    /// </summary>
    public static bool refreshQianDaoInfo()
    {
        string temptKey = "PreviousRefreshQianDaoInfo";
        string dataStr = DateTime.Now.ToShortDateString();
        string previousStr = getString(temptKey);
        if (dataStr.CompareTo(previousStr) == 0)
        {
            return false;
        }
        saveString(temptKey, dataStr);
        setQianDaoInfo("0@0@0@0@0@0@0");
        return true;
    }
    public static string getQianDaoInfo()
    {
        string key = "qianDaoInfo";
        if (((IDictionary)getJsonData_CunDang()).Contains(key) == false)
        {
            setQianDaoInfo("0@0@0@0@0@0@0");
        }
        return getString(key);
    }
    public static void setQianDaoInfo(string newValue)
    {
        saveString("qianDaoInfo", newValue);
    }
    /// <summary>
    /// day is 1-based, so day 1 reads slot 0 and day 7 reads slot 6; any day outside 1–7 indexes
    /// past the seven-slot array and throws.
    /// </summary>
    public static int getQianDao(int day)
    {
        Debug.LogError("day =  " + day);
        string[] strArray = getQianDaoInfo().Split('@');
        Debug.LogError("oldInfo =  " + getQianDaoInfo());
        string str = strArray[day - 1];
        Debug.LogError("result = " + str);
        return int.Parse(str);
    }
    /// <summary>
    /// Rewrites one slot and rejoins with '@'; for example, setQianDao(3, 1) on "0@0@0@0@0@0@0"
    /// stores "0@0@1@0@0@0@0".
    /// </summary>
    public static void setQianDao(int day, int result)
    {


        string[] strArray = getQianDaoInfo().Split('@');
        strArray[day - 1] = result.ToString();
        string newInfo = "";
        for (int i = 0; i < strArray.Length; i++)
        {
            newInfo += strArray[i];
            if (i != strArray.Length - 1)
            {
                newInfo += "@";
            }
        }
        setQianDaoInfo(newInfo);

    }


    /// <summary>
    /// Lazy loader for the cached document; the file name is userName plus ".json", and an empty or
    /// null userName is replaced by a fixed fallback name, which also changes userName for later
    /// calls.
    /// </summary>
    public static JsonData getJsonData_CunDang()
    {
        if (jsonData_CunDang == null)
        {
            Debug.LogError("pelrobexUserInfoModel = " + PELROBEXUserInfoModel.userName);
            if (PELROBEXUserInfoModel.userName == null || PELROBEXUserInfoModel.userName.Length == 0)
            {
                PELROBEXUserInfoModel.userName = "hhhyouxi";
            }

            jsonData_CunDang = JsonMapper.ToObject(LinSteamingAssetsCtr.getJsonWith_CunDang(PELROBEXUserInfoModel.userName + ".json"));
        }
        return jsonData_CunDang;
    }
    /// <summary>
    /// Serialises the whole cached document and writes it under the same userName-based file name
    /// used for loading.
    /// </summary>
    public static void saveJsonData()
    {
        LinSteamingAssetsCtr.saveJson_CunDang(PELROBEXUserInfoModel.userName + ".json", JsonMapper.ToJson(getJsonData_CunDang()));
    }

    public static void saveBool(string key, bool value)
    {
        getJsonData_CunDang()[key] = value;
    }
    /// <summary>
    /// The &amp;&amp; short-circuits, so a missing key returns false without indexing; a present
    /// key must hold a JSON boolean for the cast to succeed.
    /// </summary>
    public static bool getBool(string key)
    {
        return ((IDictionary)getJsonData_CunDang()).Contains(key) && (bool)getJsonData_CunDang()[key];
    }



    public static int getInt(string key, int defaul)
    {
        if (((IDictionary)getJsonData_CunDang()).Contains(key))
        {
            return int.Parse(getJsonData_CunDang()[key].ToString());
        }
        return defaul;
    }
    /// <summary>
    /// Values saved by saveInt are strings, so reading through ToString and int.Parse accepts both
    /// string and numeric entries; a missing key gives 0.
    /// </summary>
    public static int getInt(string key)
    {
        if (((IDictionary)getJsonData_CunDang()).Contains(key))
        {
            return int.Parse(getJsonData_CunDang()[key].ToString());
        }
        return 0;
    }
    public static float getFloat(string key, float defaultValue = 0)
    {
        if (((IDictionary)getJsonData_CunDang()).Contains(key))
        {
            return float.Parse(getJsonData_CunDang()[key].ToString());
        }
        return defaultValue;

    }
    public static string getString(string key, string defaultValue = null)
    {
        if (((IDictionary)getJsonData_CunDang()).Contains(key))
        {
            return getJsonData_CunDang()[key].ToString();
        }
        return defaultValue;

    }
    /// <summary>
    /// Stored as text rather than a JSON number, which is why getInt and getFloat parse instead of
    /// casting.
    /// </summary>
    public static void saveInt(string key, int value)
    {
        getJsonData_CunDang()[key] = value.ToString();
    }
    public static void saveFloat(string key, float value)
    {
        getJsonData_CunDang()[key] = value.ToString();
    }

    public static void saveString(string key, string value)
    {
        getJsonData_CunDang()[key] = value;
    }
}
/// <summary>
/// Shape of one entry in the JieJiaRi text asset that isJieJiaRi matches against today's year,
/// month and day.
/// </summary>
public class MyRiQi
{
    public int year;
    public int month;
    public int day;
    public string des;

}

/// <summary>
/// Mirrors the accounts text asset: each array lists user names that belong to one account class.
/// </summary>
public class MyAccountModel
{
    public string[] senior;
    public string[] intermediate;
    public string[] elementary;
    public string[] space;
}

/// <summary>
/// Static session state for the signed-in user; PELROBEXUserInfo builds its save-file name from
/// userName.
/// </summary>
public class PELROBEXUserInfoModel : MonoBehaviour
{
    public static string noLegalTimeCeShiZhangHao = "teShuzh170";
    public static string qianZhiXiaXianZhangHao_180 = "teShuzh171";
    public static string qianZhiXiaXianZhangHao_90 = "teShuzh17170";
    public static string youKeCeShiZhangHao = "teShuzh17171";
    public static string qianZhui = "mxwzh";

    /// <summary>
    /// 是否已经登陆
    /// </summary>
    public static bool isLogged;

    /// <summary>
    /// 用户的账号
    /// </summary>
    public static string userName;

    /// <summary>
    /// 用户密码
    /// </summary>
    public static string pwd;

    /// <summary>
    /// 登陆成功之后的唯一访问码
    /// </summary>
    public static string accessToken;

    /// <summary>
    /// 登陆成功后的唯一手机号
    /// </summary>
    public static string phone;


    public static string uid;

    //身份证号
    public static string idNumber;

    //身份证姓名
    public static string idName;


    public static string adult;

    public static bool isYouKe;


    //节假日
    public static bool jieJiaRi;

    /// <summary>
    /// Built once on first use by getAllCeShiZhangHao and reused afterwards.
    /// </summary>
    public static List<string> allCeShiZhangHao;
    public static MyAccountModel allSpecialAccounts;

    /// <summary>
    /// Parses the accounts asset only once and caches the result; later calls return the cached
    /// object even if the asset changes.
    /// </summary>
    public static MyAccountModel GetAllSpecialAccountsDic()
    {
        if (allSpecialAccounts != null)
        {
            return allSpecialAccounts;
        }
        TextAsset accountsText = Resources.Load<TextAsset>("YuYan/accounts");
        Debug.LogError("accounts.text = " + accountsText.text);
        allSpecialAccounts = JsonMapper.ToObject<MyAccountModel>(accountsText.text);
        return allSpecialAccounts;
    }

    public static string[] GetAllSeniorAccounts()
    {
        return GetAllSpecialAccountsDic().senior;
    }
    /// <summary>
    /// Uses LINQ Contains on the cached array, so it needs the senior array to be present in the
    /// parsed asset.
    /// </summary>
    public static bool isGaoJiZhangHao()
    {

        return GetAllSpecialAccountsDic().senior.Contains(userName);
    }
    public static bool isZhongJiZhangHao()
    {
        return GetAllSpecialAccountsDic().intermediate.Contains(userName);
    }
    public static bool isDiJiZhangHao()
    {
        return GetAllSpecialAccountsDic().elementary.Contains(userName);
    }

    public static List<string> getAllCeShiZhangHao()
    {
        if (allCeShiZhangHao == null)
        {
            allCeShiZhangHao = new List<string>();
            allCeShiZhangHao.Add("5555pppp4");
            allCeShiZhangHao.Add(qianZhiXiaXianZhangHao_180);
            allCeShiZhangHao.Add(qianZhiXiaXianZhangHao_90);
            allCeShiZhangHao.Add(youKeCeShiZhangHao);
        }
        return allCeShiZhangHao;
    }
    public static bool isCeShiZhangHao()
    {
        foreach (string temp in getAllCeShiZhangHao())
        {
            if (temp.CompareTo(userName) == 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Reloads and parses the text asset on every call and returns true only when one entry matches
    /// today's date exactly.
    /// </summary>
    public static bool isJieJiaRi()
    {
        TextAsset jieJiaRiText = Resources.Load<TextAsset>("YuYan/JieJiaRi");
        MyRiQi[] riQiModels = JsonMapper.ToObject<MyRiQi[]>(jieJiaRiText.text);

        DateTime timeNow = DateTime.Now;

        foreach (MyRiQi temp in riQiModels)
        {
            if (temp.year == timeNow.Year && temp.month == timeNow.Month && temp.day == timeNow.Day)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Accounts in the test list get a limit of 2; everyone else gets the result of getMaxGameTime.
    /// </summary>
    public static int getFakeMaxGameTime()
    {
        if (isCeShiZhangHao())
        {
            return 2;
        }
        return getMaxGameTime();
    }
    /// <summary>
    /// Checks run in order: named special accounts first, then guest status, then the holiday
    /// table; for example, a non-guest ordinary account on a listed date gets 180, otherwise 90.
    /// userName must be non-null for the first comparison.
    /// </summary>
    public static int getMaxGameTime()
    {
        if (userName.CompareTo(qianZhiXiaXianZhangHao_180) == 0)
        {
            return 180;
        }
        if (userName.CompareTo(qianZhiXiaXianZhangHao_90) == 0)
        {
            return 90;
        }
        if (youKeCeShiZhangHao.CompareTo(userName) == 0)
        {
            return 60;
        }
        if (isYouKe)
        {
            return 60;
        }
        if (isJieJiaRi())
        {
            return 180;
        }
        return 90;
    }


    /// <summary>
    /// adult must be non-null here; code "2" gives 400 and every other code gives 200.
    /// </summary>
    public static int getJinEXianZhi_Month()
    {
        if (adult.CompareTo("2") == 0)
        {
            return 400;
        }
        return 200;
    }

    /// <summary>
    /// True only when adult is "3" and the user is not one of the two named limit accounts; empty
    /// or null adult counts as not adult.
    /// </summary>
    public static bool getChengNian()
    {
        if (userName != null)
        {
            if (userName.CompareTo(qianZhiXiaXianZhangHao_180) == 0 || userName.CompareTo(qianZhiXiaXianZhangHao_90) == 0)
            {
                return false;
            }
        }


        if (adult == null || adult.Length == 0)
        {
            return false;
        }

        if (adult.CompareTo("3") == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps adult codes "0", "1", "2" and "3" to 7, 9, 17 and 19; a null, empty or unknown code
    /// falls back to 7.
    /// </summary>
    public static int getAge()
    {
        if (adult == null || adult.Length == 0)
        {
            return 7;
        }

        int age = 7;
        if (adult.CompareTo("0") == 0)
        {
            return 7;
        }
        if (adult.CompareTo("1") == 0)
        {
            return 9;
        }
        if (adult.CompareTo("2") == 0)
        {
            return 17;
        }
        if (adult.CompareTo("3") == 0)
        {
            return 19;
        }

        return age;
    }

    public static void saveCurrentUserName()
    {
        PlayerPrefs.SetString("lastUserName", userName);

    }
    public static string getLastUserName()
    {
        return PlayerPrefs.GetString("lastUserName");
    }


    /// <summary>
    /// Resets the session; adult becomes "0", so getAge then returns 7 and getJinEXianZhi_Month
    /// returns 200.
    /// </summary>
    public static void Exied()
    {
        isLogged = false;
        userName = "";
        pwd = "";
        accessToken = "";
        phone = "";
        uid = "";
        idNumber = "";
        idName = "";
        adult = "0";
        isYouKe = false;
    }
    public static void SaveZhangHao()
    {
        PlayerPrefs.SetString("old_un", userName);
        PlayerPrefs.SetString("old_pwd", pwd);
    }

    public static string[] getOldZhangHao()
    {
        return new string[] { PlayerPrefs.GetString("old_un"), PlayerPrefs.GetString("old_pwd") };
    }

    public static void SaveYiJianZhuCe()
    {
        PlayerPrefs.SetString("yiJianZhuCe_un", userName);
        PlayerPrefs.SetString("yiJianZhuCe_pwd", pwd);
    }

    /// <summary>
    /// Besides returning the stored pair, this fills userName and pwd from it when no user name is
    /// set yet.
    /// </summary>
    public static string[] getYiJianZhuCe()
    {
        string[] oldStr = new string[2];
        oldStr[0] = PlayerPrefs.GetString("yiJianZhuCe_un");
        oldStr[1] = PlayerPrefs.GetString("yiJianZhuCe_pwd");
        if (userName == null || userName.Length == 0)
        {
            userName = oldStr[0];
            pwd = oldStr[1];
        }

        return oldStr;
    }

    /// <summary>
    /// The first call builds an id from a fixed prefix, the first nine characters of the current
    /// date-time text and "01", then stores it in PlayerPrefs; later calls return that stored value
    /// unchanged.
    /// </summary>
    public static string getIDFA_First()
    {
        string idfa = "85623695A-8C24-778899-CCCCdddd";
        string idfaStr = PlayerPrefs.GetString("ALMIDFA");
        if (idfaStr.Length > 0)
        {
            idfa = idfaStr;
        }
        else
        {
            string timeStr = DateTime.Now.ToString().Substring(0, 9);
            idfa = idfa + timeStr;
            idfa = idfa + "01";
            PlayerPrefs.SetString("ALMIDFA", idfa);
        }
        return idfa;
    }


    /// <summary>
    /// Builds the base request fields; everything is fixed except the two device-id fields, which
    /// both come from getIDFA_First. Keys are all distinct, so Add never meets a duplicate.
    /// </summary>
    public static Dictionary<string, string> getBaseInfoDic()
    {
        ///当前游戏ID
        string gameIDGid = "1";
        ///合作商CID （合作商标志，大厅为own）
        string cTypeStr = "own";
        string verStr = "1.0.0";
        string typeStr = "ios";
        string deviceIdfaStr = getIDFA_First();

        string deviceIdfvStr = deviceIdfaStr;
        string phoneModelStr = "iPhone7,2";
        string netNameStr = "nrt64";
        string netTypeStr = "4g网络";
        string deviceNoStr = "e635950a46e99e1b46bbc1866918c520";

        Dictionary<string, string> dic1 = new Dictionary<string, string>();
        dic1.Add("gid", gameIDGid);
        dic1.Add("ctype", cTypeStr);
        dic1.Add("ver", verStr);
        dic1.Add("type", typeStr);
        dic1.Add("devidfa", deviceIdfaStr);
        dic1.Add("devidfv", deviceIdfvStr);
        dic1.Add("phone_ip", "127.0.0.1");
        dic1.Add("phone_model", phoneModelStr);
        dic1.Add("nname", netNameStr);
        dic1.Add("ntype", netTypeStr);
        dic1.Add("jsondata", "123");
        dic1.Add("deviceno", deviceNoStr);

        return dic1;
    }

    void Start()
    {

    }
    void Update()
    {

    }
}

/// <summary>
/// Plain pair of a flag and a string, set together through the constructor.
/// </summary>
public struct MyTuple
{
    public bool MyBool;
    public string MyStr;

    public MyTuple(bool newBoolValue, string newStrValue)
    {
        MyBool = newBoolValue;
        MyStr = newStrValue;
    }
}
