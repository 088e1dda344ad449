using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资源点上的阵营旗帜
/// </summary>
public class BannerInfo : MonoBehaviour
{
    //camp 为 -1 时无人占有
    public void init(int camp)
    {
        // A negative camp leaves the text empty; any camp of 0 or more looks up "camp_" plus that
        // number.
        GetComponent<Text>().text = camp >= 0 ? LocalizationManager.Get("camp_" + camp) : "";
    }
}
