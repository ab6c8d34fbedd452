using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 隐私面板控制器
/// </summary>
public class SXPrivacyTextPanelCtr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Public so it can be wired to a button's OnClick in the Inspector.
    /// </summary>
    public void BackBtnClicked()
    {

        gameObject.SetActive(false);
    }

}
