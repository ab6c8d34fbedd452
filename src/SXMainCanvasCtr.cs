/*
 * Main canvas controller: Awake stores the instance in ins, and Start hooks the shop button so it
 * activates the shop panel. GetUserInfo requests the user's data and shows a success or failure
 * message.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 主画布控制器  必须单例
/// </summary>
public class SXMainCanvasCtr : MonoBehaviour
{
    public static SXMainCanvasCtr ins;

    public SXShopCtr shopPanelCtr;

    public Button openShopBtn;

    private void Awake()
    {
        ins = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        openShopBtn.onClick.AddListener(() =>
        {
            OpenShopBtnClicked();
        });
    }

    #region 主面板按钮方法

    private void OpenShopBtnClicked()
    {
        shopPanelCtr.gameObject.SetActive(true); 
    }

    #endregion


    #region 网络请求



    /// <summary>
    /// 获取用户信息
    /// </summary>
    public static void GetUserInfo()
    {
        SXNetCtr.GetUserInfo((webReq) =>
        {
            Debug.LogError("webReq_Rigiste = "+webReq);
            // Connection or HTTP errors stop here with a network error message, so the body is
            // parsed only on success.
            if (webReq.isNetworkError || webReq.isHttpError)
            {
                Debug.LogError("请求错误");
                XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0);

            }
            else
            {
                Debug.LogError("请求成功 - "+webReq.downloadHandler.text);

                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(webReq.downloadHandler.text);
               
                string msg = "";


                Debug.LogError("msg = " + msg);
                // A status of "0" counts as success, and any other status shows the failure
                // message.
                if (jsonData["status"].ToString().CompareTo("0") == 0)
                {
                    msg = $"获取信息成功";

                    // The (int) casts need coins and props to be JSON integers, and the values are
                    // only read into locals.
                    int coins = (int)jsonData["content"]["coins"];   //金币
                    int props = (int)jsonData["content"]["props"];    //道具

                  
                }
                else
                { 
                    msg = $"获取信息失败";
                }

                XUIMidMsg.Instance.ShowMsg(msg, Color.white, 0);
            }

        });
    }



    #endregion
}
