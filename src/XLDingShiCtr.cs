/*
 * Runs a looping countdown display and, once per second, checks play-time rules for guests and
 * minors. It starts its coroutine from Start, stays alive across scenes as the first instance, and
 * shows the forced-exit panel for the 30-minute reminder, used-up daily time, or night hours. The
 * static helpers save data and stop the timer on exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XLDingShiCtr : MonoBehaviour {
	public static XLDingShiCtr share;
	public Text timeText;
	 public Text yaoCaoTimeText;
	//强制退出面板
		public QiangZhiTUiChuPanelCtr qtCtr;
	public Canvas dontDesdroyCanvas;
	
	public int maxTimeCount = 30;

	public int Factor = -1;
	public static DateTime startGameTime;
	static int timeCount = 0;
	public static bool faDong = true;
	Coroutine dingShiCoroutine;
	void Start () {
		// Only the first instance is kept across scene loads; a later copy destroys itself.
		if (share == null) {
			DontDestroyOnLoad (this.gameObject);
		} else if (share != this) {
			Destroy (this.gameObject);
			return;
		}
		share = this;
		Debug.LogError ("XLDingShi - 0");
		faDong = true;
		qiDong ();
	}
	void Awake(){
	}
	public static void refreshStartTime(){
		startGameTime = DateTime.Now;
	}
	public void qiDong(){
		Debug.LogError ("XLDingShi - 1");
		if (timeText) {
			// Shows the starting value at once, before the first one-second tick.
			timeText.text = "00:" +maxTimeCount.ToString ();
		}
		if (yaoCaoTimeText) {
			yaoCaoTimeText.text = "00:" +maxTimeCount.ToString ();
		}
	
		timeCount = maxTimeCount;
		PELROBEXShiMingTool.refreshStartTime ();
		dingShiCoroutine = StartCoroutine (dingShi ());

	}
	void OnEnable(){
	}





	IEnumerator dingShi(){
		Debug.LogError ("XLDingShi - 2");
		while (faDong) {
			yield return new WaitForSeconds (1f);
			// Shows seconds padded to two digits, e.g. 7 shows "00:07" and 30 shows "00:30".
			string miao = timeCount.ToString ()  ;
			if (timeCount < 10) {
				miao = "0" + miao;
			}
			if (timeText) {
				timeText.text = "00:" + miao;
			}
			if (yaoCaoTimeText ) {
				yaoCaoTimeText.text = "00:" + miao;
			}
		
			if (timeCount > 0) {
				// Counts by Factor while above zero; at zero it resets to maxTimeCount, so 30 runs
				// 30, 29, ..., 0, then 30 again.
				timeCount += Factor;
			} else {
				timeCount = maxTimeCount;
			}
			getThisTimeYouXiShiChang ();
			if (PELROBEXShiMingTool.isYouKe () || !PELROBEXUserInfoModel.getChengNian ()) {
				int leftTime = PELROBEXShiMingTool.getLeftGameTime ();
				int tiXingTime = 30;
				if (PELROBEXUserInfoModel.isCeShiZhangHao ()) {
					tiXingTime = 1;
				}
				// Shown once when today's play time equals the reminder value (30, or 1 on a test
				// account) and the reminder flag is set; the flag is cleared right after.
				if (PELROBEXShiMingTool.getToDayYouXiShiChang () == tiXingTime && XLUserInfo.getRemaindOfThirtyMinutes ()) {
					Debug.LogError ("tiXingxxxxxxxxxxxxxxxxxxxxxxxxxx " + tiXingTime);
					string shenFen = "未成年人";

					if (PELROBEXShiMingTool.isYouKe ()) {
						shenFen = "游客";
					}
					int maxCount = PELROBEXUserInfoModel.getMaxGameTime ();
					string wenAn = "您是" + shenFen + ",按照相关规定,您今日只能使用" + maxCount.ToString () + "分钟游戏。目前累计时间" + 30 +"分钟。";
					qtCtr.gameObject.SetActive (true);
					qtCtr.queDingBtn.gameObject.SetActive (true);
					qtCtr.tiShiNeiRongText.text = wenAn;
					XLUserInfo.setRemaindOfThirtyMinutes (false);
				}
				if (leftTime <= 0) {
					PELROBEXDingShi.faDong = false;
					qtCtr.transform.parent.gameObject.SetActive (true);
					qtCtr.gameObject.SetActive (true);
					qtCtr.tiShiNeiRongText.text = getWenAn_qianZhiXiaXian();
				}
				DateTime now = DateTime.Now;
				Debug.LogError("currentHour = " + now.Hour);
				// Hours 22 to 23 and 0 to 7 trigger a forced exit: 23 and 7 match, 8 does not.
				if (now.Hour >= 22 || now.Hour < 8) {
					PELROBEXDingShi.faDong = false;
					qtCtr.transform.parent.gameObject.SetActive (true);
					qtCtr.gameObject.SetActive (true);
					string shenFen = "未成年人";

					if (PELROBEXShiMingTool.isYouKe ())
					{
						shenFen = "游客";
					}
				qtCtr.tiShiNeiRongText.text = "您是"+ shenFen +",按照有关规定，每日22点至次日8点，无法使用游戏。已经强制下线。";
					qtCtr.exitBtn.gameObject.SetActive (true);
					qtCtr.queDingBtn.gameObject.SetActive (false);
				}
			}



		}
	}
	public static int getThisTimeYouXiShiChang(){
		// Year 1 is the default DateTime, meaning refreshStartTime has not been called, so the
		// result is 0.
		if(startGameTime.Year == 1){
			return 0;
		}
		DateTime thisTime = DateTime.Now;

		TimeSpan span = thisTime - startGameTime;
		// Whole minutes of play: 1 day, 2 hours, 5 minutes gives 1440 + 120 + 5 = 1565.
		int jianGe = span.Days * 24 * 60+ span.Hours * 60 + span.Minutes;
		Debug.LogError("thisTime2 - jianGe = " +jianGe);
		return jianGe;




	}
	public static string getWenAn_qianZhiXiaXian(){
		int maxCount = PELROBEXUserInfoModel.getMaxGameTime();
		string wenAn = "您是未成年人, 按照有关规定,您今日只能使用" + maxCount.ToString ()+"分钟游戏,已经强制下线。";
		return wenAn;

	}
	public void stopDingShi ()
	{
		if (dingShiCoroutine != null) {
			StopCoroutine (dingShiCoroutine);
			dingShiCoroutine = null;
		}
	}
	/// <summary>
	/// Saves user data, time and JSON, then calls Exiet and stops this instance's timer; share must
	/// already be set.
	/// </summary>
	public static void fakeExite(){
		PELROBEXUserInfo.saveData();
		PELROBEXShiMingTool.saveTime ();
		PELROBEXUserInfo.saveJsonData ();
		// Unlike exiteGame this does not call PELROBEXUserInfoModel.Exied.
		PELROBEXUserInfo.Exiet ();
		XLDingShiCtr.share.stopDingShi ();

	}
	public static void exiteGame(){
		PELROBEXUserInfo.saveData();
		PELROBEXShiMingTool.saveTime ();
		PELROBEXUserInfo.saveJsonData ();
		PELROBEXUserInfoModel.Exied ();
		PELROBEXUserInfo.Exiet ();
		XLDingShiCtr.share.stopDingShi ();
	}
	public static void SaveData(){
		PELROBEXUserInfo.saveData();
		PELROBEXShiMingTool.saveTime ();
		PELROBEXUserInfo.saveJsonData ();
	}
	/// <summary>
	/// Saves user data whenever the app goes to the background; returning to the foreground only
	/// logs.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		Debug.LogError ("进入后台");
		if(pause){
			Debug.Log("进入后台");
			SaveData();
		}else{
			Debug.Log("进入前台");
		}
	}

}
