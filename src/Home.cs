using UnityEngine;

public class Home : UnityEngine.MonoBehaviour
{
    private void Start()
    {
        MusicController.Music.BG_menu();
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
