/*
 * Controls a notice panel: the confirm button hides itself and the panel, and the exit button
 * saves data and quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class QiangZhiTUiChuPanelCtr : MonoBehaviour
{
    public static QiangZhiTUiChuPanelCtr share;


    public Button queDingBtn;
    public Text tiShiNeiRongText;

    public Button exitBtn;   //退出按钮

    void Awake()
    {
        share = this;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        queDingBtn.onClick.AddListener(() =>
        {
            confirmBtnClicked();
        });

        
        exitBtn.onClick.AddListener(() =>
        {
            exitBtnClicked();
        });
    }


    private void exitBtnClicked()
    {
        Debug.LogError(" QiangZhiTUiChuPanelCtr - queDingBtnClicked");
        // Saving runs before Application.Quit, so the data is written before the player shuts
        // down.
        XLDingShiCtr.SaveData();
        Application.Quit();
    }

    private void confirmBtnClicked()
    {
        queDingBtn.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
