/*
 * Places a pointer image beside a UI target in this canvas's local coordinates and loops a short
 * back-and-forth tween on it. pointTo(Transform) finds the target's centre from its world corners
 * and passes it to pointTo(Vector2), which offsets it by the image size plus an optional gap,
 * positions the image and starts the tween. Only the Transform overload sets pointDirection, so
 * pointToWordPos and direct Vector2 calls animate along the last stored direction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LinPoinImgCtr : MonoBehaviour
{
    private void Start()
	{
	}

	private void Awake()
	{
		LinPoinImgCtr.ins = this;
	}

	public void hidePointImg()
	{
		this.stopPointImgAnimate();
		this.pointImg.gameObject.SetActive(false);
	}

	public void pointTo(Transform targetTrans, LinDirection direction = LinDirection.shang, int offset = -1)
	{
		this.currentPointTrans = targetTrans;
		this.pointDirection = direction;
		this.pointImg.gameObject.SetActive(true);
		targetTrans.GetComponent<RectTransform>().GetWorldCorners(this._corners);
		RectTransform component = base.gameObject.GetComponent<RectTransform>();
		// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 2
		// are diagonal and _radius is half the canvas-space diagonal.
		this._radius = Vector2.Distance(this.WorldToCanvasPos(component, this._corners[0]), this.WorldToCanvasPos(component, this._corners[2])) / 2f;
		Debug.LogError("banjing = " + this._radius);
		// The centre is corner 0 plus half the bottom edge and half the left edge; corners
		// spanning x 100..300 and y 50..150 give (200, 100).
		float x = this._corners[0].x + (this._corners[3].x - this._corners[0].x) / 2f;
		float y = this._corners[0].y + (this._corners[1].y - this._corners[0].y) / 2f;
		Vector3 wordPos = new Vector3(x, y);
		Vector2 center = this.WorldToCanvasPos(component, wordPos);
		Debug.LogError("center = " + center);
		this.pointTo(center, direction, offset);
	}

	public void pointToWordPos(Vector3 wordPos, LinDirection direction = LinDirection.shang, int offset = -1)
	{
		this.pointImg.gameObject.SetActive(true);
		this.pointTo(this.WorldToCanvasPos(base.gameObject.GetComponent<RectTransform>(), wordPos), direction, offset);
	}

	public void pointTo(Vector2 pos, LinDirection direction = LinDirection.shang, int offset = -1)
	{
		if (this.pointImg == null)
		{
			return;
		}
		this.pointImg.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		Vector2 size = this.pointImg.GetComponent<RectTransform>().rect.size;
		float x = pos.x;
		float y = pos.y;
		float distance = 0f;
		// An offset of -1 means no extra gap; any other value, including 0, is used as given.
		if (offset != -1)
		{
			distance = offset;
		}
		if (direction == LinDirection.shang)
		{
			y = y + size.y + distance;
		}
		else if (direction == LinDirection.xia)
		{
			// Rotation was reset to zero above, so this flip is absolute; for pos (100, 200), an
			// 80x60 image and no offset, y becomes 200 - 60 = 140.
			this.pointImg.transform.Rotate(0f, 0f, 180f);
			y = y - size.y - distance;
		}
		else if (direction == LinDirection.zuo)
		{
			x = x - size.x - distance;
		}
		else if (direction == LinDirection.you)
		{
			x = x + size.x + distance;
		}
		Debug.LogError("linPointImg - x = " + x.ToString() + "  + y = " + y.ToString());
		this.pointImg.GetComponent<RectTransform>().localPosition = new Vector3(x, y, 0f);
		this.startPointImgAnimate();
	}

	public void startPointImgAnimate()
	{
		// Returns early while a loop runs, so a new path is built only after stopPointImgAnimate
		// or hidePointImg has cleared isAnimate.
		if (this.isAnimate)
		{
			return;
		}
		this.stopPointImgAnimate();
		Vector3[] array = new Vector3[2];
		if (this.pointDirection == LinDirection.shang)
		{
			Debug.LogError("pointDirection == LinDirection.shang");
			array[1] = this.pointImg.GetComponent<RectTransform>().localPosition;
			// Point 1 is the placed position and point 0 lies 50 canvas units further out on the
			// same side, so the image moves toward the target.
			array[0] = array[1] + new Vector3(0f, 50f, 0f);
		}
		else if (this.pointDirection == LinDirection.you)
		{
			Debug.LogError("pointDirection == LinDirection.you");
			array[1] = this.pointImg.GetComponent<RectTransform>().localPosition;
			array[0] = array[1] + new Vector3(50f, 0f, 0f);
		}
		else if (this.pointDirection == LinDirection.xia)
		{
			Debug.LogError("pointDirection == LinDirection.xia");
			array[1] = this.pointImg.GetComponent<RectTransform>().localPosition;
			array[0] = array[1] + new Vector3(0f, -50f, 0f);
		}
		else if (this.pointDirection == LinDirection.zuo)
		{
			Debug.LogError("pointDirection == LinDirection.zuo");
			array[1] = this.pointImg.GetComponent<RectTransform>().localPosition;
			array[0] = array[1] + new Vector3(-50f, 0f, 0f);
		}
		Debug.LogError("poss[0] = " + array[0]);
		Debug.LogError("poss[1] = " + array[1]);
		this.isAnimate = true;
		// Each pass lasts 1 second and SetLoops(-1) repeats it until the tween is killed.
		this.tweenPath = this.pointImg.GetComponent<RectTransform>().DOLocalPath(array, 1f, PathType.Linear, PathMode.Full3D, 10, null).SetLoops(-1);
		this.tweenPath.onComplete = delegate ()
		{
			this.isAnimate = false;
		};
	}

	public void stopPointImgAnimate()
	{
		Component component = this.pointImg.GetComponent<RectTransform>();
		this.tweenPath.Kill(false);
		component.DOKill(false);
		component.GetComponent<RectTransform>().DOKill(false);
		this.isAnimate = false;
	}

	private Vector2 WorldToCanvasPos(RectTransform targetRT, Vector3 world)
	{
		Vector2 result;
		// The given point is used as a screen position with z dropped; the camera is looked up on
		// this object's Canvas GameObject.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(targetRT, world, base.GetComponent<Canvas>().GetComponent<Camera>(), out result);
		return result;
	}

	public static LinPoinImgCtr ins;

	public Image pointImg;

	private LinDirection pointDirection;

	private Vector3[] _corners = new Vector3[4];

	private float _radius;

	public Transform currentPointTrans;

	private bool isAnimate;

	private DG.Tweening.Sequence _nextRewardSeq1;

	private Tweener tweenPath;
}
