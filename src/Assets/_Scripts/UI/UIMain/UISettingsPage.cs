/*
 * Settings page for choosing the language. Awake wires Back to close the page. It also gives each
 * child of Language a handler that stores the language enum value equal to the child's index,
 * saves the settings and refreshes. Refresh localizes the title and highlights the child that
 * matches the stored language.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置：选择语言
/// </summary>
public class UISettingsPage : TTUIPage
{
    private Button Back;
    private Text UINameText;
    private Transform Language;

    public UISettingsPage() : base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "MueUI/UISettings";
    }
    public override void Awake(GameObject go)
    {
        Back = transform.Find("Back").GetComponent<Button>();
        UINameText = transform.Find("UIName").GetComponent<Text>();
        Language = transform.Find("Language");
        Back.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage();
        });
        for (int i = 0; i < Language.childCount; i++)
        {
            // Child order must follow enum order, with child 0 being enum value 0. The
            // per-iteration copy gives each handler its own value; capturing i instead would give
            // every handler the loop's final count.
            GameData.language language = (GameData.language)i;
            Language.GetChild(i).GetChild(0).GetComponent<Text>().text = language.ToString();
            Language.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                GameManager.Instance.SettingsDate.language = language;
                GameManager.Instance.SaveSettings();
                Refresh();
            });
        }
    }

    public override void Refresh()
    {
        UINameText.text = LocalizationManager.Get("settings");
        for (int i = 0; i < Language.childCount; i++)
        {
            bool current = (int)GameManager.Instance.SettingsDate.language == i;
            // For example, with stored language 1, child 1 gets opaque white and every other child
            // gets fully transparent black.
            Language.GetChild(i).GetComponent<Image>().color = current ? new Color(1, 1, 1, 1) : new Color(0, 0, 0, 0);
        }
    }
}
