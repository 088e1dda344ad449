/*
 * Confirmation pop-up for saving and quitting. Awake finds the Determine and Cancel buttons under
 * Image and wires them, and Refresh fills the message and both button labels from localization
 * keys. Determine plays a sound, saves settings and game data, then quits. Cancel plays a sound
 * and hides the pop-up.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 保存并退出的确认框
/// </summary>
public class UIQuitPage : TTUIPage
{
    /// <summary>
    /// Assigned in Awake and read by Refresh, so Refresh needs Awake to have run first.
    /// </summary>
    private Button Determine;
    private Button Cancel;

    public UIQuitPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "MueUI/UIQuit";
    }
    public override void Awake(GameObject go)
    {
        Determine = transform.Find("Image/Determine").GetComponent<Button>();
        Cancel = transform.Find("Image/Cancel").GetComponent<Button>();
        Determine.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            GameManager.Instance.SaveSettings();
            GameManager.Instance.SaveGameData();
            Application.Quit();
        });
        Cancel.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            Hide();
        });
    }

    public override void Refresh()
    {
        transform.Find("Image/Text").GetComponent<Text>().text = LocalizationManager.Get("exit&save");
        Determine.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("sure");
        Cancel.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("cancel");
    }
}
