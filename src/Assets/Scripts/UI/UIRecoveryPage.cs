/*
 * Popup about retaking one's own rioting city, with the CityInfo as page data. Awake sets its two
 * texts once, and Sure plays a sound and hides the page.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收复自己正在反抗的城市；数据为 CityInfo
/// </summary>
public class UIRecoveryPage : TTUIPage
{
    public UIRecoveryPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIRecovery";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Text").GetComponent<Text>().text = LocalizationManager.Get("recovery_text");
        transform.Find("Sure/Text").GetComponent<Text>().text = LocalizationManager.Get("Ok_Recover");
        transform.Find("Sure").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Hide();
        });
    }
}
