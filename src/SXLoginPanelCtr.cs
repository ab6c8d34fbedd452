/*
 * Login panel controller that publishes itself as ins in Awake. On Start it wires one button to
 * show the privacy panel and another to hide it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录面板控制器
/// </summary>
public class SXLoginPanelCtr : MonoBehaviour
{
    public static SXLoginPanelCtr ins;
    

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }



    private void Awake()
    {
        ins = this;
    }
    private void Init()
    {
        //隐私   
        privacyPanelBackBtn.onClick.AddListener(()=> {
            privacyPanel.SetActive(false);
        });
        
        privacyPanelBtn.onClick.AddListener(() => {
            privacyPanel.SetActive(true);
        });
    }
  
    public GameObject privacyPanel;
    public Button privacyPanelBackBtn;
    public Button privacyPanelBtn;
}
