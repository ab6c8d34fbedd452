/// <summary>
/// 指向方向: 上 下 左 右
/// </summary>
public enum LinDirection
{
    shang,
    xia,
    zuo,
    you
}
