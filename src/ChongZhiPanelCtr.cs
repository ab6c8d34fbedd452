/*
 * Drives a purchase confirmation panel. A caller first calls refreshSelf to set the price and
 * prompt. The confirm button then runs chongZhi, which either reports a swap, shows a refusal
 * message, or records the amount through PELROBEXShiMingTool and reports success. AllowRecharge
 * passes the outcome from chongZhi to the result button. The result button uses it once to invoke
 * chongZhiResultAct(0), then hides both panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChongZhiPanelCtr : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points to whichever instance woke most recently.
    /// </summary>
    public static ChongZhiPanelCtr share;
    public Text descriptionText;
    public Button quXiaoChongZhiButtton;
    public Button queRenChongZhiButton;
    public GameObject chongZhiJieGuoTiShiPanel;
    public System.Action<int> chongZhiResultAct;
    public Button resultButton;
    public Text chongZhiJieGuoTiShiResultText;
    /// <summary>
    /// Amount charged on confirm. refreshSelf sets it to price for currency purchases and to 0 for
    /// swaps.
    /// </summary>
    private int currentChongZhiJinE_RMB;
    /// <summary>
    /// When true, a successful charge hides the panel directly instead of opening the result panel.
    /// Start resets it to false.
    /// </summary>
    public bool doNotShowResult = false; 
    /// <summary>
    /// Set only by a successful purchase or swap and cleared by the result button, so each success
    /// triggers chongZhiResultAct at most once.
    /// </summary>
    public bool AllowRecharge;

    void Awake()
    {
        share = this;
    }

    // Start is called before the first frame update
    void Start()
    {

        quXiaoChongZhiButtton.onClick.AddListener(() => { 
        
            quXiaoChongZhiButttonClicked();
        });

        queRenChongZhiButton.onClick.AddListener(() => { 
        
           queRenChongZhiButtonClicekd();
        });
        resultButton.onClick.AddListener(() => 
        { 
            Debug.LogError("请刷新金币数量");
        
            // Dismissing a refusal message only closes the panels; the callback fires only after a
            // success.
            if (AllowRecharge)
            {
                AllowRecharge = false;
                if (chongZhiResultAct != null) { 
                
                    chongZhiResultAct(0);
                }
            }

            chongZhiJieGuoTiShiPanel.SetActive(false);
            this.gameObject.SetActive(false);
        
        });
        doNotShowResult = false;
    }

    private bool _isCurrency = true;
    /// <summary>
    /// Must run before the confirm button is pressed, because chongZhi reads the _isCurrency and
    /// amount set here. For example, refreshSelf(6) stores 6 and prompts for 6 yuan, while
    /// refreshSelf(100, isCurrency: false) stores 0 and uses danWei as the unit.
    /// </summary>
    public void refreshSelf(int price,string eWaiStr = "",bool isCurrency = true,string danWei = "颗砖石")
    {
        _isCurrency = isCurrency;

        if (isCurrency)
        {
            currentChongZhiJinE_RMB = price;
            descriptionText.text = "是否确认充值" + price + "元获得该物品？" + eWaiStr + "(评审版不会真实扣费)";
        }
        else {
            currentChongZhiJinE_RMB = 0;
            descriptionText.text = "是否使用" + price + danWei + "交换该物品？" + eWaiStr;
        }
        Debug.LogError("descriptionText.text = " + descriptionText.text);
    }

    /// <summary>
    /// Checks run in this order: the swap short-circuit, guest refusal, getAge() below 8, the 50
    /// per-transaction cap for non-adults whose getAge() is 9, then the monthly limit. Only the
    /// last step saves money through addChongZhiJinE2.
    /// </summary>
    private void chongZhi(int jinE)
    {
        if (!_isCurrency)
        {

            chongZhiJieGuoTiShiPanel.SetActive(true);
            chongZhiJieGuoTiShiResultText.text = "交换成功";
            AllowRecharge = true;
            return;
        }

        if (PELROBEXShiMingTool.isYouKe())
        {
            chongZhiJieGuoTiShiResultText.text = getChongZhiXianZhiWenAn();
            chongZhiJieGuoTiShiPanel.SetActive(true);
            return;
        }

        if (PELROBEXUserInfoModel.getAge() < 8)
        {
            chongZhiJieGuoTiShiResultText.text = getChongZhiXianZhiWenAn();
            chongZhiJieGuoTiShiPanel.SetActive(true);
            return;
        }


        if (!PELROBEXUserInfoModel.getChengNian())
        {

            if (PELROBEXUserInfoModel.getAge() == 9)
            {

                // For example, with getAge() 9 a jinE of 60 is refused here, while 50 goes on to
                // the monthly check.
                if (jinE > 50)
                {
                    chongZhiJieGuoTiShiResultText.text = "您当前已满8-16岁,根据相关规定:单次充值不得超过50元人民币，每月充值不能超过200元人民币。";
                    chongZhiJieGuoTiShiPanel.SetActive(true);
                    return;
                }
            }
        }


        
        // addChongZhiJinE only tests the monthly limit, and addChongZhiJinE2 saves the new sum, so
        // the two calls must stay in this order.
        if (PELROBEXShiMingTool.addChongZhiJinE(currentChongZhiJinE_RMB))
        {
            PELROBEXShiMingTool.addChongZhiJinE2(currentChongZhiJinE_RMB);
            AllowRecharge = true;

            if (doNotShowResult)
            {
                Debug.LogError("doNotShowResult == true");
                this.gameObject.SetActive(false);
            }
            else {
                Debug.LogError("doNotShowResult == false");
                chongZhiJieGuoTiShiPanel.SetActive(true);
                chongZhiJieGuoTiShiResultText.text = "充值成功";
            }
        }
        else {
            chongZhiJieGuoTiShiResultText.text = getChongZhiXianZhiWenAn();
            chongZhiJieGuoTiShiPanel.SetActive(true);
        }

    }

    private void backButtonClicked() { 
    
        Debug.LogError("backButtonClicked()");
        this.chongZhiJieGuoTiShiPanel.SetActive(false);
    }


    public void quXiaoChongZhiButttonClicked() { 
    
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Builds the refusal text. Guests and getAge() 7 get fixed sentences, and getAge() 9 and 17
    /// get caps of 50 and 100 plus the monthly limit. Any other age leaves the age and amount parts
    /// empty.
    /// </summary>
    public static string getChongZhiXianZhiWenAn()
    {

        if (PELROBEXUserInfoModel.isYouKe)
        {
            return "您当前是游客,按照相关规定,不能充值";
        }

        int age = PELROBEXUserInfoModel.getAge();

        if (age == 7)
        {
            return "您当前是8岁以下,按照有关规定,不能充值";
        }
        string wenan1 = "您当前已满";
        string ageStr = string.Empty;
        string currentChongZhiJinE = string.Empty;
        string xianZhi_Month = string.Empty;
        string wenan2 = "岁, 根据相关规定；单次充值不得超过";
        string wenan3 = "元人民币，每月充值不能超过";
        string wenan4 = "元人民币。";

        if (age == 9)
        {
            ageStr = "8-16";
            currentChongZhiJinE = 50 + "";
            xianZhi_Month = PELROBEXUserInfoModel.getJinEXianZhi_Month() + "";
        }
        else if (age == 17)
        {

            ageStr = "16-18";
            currentChongZhiJinE = 100 + "";

            xianZhi_Month = PELROBEXUserInfoModel.getJinEXianZhi_Month() + "";
        }
        return wenan1 + ageStr + wenan2 + currentChongZhiJinE + wenan3 + xianZhi_Month + wenan4;
    }

    public void queRenChongZhiButtonClicekd()
    {
        chongZhi(this.currentChongZhiJinE_RMB);
    }
}
