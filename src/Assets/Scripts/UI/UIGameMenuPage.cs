/*
 * Game menu with end-turn, policy and next-unit buttons, wired once in Awake; the first two play a
 * sound and the last does not. Refresh sets the visibility of the three buttons from a UiMenu,
 * sets the two red markers from its flags, and marks Game.Instance.Menu true. Hide sets Menu back
 * to false, so Menu tells other code, such as UIPolicyPage.Take, whether this page is up.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏菜单：结束回合、政策、下一个单位；数据为 UiMenu
/// </summary>
public class UIGameMenuPage : TTUIPage
{
    public UIGameMenuPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameMenu";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Next/Text").GetComponent<Text>().text = LocalizationManager.Get("end_turn");
        transform.Find("Policy/Text").GetComponent<Text>().text = LocalizationManager.Get("policy");
        transform.Find("Unit/Text").GetComponent<Text>().text = LocalizationManager.Get("next_unit");
        transform.Find("Next").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Game.Instance.OnNext();
        });
        transform.Find("Policy").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            ShowPage<UIPolicyPage>();
        });
        transform.Find("Unit").GetComponent<Button>().onClick.AddListener(() => Game.Instance.OnUnit());
    }

    public override void Refresh()
    {
        // Data that is not a UiMenu falls back to the game's shared UiMenu, which UIPolicyPage
        // updates before showing this page again.
        UiMenu menu = data as UiMenu ?? Game.Instance.UiMenu;
        Game.Instance.Menu = true;
        transform.Find("Next").gameObject.SetActive(menu.open);
        transform.Find("Policy").gameObject.SetActive(menu.open);
        transform.Find("Unit").gameObject.SetActive(menu.open);
        transform.Find("Next/Red").gameObject.SetActive(menu.NextRed);
        transform.Find("Policy/Red").gameObject.SetActive(menu.PolicyRed);
    }

    public override void Hide()
    {
        base.Hide();
        Game.Instance.Menu = false;
    }
}
