using UnityEngine;

/// <summary>
/// 资源点上的阵营旗帜
/// </summary>
public class BannerInfo : MonoBehaviour
{
    public void inte(int camp)
    {
    }
}
