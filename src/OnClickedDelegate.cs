/// <summary>
/// 商店cell被点击的委托, index 是cell的序号
/// </summary>
public delegate void OnClickedDelegate(int index);
