using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 黑色遮罩, 上面可以挖多个圆洞. 坐标和半径以自身rect为单位(0-1)
/// </summary>
public class MutiRect : MonoBehaviour
{
    /// <summary>
    /// 每个洞: x y 是圆心, z 是半径
    /// </summary>
    public List<Vector3> allCircles = new List<Vector3>();

    public void Clear()
    {
        allCircles.Clear();
    }

    public void AddCircle(Vector2 center, float radius)
    {
        allCircles.Add(new Vector3(center.x, center.y, radius));
    }
}
