/*
 * Pop-up prompt with no collider whose message and skip label come from localization keys;
 * pressing Skip turns the NoviceTeaching setting off, saves settings and hides the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新游戏页面的新手引导：指向新手教程
/// </summary>
public class UINoviceTeaching2Page : TinyTeam.UI.TTUIPage
{
    public UINoviceTeaching2Page() : base(TinyTeam.UI.UIType.PopUp, TinyTeam.UI.UIMode.DoNothing, TinyTeam.UI.UICollider.None)
    {
        uiPath = "MueUI/UINoviceTeaching2";
    }
    public override void Awake(GameObject go)
    {
        transform.Find("Skip").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The flag is cleared before SaveSettings so that the saved settings hold false.
            GameManager.Instance.SettingsDate.NoviceTeaching = false;
            GameManager.Instance.SaveSettings();
            Hide();
        });
    }

    public override void Refresh()
    {
        transform.Find("Text").GetComponent<Text>().text = LocalizationManager.Get("guidance_0_2");
        transform.Find("Skip").GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("guidance_skip");
    }
}
