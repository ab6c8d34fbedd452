using UnityEngine.UI;
using UnityEngine;

public class XLLoginTiShi : MonoBehaviour
{

    public Text tiShiNeiRongText;
    public Button queDingBtn;

    // Start is called before the first frame update
    void Start()
    {
        queDingBtn.onClick.AddListener(() =>
        {
            queDingBtnClicked();
        });
    }

    void queDingBtnClicked()
    {
        // Only hides the panel. Start runs once, so showing it again adds no second listener.
        gameObject.SetActive(false);
    }
}
