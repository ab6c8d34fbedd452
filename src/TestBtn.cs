using UnityEngine;

public class TestBtn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Logs only the object's name, to check which button fired.
    /// </summary>
    public void btnClicked() { 
    
        Debug.LogError("gameObject.name = " + this.gameObject.name);
    }


}
