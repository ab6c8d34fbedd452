/*
 * Mirrors a privacy agreement toggle into PlayerPrefs under privacyKey and into the static agreed
 * flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class SXPrivacyPolicy : MonoBehaviour
{

    public static string privacyKey = "AgreedPrivacyToggle";

    public Toggle privacyToggle;
    
    public static bool agreed;

     void Start()
    {
        // The listener is registered before Refresh sets isOn, so a change that Refresh makes also
        // updates agreed. A missing key reads as 0 and leaves the toggle off.
        Init();
        Refresh();
    }
    void Refresh()
    {
        if(PlayerPrefs.GetInt(privacyKey) == 1)
            privacyToggle.isOn = true;
        else
            privacyToggle.isOn = false;
    }

    void Init()
    {


        //  隐私协议打勾状态监听
        privacyToggle.onValueChanged.AddListener((bool value) => {
            agreed = value;

            if (agreed)
            {
                Debug.Log("agree == true");
                PlayerPrefs.SetInt(privacyKey,1);

            }
            
            else 
            {
                Debug.Log("agree == false");
                PlayerPrefs.SetInt(privacyKey,0);
            }

        });


    }


}
