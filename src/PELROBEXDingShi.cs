/*
 * Runs a coroutine that ticks once per second. Each tick steps a countdown, raises
 * oneSecondPassAct, and, for guests and minors, checks today's play time from PELROBEXShiMingTool.
 * It sends a 30-minute reminder once and clears faDong when no time is left, which ends the loop
 * for every instance because faDong is static. fakeExite and exiteGame save the user and time data
 * and stop the coroutine on the main camera's instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PELROBEXDingShi : MonoBehaviour {
    /// <summary>
    /// Static, so all instances share one countdown. qiDong resets it to maxTimeCount.
    /// </summary>
    private static int timeCount = 0;
    public int maxTimeCount = 30;
    /// <summary>
    /// Added to timeCount on each tick while it is positive. With -1 and maxTimeCount 30, the count
    /// goes 30, 29 … 0 and then wraps back to 30.
    /// </summary>
    public int Factor= -1;
    public Text timeText;
    public Text yaoCaoTimeText;
    public static bool faDong = true;

    public static System.Action oneSecondPassAct;

    private Coroutine dingShiCoroutine;

    // Use this for initialization
    void Start ()
    {
        qiDong();
    }

	void Awake () {
		
	}

    public void qiDong()
    {
        timeCount = this.maxTimeCount;
        dingShiCoroutine = StartCoroutine(dingShi());
    }
 
 
    private void OnEnable()
    {
     
    }
  
    IEnumerator dingShi()
    {
        while (faDong)
        {
            
            // The wait comes first, so the first tick happens one second after start, and faDong
            // is only checked between ticks.
            yield return new WaitForSeconds(1f);
            string qianMian = timeCount.ToString();
            if (timeCount < 10)
            {

                qianMian = "0" + qianMian;
            }

            if (timeCount > 0)
            {

                timeCount += Factor;
            }
            else {
                timeCount = maxTimeCount;
            }

            if (oneSecondPassAct != null) oneSecondPassAct();

            if (PELROBEXShiMingTool.isYouKe() || (!PELROBEXUserInfoModel.getChengNian()))
            {

                int leftTime = PELROBEXShiMingTool.getLeftGameTime();

                Debug.LogError("leftTime = " + leftTime);

                // The reminder fires only when today's total minutes equal exactly 30, or 1 for
                // the test account. XLUserInfo's flag keeps it from repeating.
                int tiXingTime = 30;
                if (PELROBEXUserInfoModel.isCeShiZhangHao())
                {
                    tiXingTime = 1;
                }

                if ((PELROBEXShiMingTool.getToDayYouXiShiChang() == tiXingTime))
                {
                    if (XLUserInfo.getRemaindOfThirtyMinutes())
                    {
                        string WenAn1 = "未成年人";

                        if (PELROBEXShiMingTool.isYouKe())
                        {
                            WenAn1 = "游客";
                        }
                        int maxTime = PELROBEXUserInfoModel.getMaxGameTime();
                        string WenAn = "您是" + WenAn1 + ",按照相关规定,您今日只能使用" + maxTime + "分钟游戏。目前累计时间" + 30 + "分钟。";
                        Debug.LogError("ttttttttttttttttttttttttttttttttttttttttttttttt - 弹出强制退出");
                        XLUserInfo.setRemaindOfThirtyMinutes(false);
                    }
                }

                // leftTime is getFakeMaxGameTime minus today's minutes. At zero or below the loop
                // ends after this tick.
                if ((leftTime <= 0))
                {
                    PELROBEXDingShi.faDong = false;
                    Debug.LogError("ttttttttttttttttttttttttttttttttttttttttttttttt - 弹出强制退出");
                }

            }
        }

    }



    /// <summary>
    /// Builds the forced-logout text from getMaxGameTime and names the player as a guest or a
    /// minor.
    /// </summary>
    public static string getWenAn_qianZhiXiaXian()
    {

        string maxTime = PELROBEXUserInfoModel.getMaxGameTime() + "";
        string WenAn1 = "未成年人";

        if (PELROBEXShiMingTool.isYouKe())
        {
            WenAn1 = "游客";
        }
        string WenAn = "您是" + WenAn1 + ", 按照相关规定,您今日只能使用" + maxTime + "分钟游戏,已经强制下线。";

        return WenAn;
    }

    public  void stopDingShi()
    {
        if (dingShiCoroutine != null)
        {
            StopCoroutine(dingShiCoroutine);
            dingShiCoroutine = null;
        }
    }
    /// <summary>
    /// Unlike exiteGame, this skips PELROBEXUserInfoModel.Exied and expects the main camera to
    /// carry this component.
    /// </summary>
    public static void fakeExite()
    {
        PELROBEXUserInfo.saveData();
        PELROBEXShiMingTool.saveTime();

        PELROBEXUserInfo.saveJsonData();
        PELROBEXUserInfo.Exiet();

        Camera.main.gameObject.GetComponent<PELROBEXDingShi>().stopDingShi();
    }

    public static void exiteGame()
    {
        PELROBEXUserInfo.saveData();
        PELROBEXShiMingTool.saveTime();

        PELROBEXUserInfo.saveJsonData();

        PELROBEXUserInfoModel.Exied();
        PELROBEXUserInfo.Exiet();

        // Guarded because the main camera may not have this component.
        if (Camera.main.gameObject.GetComponent<PELROBEXDingShi>() != null)
        {
            Camera.main.gameObject.GetComponent<PELROBEXDingShi>().stopDingShi();
        }

        
    }

}
