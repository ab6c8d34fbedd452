/*
 * Fills loadbar by about 1/120 per frame for 120 frames, so a bar that starts empty ends full,
 * then loads HomeScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


    public class LoadWaiting : MonoBehaviour
    {
        public Image loadbar;

        private IEnumerator Start()
        {
            int i = 0;
            while (i < 120)
            {
                loadbar.fillAmount += 0.008333334f;
                yield return new WaitForEndOfFrame();
                i++;
            }
            Application.LoadLevel("HomeScene");
        }
    }
