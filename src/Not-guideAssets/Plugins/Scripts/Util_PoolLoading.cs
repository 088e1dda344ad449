using UnityEngine;

/// <summary>
/// 对象池：按地图大小预先生成地图对象
/// </summary>
public class Util_PoolLoading : MonoBehaviour
{
    public void OnPoolAwake(int width, int height, int city, int resource, int resourcePoint)
    {
    }
}
