/*
 * Tutorial overlay that opens without hiding other pages; Refresh fills in a localized hint and
 * the skip label. Active wires the skip button (child 6) to clear NoviceTeaching, save the
 * settings and hide the page.
 */
using UnityEngine;
using UnityEngine.UI;
public class UINoviceTeachingPage : TinyTeam.UI.TTUIPage
{

    public UINoviceTeachingPage() : base(TinyTeam.UI.UIType.Normal, TinyTeam.UI.UIMode.DoNothing, TinyTeam.UI.UICollider.None)
    {
        uiPath = "MueUI/UINoviceTeaching";
    }
    public override void Active()
    {
        transform.GetChild(6).GetComponent<Button>().onClick.AddListener(() => {
            GameManager.Instance.SettingsDate.NoviceTeaching = false;
            GameManager.Instance.SaveSettings();
            Hide();
        });
    }

    public override void Refresh()
    {
        transform.GetChild(5).GetComponent<Text>().text = LocalizationManager.Get("guidance_0_1");
        transform.GetChild(6).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("guidance_skip");
    }
}
