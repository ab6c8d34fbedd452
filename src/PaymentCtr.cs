/*
 * Forwards purchase and login results to the shop panel, and treats a login failure the same as a
 * failed purchase. The static getters call Java methods of the same names on the current Android
 * activity, so they work only on Android.
 */
using UnityEngine;

public class PaymentCtr : MonoBehaviour
{

    public static PaymentCtr ins = null;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Awake()
    {
        ins = this;
    }
    public void BuySucCallBack()
    {

        
        Debug.LogError("BuySucCallBack()");
        SXMainCanvasCtr.ins.shopPanelCtr.BuySucCallBack();

    }

    public void BuyFailCallBack()
    {

        Debug.LogError("BuyFailCallBack()");
        SXMainCanvasCtr.ins.shopPanelCtr.BuyFailCallBack();
    }

    public void LoginFailCallBack()
    {

        Debug.LogError("LoginFailCallBack()");
        SXMainCanvasCtr.ins.shopPanelCtr.BuyFailCallBack();
    }


    public static string GetUID()
    {
        // Each call creates a new AndroidJavaClass and looks up currentActivity again.
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<string>("GetUID");
    }

    public static string GetToken()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<string>("GetToken");
    }

    public static string GetPlatformIdentity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<string>("GetPlatformIdentity");
    }

}
