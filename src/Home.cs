/*
 * Starts the background music when the scene begins and quits the application as soon as the
 * Escape key is pressed.
 */
using UnityEngine;

public class Home : MonoBehaviour
{
    private void Start()
    {
        PELROBEXPlayMusic.instance.playBGMusic();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.ExitOK();
        }
    }

    public void ExitOK()
    {
        Application.Quit();
    }
}
