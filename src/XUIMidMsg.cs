using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 屏幕中间的提示消息
/// </summary>
public class XUIMidMsg : MonoBehaviour
{
    public static XUIMidMsg Instance;

    public Text msgText;

    void Awake()
    {
        Instance = this;
    }

    public void ShowMsg(string msg, Color color, float time)
    {
        Debug.LogError("XUIMidMsg - " + msg);
        msgText.text = msg;
        msgText.color = color;
    }
}
