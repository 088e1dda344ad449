/*
 * A single Exit button that leaves a match. It is ignored while Game.PerformAi is set; otherwise
 * it plays a sound, records the camera position, saves the complete file and loads the MuenUI
 * scene.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 离开进行中的对局：保存后回到主菜单，之后可从存档继续
/// </summary>
public class UIGameoverPage : TTUIPage
{
    public UIGameoverPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameover";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Exit/Text").GetComponent<Text>().text = LocalizationManager.Get("exit&save");
        transform.Find("Exit").GetComponent<Button>().onClick.AddListener(() =>
        {
            //电脑玩家行动时不能离开，存档总停在人类玩家的回合
            if (Game.Instance.PerformAi)
            {
                return;
            }
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            // Runs before SaveCompletefile, so anything it records is written with the save.
            CameraController.Instance.SaveCameraPos();
            GameManager.Instance.SaveCompletefile();
            SceneManager.LoadScene("MuenUI");
        });
    }
}
