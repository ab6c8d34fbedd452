/*
 * Builds form requests for the user service and posts them through LJFWL.Instance.LinPost, which
 * hands each UnityWebRequest back to the caller's callback. Each request starts from
 * PELROBEXUserInfoModel.getBaseInfoDic and then adds the user name, any amount and the platform
 * identity from PaymentCtr. WebReqCallBack_GetUserInfo is a ready-made callback that only reports
 * success or failure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;

using LitJson;

/// <summary>
/// 网络数据控制器
/// </summary>
public class SXNetCtr : MonoBehaviour
{
    /// <summary>
    /// The server address comes from the SX_SERVER_URL environment variable when it is set, and
    /// otherwise from the built-in fallback. Endpoint paths are appended to it.
    /// </summary>
    private static readonly string baseUrl = Environment.GetEnvironmentVariable("SX_SERVER_URL") ?? "http://203.0.113.10:8101";

    // Start is called before the first frame update
    void Start()
    {}


    #region Get方法提交

    /// <summary>
    /// Makes the same checks as the callback in SXMainCanvasCtr.GetUserInfo: transport or HTTP
    /// errors show a network error, and otherwise a status of "0" means success.
    /// </summary>
    public static void WebReqCallBack_GetUserInfo(UnityWebRequest webReq)
    {
        Debug.LogError("webReq_Rigiste = " + webReq);
        if (webReq.isNetworkError || webReq.isHttpError)
        {
            Debug.LogError("请求错误");
            XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0);

        }
        else
        {
            Debug.LogError("请求成功 - " + webReq.downloadHandler.text);

            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(webReq.downloadHandler.text);

            string msg = "";


            Debug.LogError("msg = " + msg);
            if (jsonData["status"].ToString().CompareTo("0") == 0)
            {
                msg = $"获取信息成功";

                
            }
            else
            {
                msg = $"获取信息失败";
            }

            XUIMidMsg.Instance.ShowMsg(msg, Color.white, 0);
        }
    }



    /// <summary>
    /// 获取用户信息
    /// </summary>
    public static void GetUserInfo(Action<UnityWebRequest> callBackAct)
    {
        
        Debug.LogError("GetUserInfo()");
        string t_userName = PELROBEXUserInfoModel.userName;
        Debug.LogError("输入的用户名是:" + t_userName);


        Dictionary<string, string> dic = PELROBEXUserInfoModel.getBaseInfoDic();


        // Dictionary.Add throws ArgumentException if the base dictionary already holds a key being
        // added, so the base info must not include uname, num or PlatformID.
        dic.Add("uname", t_userName);

        dic.Add("PlatformID", PaymentCtr.GetPlatformIdentity());

        string url = baseUrl + "/api/user/get";


        LJFWL.Instance.LinPost(url,callBackAct, dic);

    }


    /// <summary>
    /// 增加金币数量
    /// </summary>
    public static void InCreaseCoinAmount(Action<UnityWebRequest> callBackAct,int coinAmount)
    {

        Debug.LogError("InCreaseCoinAmount");
        string t_userName = PELROBEXUserInfoModel.userName;
        Debug.LogError("输入的用户名是:" + t_userName);


        Dictionary<string, string> dic = PELROBEXUserInfoModel.getBaseInfoDic();


        dic.Add("uname", t_userName);
        // The amount is sent as its decimal string, so for example 50 becomes "50".
        dic.Add("num", coinAmount.ToString());
        dic.Add("PlatformID", PaymentCtr.GetPlatformIdentity());

        string url = baseUrl + "/api/user/addCoins";


        LJFWL.Instance.LinPost(url, callBackAct, dic);
    }


    /// <summary>
    /// 增加心心数量
    /// </summary>
    public static void InCreaseXinXinAmount(Action<UnityWebRequest> callBackAct, int xinXinAmount)
    {

        Debug.LogError("InCreaseXinXinAmount");
        string t_userName = PELROBEXUserInfoModel.userName;
        Debug.LogError("输入的用户名是:" + t_userName);


        Dictionary<string, string> dic = PELROBEXUserInfoModel.getBaseInfoDic();


        dic.Add("uname", t_userName);
        dic.Add("num", xinXinAmount.ToString());
        dic.Add("PlatformID", PaymentCtr.GetPlatformIdentity());

        // Uses the same form as InCreaseCoinAmount, and only the endpoint path differs.
        string url = baseUrl + "/api/user/addProps";


        LJFWL.Instance.LinPost(url, callBackAct, dic);
    }

    #endregion








}
