/*
 * Popup for a shared-screen turn change. Awake labels the Begin button and makes it play a sound
 * and hide the popup. Refresh shows the current player's name, camp and turn prompt, taking the
 * player from Playeinfo at the index GameManager.CurrentPlayer returns.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多人同屏：轮到哪位玩家，点开始后进行回合
/// </summary>
public class UIDominatePromptPage : TTUIPage
{
    public UIDominatePromptPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIDominatePrompt";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Begin/Text").GetComponent<Text>().text = LocalizationManager.Get("start");
        transform.Find("Begin").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Hide();
        });
    }

    public override void Refresh()
    {
        GameData.Playeinfo player = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()];
        transform.Find("Text").GetComponent<Text>().text = player.Name + " (" + LocalizationManager.Get("camp_" + player.Camp) + ")" + LocalizationManager.Get("your_turn");
    }
}
