/*
 * An empty MonoBehaviour; shop balances use the nested SXShopCtr.SXUserInfo class instead.
 */
using UnityEngine;

public class SXUserInfo : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
