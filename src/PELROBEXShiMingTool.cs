/*
 * Enforces play-time and payment limits for guests and minors. Minutes played are stored per day
 * in PELROBEXUserInfo, and today's total is the saved minutes plus the running session since
 * refreshStartTime. saveTime adds the session to the saved total and restarts the clock. The class
 * also checks allowed hours, works out age from an ID number, and keeps a fifteen-day guest marker
 * in PlayerPrefs. Monthly spending is split across two calls: addChongZhiJinE only tests the
 * limit, and addChongZhiJinE2 stores the new sum.
 */
using System;
using UnityEngine;

public class PELROBEXShiMingTool : MonoBehaviour {
    static string banYueDateKey = "startDate_BanYue";

    /// <summary>
    /// Stays at the default DateTime until refreshStartTime runs, and getThisTimeYouXiShiChang
    /// treats year 1 as not started.
    /// </summary>
    public static DateTime startGameTime;


    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static void refreshStartTime()
    {
        startGameTime = DateTime.Now;
    }

    /// <summary>
    /// 目前先判断游客 还可以判断性别 年龄 等
    /// </summary>
    /// <returns></returns>
    public static bool isYouKe()
    {
        // The configured guest test account counts as a guest regardless of the stored flag.
        if (PELROBEXUserInfoModel.youKeCeShiZhangHao.CompareTo(PELROBEXUserInfoModel.userName) == 0)
        {
            return true;
        }

        return PELROBEXUserInfoModel.isYouKe;
    }

    /// <summary>
    /// 是否成年与身份证系统关联  是根据身份证判断的 去掉查询账号是否成年的逻辑
    /// </summary>
    /// <param name="result"></param>
    public static void setYouKe(bool result)
    {

        PELROBEXUserInfoModel.isYouKe = result;
    }


    /// <summary>
    /// 判断成年
    /// </summary>
    /// <param name="idNumber"></param>
    /// <returns></returns>
    public static int panDuanChengNianWithIdNumber(string idNumber)
    {

        Debug.LogError("idNumber = " + idNumber);

        // Reads eight digits in YYYYMMDD form starting at index 6. A shorter string makes
        // Substring throw.
        string shengRi = idNumber.Substring(6, 8);
        Debug.LogError("sheng ri = " + shengRi);

        string year = shengRi.Substring(0, 4);
        Debug.LogError("year = " + year);

        string month = shengRi.Substring(4, 2);
        Debug.LogError("month = " + month);

        string day = shengRi.Substring(6, 2);

        DateTime BirthDt = DateTime.Parse(year + "-" + month + "-" + day);

        int then = BirthDt.Year;
        int now = DateTime.Now.Year;

        int actualAgeDisplay = (now - then);
        // Subtracts a year if this year's birthday has not come yet. For example, born in March of
        // year Y and checked in February of Y+14, the age is 13.
        if (DateTime.Now < BirthDt.AddYears(actualAgeDisplay))
        {
            actualAgeDisplay--;
        }

        Debug.LogError("您的年龄是:" + actualAgeDisplay);
        return actualAgeDisplay;
    }

    /// <summary>
    /// True only for guests or minors whose total for today has reached getMaxGameTime.
    /// </summary>
    public static bool isChaoShi()
    {
        if (isYouKe() || (!PELROBEXUserInfoModel.getChengNian()))
        {
            if (getToDayYouXiShiChang() >= PELROBEXUserInfoModel.getMaxGameTime())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 小于15填充继续输入密码
    /// </summary>
    /// <returns></returns>
    public static bool IsBanYueNeiYouKeDengLu()
    {
        string dateStr = PlayerPrefs.GetString(banYueDateKey);
        Debug.LogError("半月开始时间 - " + dateStr);
        DateTime now = DateTime.Now;
        // The stored value is year-month-day without zero padding, as written by
        // saveBanYueStartTime.
        if (dateStr != null && dateStr.Length > 0)
        {
            string[] dateParts = dateStr.Split('-');
            int nian = int.Parse(dateParts[0]);
            int yue = int.Parse(dateParts[1]);
            int ri = int.Parse(dateParts[2]);
            DateTime dateDataTime = new DateTime(nian, yue, ri);
            TimeSpan subTime = now.Subtract(dateDataTime);
            int subDaysPassed = subTime.Days;
            Debug.LogError("半月开始时间到现在 - " + subDaysPassed);

            // After 15 or more whole days the marker is cleared, so later calls return false until
            // it is saved again.
            if (subDaysPassed >= 15)
            {
                PlayerPrefs.SetString(banYueDateKey, "");
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            Debug.LogError("没有半月起始时间");
        }
        return false;
    }

    /// <summary>
    /// 保存半月起始时间
    /// </summary>
    public static void saveBanYueStartTime()
    {
        DateTime dts1 = DateTime.Now;

        int nian = dts1.Year;
        int yue = dts1.Month;
        int ri = dts1.Day;

        string saveBanYueStr = nian + "-" + yue + "-" + ri;
        //保存起始
        PlayerPrefs.SetString(banYueDateKey, saveBanYueStr);
    }

    /// <summary>
    /// 判断禁止时间玩儿
    /// </summary>
    /// <returns></returns>
    public static bool canEnterGame()
    {
        //判断能否进入
        if (isChaoShi())
        {
            return false;
        }

        if (!isLegalGameTime())
        {
            return false;
        }
        return true;
    }

    public static bool isLegalGameTime()
    {
        // The dedicated test account is always outside legal hours, and this is checked before any
        // age logic.
        if (PELROBEXUserInfoModel.userName != null && PELROBEXUserInfoModel.userName.Length > 0)
        {
            if (PELROBEXUserInfoModel.noLegalTimeCeShiZhangHao != null && PELROBEXUserInfoModel.noLegalTimeCeShiZhangHao.Length > 0)
            {
                if (PELROBEXUserInfoModel.noLegalTimeCeShiZhangHao.CompareTo(PELROBEXUserInfoModel.userName) == 0)
                {
                    Debug.LogError("永久不合法时间测试账号登录");
                    return false;
                }
            }
        }



        if (isYouKe() || (!PELROBEXUserInfoModel.getChengNian()))
        {
            string xiaoShiStr = System.DateTime.Now.ToString("HH");
            Debug.LogError("s24 = " + xiaoShiStr);
            int xiaoShi = int.Parse(xiaoShiStr);
            // Guests and minors may play only in hours 8 through 21, so 22:00 and later are
            // refused. Adults skip this check.
            if (xiaoShi < 8 || xiaoShi >= 22)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 游戏剩余时间 到了强制退出
    /// </summary>
    /// <returns></returns>
    public static int getLeftGameTime()
    {
        int use = getToDayYouXiShiChang();

        // Uses getFakeMaxGameTime, not the getMaxGameTime that isChaoShi uses. A negative result
        // means the player is over the limit.
        return (PELROBEXUserInfoModel.getFakeMaxGameTime() - use);
    }

    /// <summary>
    /// 从开始游戏 到保存总游戏时间之前
    /// </summary>
    /// <returns></returns>
    public static int getThisTimeYouXiShiChang()
    {
        if (startGameTime.Year == 1)
        {
            return 0;
        }

        DateTime endGameTime = DateTime.Now;
        TimeSpan subTime = endGameTime.Subtract(startGameTime);
        // Counts whole minutes only. For example, 1h 5m 50s gives 65.
        return (subTime.Days * 24 * 60) + (subTime.Hours * 60) + subTime.Minutes;
    }

    /// <summary>
    /// 已经保存在本地的时间和没有保存的时间 总和
    /// </summary>
    /// <returns></returns>
    public static int getToDayYouXiShiChang()
    {
        // Keyed by the current short date string, so each calendar day has its own total.
        return PELROBEXUserInfo.getInt(DateTime.Now.ToShortDateString()) + getThisTimeYouXiShiChang();
    }


    public static bool addChongZhiJinE(int jinE)
    {

        // Adults are never refused and are not checked against the monthly total.
        if (PELROBEXUserInfoModel.getChengNian())
        {
            return true;
        }

        // The key includes year and month, so each month has its own running total.
        string toMothStr = DateTime.Now.ToString("yyyy-MM") + "chongZhiJinE";

        //获取原有存储的
        Debug.LogError("DateTime.Now.ToString().Substring(2,7) = " + System.DateTime.Now.ToString());
        Debug.LogError("toMothStr = " + toMothStr);

        int oldJinE = PELROBEXUserInfo.getInt(toMothStr);

        Debug.LogError("oldJinE = " + oldJinE);
        Debug.LogError("jinE = " + jinE);

        // With a monthly limit of 200, a saved 150 plus 60 is refused, while 150 plus 50 reaches
        // exactly 200 and is allowed.
        if (oldJinE >= PELROBEXUserInfoModel.getJinEXianZhi_Month())
        {
            return false;
        }
        else
        {
            if (oldJinE + jinE > PELROBEXUserInfoModel.getJinEXianZhi_Month())
            {
                return false;
            }

        }


        Debug.LogError("currentSaveChongZhiJinE = " + PELROBEXUserInfo.getInt(toMothStr));

        return true;
    }

    /// <summary>
    /// Adds jinE to this month's stored sum. chongZhi calls it after addChongZhiJinE approves,
    /// adults included.
    /// </summary>
    public static void addChongZhiJinE2(int jinE)
    {
        string toMothStr = DateTime.Now.ToString("yyyy-MM") + "chongZhiJinE";
        //获取原有存储的
        int oldJinE = PELROBEXUserInfo.getInt(toMothStr);
        int currentSaveChongZhiJinE = oldJinE + jinE;
        PELROBEXUserInfo.saveInt(toMothStr, currentSaveChongZhiJinE);

    }



    /// <summary>
    /// 挂起应用程序会触发 这个方法
    /// </summary>
    void OnApplicationPause(bool focus)
    {
        // Unity passes true when the app is paused, so the session is saved and the clock
        // restarted before the app is suspended.
        if (focus)
        {
            saveTime();
        }
    }

    /// <summary>
    /// 保存游戏时间 同时 对 开游戏时间重置
    /// </summary>
    public static void saveTime()
    {
 
        //获取今日游戏时间
        string dateStr = DateTime.Now.ToShortDateString();
        int toDayTime = PELROBEXUserInfo.getInt(dateStr);

        //获取本次游戏时间 停止的时候 累加
        int time = getThisTimeYouXiShiChang();

        //将本次游戏时间累计  保存
        int currenSaveTime = toDayTime + time;
        PELROBEXUserInfo.saveInt(dateStr, currenSaveTime);

        //重置开始时间
        refreshStartTime();

    }

}
