/*
 * One row in the save list. Init caches the row's image and four texts by child position, so it
 * must run before Refresh, and the row's hierarchy must keep that order. Refresh stores the list
 * number and fills the row from an Archive.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 存档列表中的一行
/// </summary>
public class Archivelltem : MonoBehaviour
{
    //存档在列表中的序号
    public int number;
    private Image CampImage;
    private Text GameNameText;
    private Text GameModeText;
    private Text PlayersText;
    private Text DefficultyText;

    public void Init()
    {
        CampImage = transform.GetChild(0).GetComponent<Image>();
        Transform info = transform.GetChild(1).GetChild(0);
        GameNameText = info.GetChild(0).GetComponent<Text>();
        GameModeText = info.GetChild(1).GetComponent<Text>();
        PlayersText = info.GetChild(2).GetComponent<Text>();
        DefficultyText = info.GetChild(3).GetComponent<Text>();
    }

    public void Refresh(GameData.Archive Archive, int number)
    {
        this.number = number;
        CampImage.sprite = Camera.main.GetComponent<MuenUI>().MuenUISprites.PlayerCampSprite[Archive.Camp];
        GameNameText.text = Archive.GameName;
        GameModeText.text = LocalizationManager.Get(Archive.GameMode == GameData.GameMode.Conquer ? "conquer" : "dominate");
        // Player count is NumberOfCamps plus two; for example, 1 gives 3.
        PlayersText.text = LocalizationManager.Get("players") + " " + (Archive.NumberOfCamps + 2);
        // Difficulty keys are one-based; for example, GameDifficulty 0 reads difficulty1.
        DefficultyText.text = LocalizationManager.Get("difficulty" + (Archive.GameDifficulty + 1));
    }
}
