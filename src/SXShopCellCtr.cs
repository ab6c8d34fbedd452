using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店cell的控制器
/// </summary>
public class SXShopCellCtr : MonoBehaviour
{
    public OnClickedDelegate OnClicked;  //此cell被点击了的委托

    public Text targetItemAmountText;   //目标想换的物品数量
    public Text priceText;  //商品显示价格

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            BtnClicked();
           
        }
        );
    }

    void Init()
    {
       
    }

    /// <summary>
    /// 按钮被点击的方法
    /// </summary>
    void BtnClicked()
    {
        // Sends the sibling index, so reordering cells changes the index the handler receives. An
        // unassigned OnClicked throws.
        OnClicked(transform.GetSiblingIndex());
    }
}
