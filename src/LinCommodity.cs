/*
 * Serializable shop data: each commodity pairs a pack of items received with a pack of currency
 * items paid for them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LinItem
{
	public LinItemType itemType;

	public float amount;
}

[Serializable]
public class LinItemPack
{
	public List<LinItem> allItems;
}

[Serializable]
public class LinCommodity
{
	public LinItemPack commidities;

	public LinItemPack currencies;
}
