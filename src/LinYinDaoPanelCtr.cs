/*
 * Cuts a circular highlight over the first target image when the guide panel starts, and moves an
 * arrow image to a given world position.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinYinDaoPanelCtr : MonoBehaviour {
	
	public Image jianTouImg;
	public Image[] allTargetImgs;
	public MutiRect m_mutiRect{
		// Looks up the component again on each access, so it always reflects the MutiRect
		// currently on this object.
		get{ 	return GetComponent<MutiRect> ();
		}
	}
	int m_GuideIndex;
	void Start () {
		m_GuideIndex = 0;
		float maxWidth =GetComponent<RectTransform>().rect.width ;
		float maxHigth = GetComponent<RectTransform>().rect.height ;
		m_mutiRect.gameObject.SetActive (true);
		// The MutiRect is disabled while its shapes are cleared and rebuilt, then enabled again at
		// the end of Start.
		m_mutiRect.enabled = false;
		m_mutiRect.Clear ();
		Rect rect = new Rect ();
		RectTransform rectTs = allTargetImgs [m_GuideIndex].GetComponent<RectTransform> ();
		// Converts to a fraction of the panel size: anchorMin 0.5 and offsetMin -100 on a
		// 1000-wide panel give 0.5 + (-100/1000) = 0.4.
		rect.x = rectTs.anchorMin.x + rectTs.offsetMin.x / maxWidth;

		rect.y =rectTs.anchorMin.y + rectTs.offsetMin.y /maxHigth;

		rect.width = rectTs.rect.width/ maxWidth;
		rect.height = rectTs.rect.height / maxHigth;
		m_mutiRect.AddCircle (rect.center ,0.1f);
		m_mutiRect.enabled = true;
	}
	void Update () {
		
	}
	public void pointTo(Vector2 p){
		jianTouImg.transform.position = p;
	}
}
