using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 进度条控制  创建于2019-6-17
/// </summary>
public class LInJinDuViewCtr : MonoBehaviour
{

    public Image jinDuImg;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// 值从0-100 。   内部会fillAmount = 值/100
    /// </summary>
    public void setJinDu(int value)
    {
        // Dividing by 100.0f keeps the math in float, so 45 gives 0.45 rather than 0.
        float biLi = value / 100.0f;

        jinDuImg.fillAmount = biLi;
    }
    public void setJinDu(float biLi)
    {
        jinDuImg.fillAmount = biLi;

        // The cast truncates, so 0.999 shows as 99%.
        var result = (int)(biLi * 100.0f);

        GetComponentInChildren<Text>().text = result.ToString() + "%";
    }
}
