using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This component holds no state or behaviour.
/// </summary>
public class LinShowTextMsgCtr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
