/*
 * Runs a fake loading bar that rises by 10 percent per step up to 100, then hides the panel one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QiDongPanelCtr : MonoBehaviour {
		public Text baiFenBiText;
		public LInJinDuViewCtr jinDuCtr;
		int time = 0;
		float speed = 0.5f;
		void Start () {
			StartCoroutine (DingShi());
		}
		public void qiDongWanCheng(){
			Debug.LogError ("启动完成");
			this.gameObject.SetActive (false);
		}
	

		IEnumerator DingShi(){
			while(time < 100){
				yield return new WaitForSeconds (speed);
			// The wait shrinks by 0.2 s per step: 0.5, 0.3, 0.1, and from then on it is negative,
			// so the rest of the steps advance about one per frame.
			speed -= 0.2f;
			time +=10;
			baiFenBiText.text = time.ToString () + "%";
			jinDuCtr.setJinDu(time);
			if (time == 100) {
					StartCoroutine (TuiChu ());
			}
		}
		}

	IEnumerator TuiChu(){
		yield return new WaitForSeconds (1f);
		qiDongWanCheng();
	}
	}
