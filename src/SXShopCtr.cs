/*
 * Runs a shop screen whose cells under CellParent map by index to allCommodities. Clicking a cell
 * stores its index and opens the prompt; confirming either sends a money price to an Android
 * activity method or, through the static server helpers, swaps gems for xinxin or adds gems, then
 * refreshes balances and shows the result view. The helpers wrap SXNetCtr requests and report two
 * flags, network/HTTP failure and a JSON status other than "0", which each caller checks before
 * touching the UI.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SXShopCtr : MonoBehaviour
{
	private void Start()
	{
		// Init and RefreshSelf both index allCommodities by child position, so it needs at least
		// as many entries as CellParent has children, each with a non-empty item list in both
		// packs.
		this.Init();
		this.RefreshSelf();
		this.cancelBuyBtn.onClick.AddListener(delegate ()
		{
			this.CancelBuyBtnClicked();
		});
		this.confirmBuyBtn.onClick.AddListener(delegate ()
		{
			this.ConfirmBuyBtnClicked();
		});
		this.backBtn.onClick.AddListener(delegate ()
		{
			base.gameObject.SetActive(false);
		});
		this.buyResultViewConfirmBtn.onClick.AddListener(delegate ()
		{
			this.BuyResultBtnClicked();
		});
	}

	private void Init()
	{
		for (int i = 0; i < this.CellParent.childCount; i++)
		{
			// The loop variable is not captured; whatever index the cell reports becomes
			// currentClickedCellIndex, which then selects the commodity and its id.
			this.CellParent.GetChild(i).GetComponent<SXShopCellCtr>().OnClicked = delegate (int index)
			{
				this.CellClicked(index);
			};
		}
	}

	private int GetNeedGemAmount()
	{
		// Cell index 0 needs 100, index 2 needs 300.
		return (this.currentClickedCellIndex + 1) * 100;
	}

	private LinCommodity GetSelectCommodity()
	{
		return this.allCommodities[this.currentClickedCellIndex];
	}

	private string GetSelectCommodityId()
	{
		// Index 3 gives "CommodityId_3", the id handed to the Android payment call.
		return "CommodityId_" + this.currentClickedCellIndex;
	}

	public void CellClicked(int index)
	{
		Debug.LogError("CellClicked - " + index);
		// Read later by the confirm handler and by BuySucCallBack, so changing it between a
		// confirm and a later BuySucCallBack changes which item gets credited.
		this.currentClickedCellIndex = index;
		this.promtGO.SetActive(true);
	}

	private void RefreshSelf()
	{
		for (int i = 0; i < this.CellParent.childCount; i++)
		{
			SXShopCellCtr component = this.CellParent.GetChild(i).GetComponent<SXShopCellCtr>();
			LinCommodity linCommodity = this.allCommodities[i];
			// The first currency item is shown as the price and the first commodity item as the
			// amount received.
			component.priceText.text = linCommodity.currencies.allItems[0].amount.ToString();
			component.targetItemAmountText.text = linCommodity.commidities.allItems[0].amount.ToString();
		}
		// Balances arrive asynchronously; on either error a message is shown and the texts keep
		// their previous values.
		SXShopCtr.GetUserInfo(delegate (bool netError, bool reqError, SXShopCtr.SXUserInfo userInfo)
		{
			if (netError)
			{
				XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0f);
				return;
			}
			if (reqError)
			{
				XUIMidMsg.Instance.ShowMsg("获取信息失败", Color.white, 0f);
				return;
			}
			this.goldCountText.text = "X" + userInfo.gemCount;
			this.xinXinCountText.text = "X" + userInfo.xinXinCount;
		});
	}

	public void BuyFailCallBack()
	{
		Debug.LogError("SXShopCtr - BuyFailCallBack()");
		XUIMidMsg.Instance.ShowMsg("购买失败", Color.white, 0f);
	}

	/// <summary>
	/// Credits the selected commodity's first item amount as gems whatever its item type, then
	/// refreshes and shows the result view.
	/// </summary>
	public void BuySucCallBack()
	{
		Debug.LogError("SXShopCtr - BuySucCallBack()");
		LinItem commodityItem = this.GetSelectCommodity().commidities.allItems[0];
		SXShopCtr.IncreaseGemAmount(delegate (bool netError2, bool reqError2)
		{
			if (netError2)
			{
				XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0f);
				return;
			}
			if (reqError2)
			{
				XUIMidMsg.Instance.ShowMsg("获取信息失败", Color.white, 0f);
				return;
			}
			this.RefreshSelf();
			this.promtGO.SetActive(false);
			this.buyResultView.SetActive(true);
		}, (int)commodityItem.amount);
	}

	private void ConfirmBuyBtnClicked()
	{
		Debug.LogError("ConfrimBuyBtn()");
		LinItem currencyItem = this.GetSelectCommodity().currencies.allItems[0];
		// Money purchases end here with no balance change; the price is truncated to an int, so
		// 6.9 is sent as "6".
		if (currencyItem.itemType == LinItemType.money)
		{
			new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("payAfterLogin2", new object[]
			{
				this.GetSelectCommodityId(),
				((int)currencyItem.amount).ToString()
			});
			return;
		}
		LinItem commodityItem = this.GetSelectCommodity().commidities.allItems[0];
		// Key items cost gems: the balance is fetched first, the price is deducted, and only after
		// that succeeds is the xinxin amount added.
		if (commodityItem.itemType == LinItemType.key)
		{
			SXShopCtr.GetUserInfo(delegate (bool netError, bool reqError, SXShopCtr.SXUserInfo userInfo)
			{
				if (netError)
				{
					XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0f);
					return;
				}
				if (reqError)
				{
					XUIMidMsg.Instance.ShowMsg("获取信息失败", Color.white, 0f);
					return;
				}
				// With a price of 300 and 250 gems the message is shown and no request is sent.
				if (currencyItem.amount > userInfo.gemCount)
				{
					XUIMidMsg.Instance.ShowMsg("钻石不足", Color.white, 0f);
					return;
				}
				Debug.LogError("targetCommodity.itemType == LinItemType.key");
				SXShopCtr.IncreaseGemAmount(delegate (bool netError2, bool reqError2)
				{
					if (netError2)
					{
						XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0f);
						return;
					}
					if (reqError2)
					{
						XUIMidMsg.Instance.ShowMsg("获取信息失败", Color.white, 0f);
						return;
					}
					SXShopCtr.IncreaseXinXinAmount(delegate (bool netError3, bool reqError3)
					{
						if (netError3)
						{
							XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0f);
							return;
						}
						if (reqError3)
						{
							XUIMidMsg.Instance.ShowMsg("获取信息失败", Color.white, 0f);
							return;
						}
						this.RefreshSelf();
						this.promtGO.SetActive(false);
						this.buyResultView.SetActive(true);
					}, (int)commodityItem.amount);
				}, -(int)currencyItem.amount);
			});
			return;
		}
		// Gem commodities are credited without checking or deducting the currency; any other
		// commodity type does nothing.
		if (commodityItem.itemType == LinItemType.gem)
		{
			Debug.LogError("targetCommodity.itemType == LinItemType.gem");
			SXShopCtr.IncreaseGemAmount(delegate (bool netError2, bool reqError2)
			{
				if (netError2)
				{
					XUIMidMsg.Instance.ShowMsg("网络错误", Color.white, 0f);
					return;
				}
				if (reqError2)
				{
					XUIMidMsg.Instance.ShowMsg("获取信息失败", Color.white, 0f);
					return;
				}
				this.RefreshSelf();
				this.promtGO.SetActive(false);
				this.buyResultView.SetActive(true);
			}, (int)commodityItem.amount);
		}
	}

	private void CancelBuyBtnClicked()
	{
		Debug.LogError(" CancelBuyBtnClicked()");
		this.promtGO.SetActive(false);
	}

	private void BuyResultBtnClicked()
	{
		this.buyResultView.SetActive(false);
	}

	public static string GetPlatformID()
	{
		// Caches the platform identity in the static field; a null or empty value is fetched again
		// on the next call.
		if (SXShopCtr.PlatformID == null || SXShopCtr.PlatformID.Length == 0)
		{
			SXShopCtr.PlatformID = PaymentCtr.GetPlatformIdentity();
		}
		return SXShopCtr.PlatformID;
	}

	public static void IncreaseGemAmount(Action<bool, bool> resultAct, int value)
	{
		// Calls resultAct(true, false) on a network or HTTP error, (false, false) when status
		// reads "0" and (false, true) otherwise; value may be negative.
		SXNetCtr.InCreaseCoinAmount(delegate (UnityWebRequest webReq)
		{
			Debug.LogError("webReq_Rigiste = " + webReq);
			if (webReq.isNetworkError || webReq.isHttpError)
			{
				Debug.LogError("请求错误");
				resultAct.Invoke(true, false);
				return;
			}
			Debug.LogError("请求成功 - " + webReq.downloadHandler.text);
			JsonData json = JsonMapper.ToObject(webReq.downloadHandler.text);
			string msg = "";
			Debug.LogError("msg = " + msg);
			if (json["status"].ToString().CompareTo("0") == 0)
			{
				msg = "获取信息成功";
				resultAct.Invoke(false, false);
				return;
			}
			msg = "获取信息失败";
			resultAct.Invoke(false, true);
		}, value);
	}

	public static void IncreaseXinXinAmount(Action<bool, bool> resultAct, int value)
	{
		// Same outcome flags as IncreaseGemAmount, applied to the server's xinxin amount.
		SXNetCtr.InCreaseXinXinAmount(delegate (UnityWebRequest webReq)
		{
			Debug.LogError("webReq_Rigiste = " + webReq);
			if (webReq.isNetworkError || webReq.isHttpError)
			{
				Debug.LogError("请求错误");
				resultAct.Invoke(true, false);
				return;
			}
			Debug.LogError("请求成功 - " + webReq.downloadHandler.text);
			JsonData json = JsonMapper.ToObject(webReq.downloadHandler.text);
			string msg = "";
			Debug.LogError("msg = " + msg);
			if (json["status"].ToString().CompareTo("0") == 0)
			{
				msg = "获取信息成功";
				resultAct.Invoke(false, false);
				return;
			}
			msg = "获取信息失败";
			resultAct.Invoke(false, true);
		}, value);
	}

	public static void GetUserInfo(Action<bool, bool, SXShopCtr.SXUserInfo> resultAct)
	{
		// On status "0" reads content.coins as gemCount and content.props as xinXinCount; each
		// failure passes a null info object.
		SXNetCtr.GetUserInfo(delegate (UnityWebRequest webReq)
		{
			Debug.LogError("webReq_Rigiste = " + webReq);
			if (webReq.isNetworkError || webReq.isHttpError)
			{
				Debug.LogError("请求错误");
				resultAct.Invoke(true, false, null);
				return;
			}
			Debug.LogError("请求成功 - " + webReq.downloadHandler.text);
			JsonData json = JsonMapper.ToObject(webReq.downloadHandler.text);
			string msg = "";
			Debug.LogError("msg = " + msg);
			if (json["status"].ToString().CompareTo("0") == 0)
			{
				msg = "获取信息成功";
				JsonData jsonData = json["content"];
				// LitJson's explicit int casts need these JSON values to be integers.
				int coins = (int)jsonData["coins"];
				int props = (int)jsonData["props"];
				SXShopCtr.SXUserInfo userInfo = new SXShopCtr.SXUserInfo
				{
					gemCount = coins,
					xinXinCount = props
				};
				resultAct.Invoke(false, false, userInfo);
				return;
			}
			msg = "获取信息失败";
			resultAct.Invoke(false, true, null);
		});
	}

	public Text goldCountText;

	public Text xinXinCountText;

	public Text buyItemDesText;

	public Button cancelBuyBtn;

	public Button confirmBuyBtn;

	public Button backBtn;

	public Transform CellParent;

	public GameObject promtGO;

	public GameObject buyResultView;

	public Button buyResultViewConfirmBtn;

	public List<LinCommodity> allCommodities;

	private int currentClickedCellIndex;

	public static string PlatformID;

	/// <summary>
	/// Plain holder for server balances, separate from the top-level SXUserInfo MonoBehaviour.
	/// </summary>
	public class SXUserInfo
	{
		public int gemCount;

		public int xinXinCount;
	}
}
