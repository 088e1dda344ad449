/*
 * Popup that shows one randomly chosen localized tip each time it is refreshed.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏提示：随机一条 tips_N
/// </summary>
public class UIGameTipsPage : TTUIPage
{
    public UIGameTipsPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIGameTips";
    }

    public override void Refresh()
    {
        // UnityEngine Random.Range with ints excludes the maximum, so the key is one of tips_1
        // through tips_9.
        transform.Find("Text").GetComponent<Text>().text = LocalizationManager.Get("tips_" + Random.Range(1, 10));
    }
}
