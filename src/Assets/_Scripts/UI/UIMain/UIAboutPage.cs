/*
 * About page. Awake caches its Back button and two texts, and makes Back play a sound and close
 * the page. Refresh fills the title and body, turning each literal backslash-n in the localized
 * text into a line break, because each localization entry must fit on one line.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关于
/// </summary>
public class UIAboutPage : TTUIPage
{
    private Button Back;
    private Text UINameText;
    private Text AboutText;

    public UIAboutPage() : base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "MueUI/UIAbout";
    }
    public override void Awake(GameObject go)
    {
        Back = transform.Find("Back").GetComponent<Button>();
        UINameText = transform.Find("UIName").GetComponent<Text>();
        AboutText = transform.Find("Text").GetComponent<Text>();
        Back.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage();
        });
    }

    public override void Refresh()
    {
        UINameText.text = LocalizationManager.Get("about");
        AboutText.text = LocalizationManager.Get("about_text").Replace("\\n", "\n");
    }
}
