/// <summary>
/// 物品类型: money 人民币(走支付SDK), gem 钻石, key 心心
/// </summary>
public enum LinItemType
{
    money,
    gem,
    key
}
