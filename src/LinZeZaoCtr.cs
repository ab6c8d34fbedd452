/*
 * Drives a tutorial mask that highlights one button through shader properties on this object's
 * Image material. A guided step either copies a real button onto the mask (copyButton, copyUI) or
 * picks one of the fixed buttons, then refreshSelf centres the hole on Target and aims the
 * animated pointer at it. Each refresh starts the hole at least as large as the distance to the
 * farthest canvas corner, and Update shrinks it each frame toward the target radius. Clicking the
 * copy destroys it and runs copedButtonAct, immediately or after a delay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LinZeZaoCtr : MonoBehaviour {
	/// <summary>
	/// Queue of buttons that the parameterless copyButton copies one at a time, front first.
	/// </summary>
	public List<Button> allDaiBtns;
	public Action copedButtonAct;
	public Button btn1;
	public Button btn2;
	public Button btn3;
	public Button fengYunBtn;
	public Button fengGuBtn;
	public Button fengYiBtn;
	public Button zbBtn ;
	public Button qiangHuaBtn;
	public Button heChengBtn;
	public Button baoGuoBtn;

	public Sprite guoFanYuImg;
	public Sprite siMaXaingRuImg;
	public Sprite lieYuKouImg;
	public Sprite suMangShenImg;
	public Sprite wuImg;

	public LinDirection pointDirectio;
	public Image pointImg;
	public Button Target;
	public Canvas canvas;
	Vector4 _center;
	float _radius;
	Material _material;
	float _currentRadius;
	public List<Button> allBtns;
	Vector3[] _corners = new Vector3[4];

	/// <summary>
	/// Approximate time in seconds that SmoothDamp takes to shrink the hole from its current radius
	/// to _radius.
	/// </summary>
	float _shrinkTime = 0.5f;
	Vector2 WorldToCanvasPos(RectTransform targetRT, Vector3 world)
	{
		Vector2 screenPos;
		// Passes the point as the screen position argument and uses the Camera component on the
		// canvas object, returning coordinates local to targetRT.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(targetRT,world, canvas.GetComponent<Camera>(), out screenPos);
		return screenPos;
	}
	public void pointTo(Transform trans){
	}
	bool isAnimate;
	DG.Tweening.Sequence _nextRewardSeq1;
	Tweener tweenPath;
	
	public void startPointImgAnimate(){
		
		if (isAnimate) {
			return;
		}
		stopPointImgAnimate();
		// Two-point path: index 1 is the current position and index 0 lies 50 units away on the
		// side given by pointDirectio.
		Vector3 [] allVecs = new Vector3[2];
		if(pointDirectio == LinDirection.shang){
			allVecs[1] = pointImg.GetComponent<RectTransform> ().localPosition;
			allVecs[0] =allVecs[1] + new Vector3(0,50,0);
		} else if(pointDirectio == LinDirection.you){
			allVecs[1] =pointImg.GetComponent<RectTransform> ().localPosition;
			allVecs[0] = allVecs[1] + new Vector3(50,0,0);
		} else if(pointDirectio == LinDirection.xia){
			allVecs[1] =pointImg.GetComponent<RectTransform> ().localPosition;
			allVecs[0] = allVecs[1] + new Vector3(0,-50,0);
		} else if(pointDirectio == LinDirection.zuo){
			allVecs[1] =pointImg.GetComponent<RectTransform> ().localPosition;
			allVecs[0] = allVecs[1] + new Vector3(-50,0,0);
		}
		
		
		// Moves linearly along the two points over 1 second and loops forever (-1), until
		// stopPointImgAnimate kills it.
		tweenPath =pointImg.GetComponent<RectTransform> ().DOLocalPath(allVecs, 1	, PathType.Linear, PathMode.Full3D,10).SetLoops (-1);
		
		
		
		
		tweenPath .onComplete = () => {
		};
	}
	public void stopPointImgAnimate(){
		Component com = pointImg.GetComponent<RectTransform> ();
		// Kills the stored path tween and any other tweens on the pointer, so a new path does not
		// run alongside an old one.
		tweenPath.Kill(false);
		com.DOKill (false);
		com.GetComponent<RectTransform> ().DOKill (false);
		isAnimate = false;
	}
	public void pointTo(Vector2 pos ,LinDirection direction = LinDirection.shang , int offset = -1,float offsetX = 0f , float offsetY = 0f){
		if (pointImg == null) {
			return;
		}
		Vector2 rect = pointImg.GetComponent<RectTransform>().rect.size;
		float centerX = pos.x ;
		float centerY = pos.y;
		// Gap between the pointer and the target; an offset other than -1 replaces the default 50.
		float maxWidth = 50;

		if (offset != -1) {
			maxWidth = offset;
		}
		if(direction == LinDirection.shang){
			pointImg.transform.localEulerAngles = new Vector3(0,0,0);
			// Places the pointer above the target by its own height plus the gap, e.g. pos.y 0,
			// image height 40, gap 50 gives y 90.
			centerY = centerY + rect.y + maxWidth;
		}else if(direction == LinDirection.xia){
			centerY = centerY - rect.y - maxWidth ;
		}else if(direction == LinDirection.zuo){
			centerX = centerX - rect.x - maxWidth;
		}else if(direction == LinDirection.you){
			centerX = centerX + rect.x +maxWidth;
			// Only "shang" and "you" set a rotation (0 and -90 degrees); "xia" and "zuo" keep
			// whatever rotation was last set.
			pointImg.transform.localEulerAngles = new Vector3(0,0,-90);
		}
		if (offsetX != 0) {
			centerX += offsetX;

		}
		if (offsetY != 0) {
			centerY += offsetY;
		}
		pointImg.GetComponent<RectTransform> ().localPosition = new Vector3 (centerX , centerY , 0 );
		startPointImgAnimate ();
	}
	void getCurrentSelectBtn(){


		// Checks btn1, btn2, btn3 in that order and takes the first active one; if none is active,
		// Target keeps its previous value.
		if (btn1.gameObject.activeInHierarchy) {
			Debug.LogError ("get 1");
			Target = btn1;
			return;
		}
		if (btn2.gameObject.activeInHierarchy) {
			Debug.LogError ("get 2");
			Target = btn2;
			return;
		}
		if (btn3.gameObject.activeInHierarchy) {
			Debug.LogError ("get 3");
			Target = btn3;
			return;
		}

	}
	void OnEnable()
	{
	}
	public void setCurrentTarget(Button btn){
		Target = btn;
		Debug.LogError ("setCurrentTarget");

		// Shows only the button equal to Target and hides the other five.
		foreach (var item in getAllBtns()) {
			Debug.LogError ("b = " + item);
			if(item == Target){
				item.gameObject.SetActive(true);
			}else{
				item.gameObject.SetActive(false);
			}
		}
	}

	public void refreshSelf(Vector2 pos ,float width, float height ,bool yuan = true){
		Debug.LogError ("refreshSelf");
		// The hole's final radius is half the given width; SetFloat calls below use the expanded
		// _currentRadius as the starting size.
		_radius = width / 2;
		Vector2 center = pos;
		Debug.LogError ("center = " + center);


		RectTransform rt = this.gameObject.GetComponent<RectTransform> ();
		Vector4 centerVec4 = new Vector4 (center.x,center.y , 0 ,0);
		_material = GetComponent<Image>().material;
		_material.SetVector("_Center", centerVec4);
		RectTransform canvasRT = (RectTransform)canvas.transform;
		if (canvasRT != null)
		{
			//得到屏幕四个角的世界坐标  
			canvasRT.GetWorldCorners(_corners);
			//将最大半径设置为按钮到四个角中最远的距离  
			foreach (Vector3 corner in _corners)
			{
				// _currentRadius becomes the larger of its previous value and the distance to the
				// farthest canvas corner, so the hole starts fully open and never starts smaller
				// than its last size.
				_currentRadius = Mathf.Max(Vector3.Distance(WorldToCanvasPos(rt ,corner), center), _currentRadius);
			}
		}
		if (yuan) {
			
			// A circular hole uses _Slider; otherwise the rectangular hole's SliderX and SliderY
			// are both set to the width.
			_material.SetFloat("_Slider", _currentRadius);
		}else{
			_material.SetFloat("SliderY", width);
			_material.SetFloat("SliderX", width);
		}


	}
	public void refreshSelf( float offsetX = 0 , float offsetY = 0){
		


		// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so indices 0 and 2
		// are opposite corners.
		Target.GetComponent<RectTransform> ().GetWorldCorners (_corners);


		RectTransform targetRT = this.gameObject.GetComponent<RectTransform> ();
		// Radius is half the diagonal in local coordinates, e.g. a 60 by 80 button has a diagonal
		// of 100 and a radius of 50.
		_radius =  Vector2.Distance (WorldToCanvasPos(targetRT,_corners[0]), WorldToCanvasPos(targetRT,_corners[2])) / 2;
		Debug.LogError("banjing = " +_radius);

		// Midpoints of the bottom edge and left edge give the target's world centre.
		float centerX = _corners [0].x + (_corners [3].x - _corners [0].x) / 2;
		float centerY = _corners[0].y + (_corners[1].y-_corners[0].y) / 2;
		Vector3 centerWord = new Vector3(centerX , centerY , 0 );
		Debug.LogError ("centerWord = " + centerWord);



		Vector2 center = 	WorldToCanvasPos(targetRT,centerWord);
		// The pointer is placed around the same local centre used for the hole, using the
		// direction last set by copyButton.
		pointTo ( center,pointDirectio ,-1 , offsetX , offsetY);
		Debug.LogError ("center = " + center);

		Vector3 mWe = Camera.main.WorldToScreenPoint (targetRT.transform.position);
		Debug.LogError ("mW = " + mWe);


		Vector4 centerVec4 = new Vector4 (center.x,center.y , 0 ,0);
		_material = GetComponent<Image>().material;
		_material.SetVector("_Center", centerVec4);
		RectTransform canvasRT = (RectTransform)canvas.transform;
		if (canvasRT != null)
		{
			
			//得到屏幕四个角的世界坐标  
			canvasRT.GetWorldCorners(_corners);
			//将最大半径设置为按钮到四个角中最远的距离  
			foreach (Vector3 corner in _corners)
			{
				_currentRadius = Mathf.Max(Vector3.Distance(WorldToCanvasPos(targetRT ,corner), center), _currentRadius);
			}
		}
		_material.SetFloat("_Slider", _currentRadius);
	}
	void Awake () {
	}

	void Update () {
		// Each frame moves _currentRadius toward _radius; the material is written only when the
		// value actually changes.
		float radius = Mathf.SmoothDamp(_currentRadius, _radius, ref _shrinkVelocity, _shrinkTime);
		if (!Mathf.Approximately(radius, _currentRadius))
		{
			_currentRadius = radius;
			_material.SetFloat("_Slider", _currentRadius);
		}
	}

	void Start () {
	
	}
	public List<Button> getAllBtns(){
		Debug.LogError ("getAllBtns ");
		// Built on first use, or whenever the list is empty, from the three numbered buttons and
		// the three feng buttons.
		if (allBtns == null || allBtns.Count == 0) {
			Debug.LogError ("getAllBtns ");
			allBtns = new List<Button> ();
			allBtns.Add (btn1);
			allBtns.Add (btn2);
			allBtns.Add (btn3);
			allBtns.Add (fengYunBtn);
			allBtns.Add (fengGuBtn);
			allBtns.Add (fengYiBtn);

	
		}
		return allBtns;

	}
	public void copyButton(){
		if(allDaiBtns.Count > 0){
			// Copies the oldest queued button with click forwarding, pointing up with no offset,
			// then removes it from the queue.
			copyButton (allDaiBtns [0] ,true,LinDirection.shang,0,0);
			allDaiBtns.RemoveAt(0);
		}
}
		Button copeBtn;
	public void copyScrollCellBtn(Button btn){
		
	}
	float _shrinkVelocity;
	public float yanChiZhiXing = 0.0f;
	public void setCopedBtnClean(){
		// Makes the copy transparent while it stays clickable.
		Target.GetComponent<Image>().color = new Color (0, 0, 0, 0);
	}
	public void copyButton(Button btn , bool copeAct = true ,LinDirection direction = LinDirection.shang  , 
		float offsetX = 0, float offsetY = 0
		){
		pointDirectio = direction;

			 copeBtn =  btn;
		// The copy is a new object parented to this mask with a Button, RectTransform and Image,
		// and becomes Target.
		GameObject go = new GameObject (btn.gameObject.name);
		go.AddComponent<Button>();
		go.AddComponent<RectTransform>();
		go.AddComponent<Image>();
		go.gameObject.transform.SetParent(this.gameObject.transform,false);
		go.gameObject.SetActive (true);
		Target = go.GetComponent<Button> ();
		if (copeAct) {
			
			// Registered before the cleanup listener, so the original button's onClick runs before
			// copedButtonClicked destroys the copy.
			go.GetComponent<Button> ().onClick.AddListener (() => 
				{
					btn.onClick.Invoke ();
				
				});
		}
		RectTransform targetRt =go.gameObject.GetComponent<RectTransform> ();
		RectTransform oldBtnRt = btn.gameObject.GetComponent<RectTransform> ();
		// Copies world position, scale, size and sprite so the copy sits exactly over the
		// original.
		targetRt.position = oldBtnRt.position;
		targetRt.localScale = oldBtnRt.localScale;
		targetRt.sizeDelta = oldBtnRt.sizeDelta;
		go.GetComponent<Image>().sprite = btn.gameObject.GetComponent<Image>().sprite;
		go.GetComponent<Button> ().onClick.AddListener (() => 
			{
				copedButtonClicked ();
			
			});

	}
	/// <summary>
	/// Like copyButton, but copies no sprite and does not forward clicks to the original; clicking
	/// it only runs copedButtonClicked.
	/// </summary>
	public void copyUI(RectTransform rt ){

		GameObject go = new GameObject (rt.gameObject.name);
		go.AddComponent<Button>();
		go.AddComponent<RectTransform>();
		go.AddComponent<Image>();
		go.gameObject.transform.SetParent(this.gameObject.transform,false);
		go.gameObject.SetActive (true);
		Target = go.GetComponent<Button> ();

		RectTransform targetRt =go.gameObject.GetComponent<RectTransform> ();
		RectTransform oldBtnRt = rt;
		targetRt.position = oldBtnRt.position;
		targetRt.localScale = oldBtnRt.localScale;
		targetRt.sizeDelta = oldBtnRt.sizeDelta;
		go.GetComponent<Button> ().onClick.AddListener (() => 
			{
				copedButtonClicked ();

			});
	}
	public void copedButtonClicked(){
		Debug.LogError ("被拷贝的btn被按下了");
		// The copy is destroyed at once and Target and copeBtn are cleared, so refreshSelf() needs
		// a new Target before it runs again.
		DestroyImmediate (Target.gameObject);
		Target = null;
		copeBtn = null;
		if (copedButtonAct != null) {
			Debug.LogError ("被拷贝的btn被按下了 - ");
			if (yanChiZhiXing > 0) {
				// A positive yanChiZhiXing delays the action by that many seconds; the coroutine
				// then resets it to 0 so later clicks run at once.
				StartCoroutine (yanZhiZhiXingWithTime (yanChiZhiXing));
				return;
			}
			copedButtonAct ();
			return;
		}
		Debug.LogError ("被拷贝的btn被按下了2 - ");
	}
	IEnumerator yanZhiZhiXingWithTime(float time){
		yield return new WaitForSeconds (time);
		copedButtonAct ();
		yanChiZhiXing = 0f;
	}
	void empytyAct(){

	}
}
