/*
 * Camp selection before a new match. Refresh with a UIGameSettings stores it and clears earlier
 * picks. Each camp button appends its camp for the next player in order until NumberOfCamps plus
 * two players have picked, and picked camps are hidden. Once every player has a camp, OnStart
 * builds the match save and an archive entry, increments the archive counter, saves all three
 * files and loads the Loading scene.
 */
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 选择阵营：每个玩家依次选择一个阵营，然后开始游戏
/// </summary>
public class UIGameCampPage : TTUIPage
{
    //初始资源
    public int StartGold = 5;
    public int StartCrystal = 0;

    /// <summary>
    /// Set only by Refresh with data; every handler reads it, so the page must first be shown with
    /// settings.
    /// </summary>
    private GameData.UIGameSettings Settings;
    //每个玩家选择的阵营
    private List<int> Camps = new List<int>();

    private Button Back;
    private Button StartGame;
    private Text UINameText;
    private Text TipsText;
    private Transform CampList;
    private Transform PlayerList;

    public UIGameCampPage() : base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "MueUI/UIGameCamp";
    }
    public override void Awake(GameObject go)
    {
        Back = transform.Find("Back").GetComponent<Button>();
        StartGame = transform.Find("StartGame").GetComponent<Button>();
        UINameText = transform.Find("UIName").GetComponent<Text>();
        TipsText = transform.Find("Tips").GetComponent<Text>();
        CampList = transform.Find("Camps");
        PlayerList = transform.Find("Players");
        Back.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage();
        });
        for (int i = 0; i < CampList.childCount; i++)
        {
            // A copy of i for the listener, since the for loop's variable is shared by all
            // iterations.
            int camp = i;
            CampList.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
            {
                // Picks stop at the player count; for example, NumberOfCamps 2 allows four picks.
                if (Camps.Count == Settings.NumberOfCamps + 2)
                    return;
                AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                Camps.Add(camp);
                Show();
            });
        }
        StartGame.onClick.AddListener(OnStart);
    }

    public override void Refresh()
    {
        if (data != null)
        {
            Settings = (GameData.UIGameSettings)data;
            // Picks are cleared only when new settings arrive, so a refresh without data keeps
            // them.
            Camps.Clear();
        }
        UINameText.text = LocalizationManager.Get("choose_camp");
        StartGame.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("start");
        for (int i = 0; i < CampList.childCount; i++)
        {
            CampList.GetChild(i).GetComponent<Image>().sprite = Camera.main.GetComponent<MuenUI>().MuenUISprites.PlayerCampSprite[i];
            CampList.GetChild(i).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("camp_" + i);
        }
        Show();
    }

    string PlayerName(int player)
    {
        return LocalizationManager.Get("player") + " " + (player + 1);
    }

    //单人游戏中只有第一个玩家是人
    bool IsAI(int player)
    {
        // In single-player only player 0 is human; in hot seat every player is human.
        return Settings.GameTybe == GameData.GameTybe.Single && player > 0;
    }

    void Show()
    {
        int players = Settings.NumberOfCamps + 2;
        for (int i = 0; i < CampList.childCount; i++)
        {
            // A picked camp's button is hidden, so no two players share a camp.
            CampList.GetChild(i).gameObject.SetActive(!Camps.Contains(i));
        }
        for (int i = 0; i < PlayerList.childCount; i++)
        {
            Text text = PlayerList.GetChild(i).GetComponent<Text>();
            text.gameObject.SetActive(i < players);
            text.text = PlayerName(i) + (IsAI(i) ? " (" + LocalizationManager.Get("computer") + ")" : "")
                + ": " + (i < Camps.Count ? LocalizationManager.Get("camp_" + Camps[i]) : "");
        }
        // Names the next player to pick; for example, after one pick it prompts Player 2. The text
        // is empty once all players have picked.
        TipsText.text = Camps.Count < players ? PlayerName(Camps.Count) + " - " + LocalizationManager.Get("choose_camp") : "";
    }

    void OnStart()
    {
        if (Camps.Count < Settings.NumberOfCamps + 2)
            return;
        AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
        GameData.Completefile Completefile = new GameData.Completefile();
        // GameSettings.Player and the archive's Player take the current GameData.Player counter.
        // The counter is incremented afterwards, so the next match gets a new number.
        Completefile.GameSettings = new GameData.GameSettings
        {
            GameTybe = Settings.GameTybe,
            ArchiveName = Settings.ArchiveName,
            NumberOfCamps = Settings.NumberOfCamps,
            GameDifficulty = Settings.GameDifficulty,
            GameMode = Settings.GameMode,
            Player = GameManager.Instance.GameData.Player,
            Camps = Camps.ToArray()
        };
        for (int i = 0; i < Camps.Count; i++)
        {
            Completefile.Playeinfo.Add(new GameData.Playeinfo
            {
                Name = PlayerName(i),
                Camp = Camps[i],
                AI = IsAI(i),
                Gold = StartGold,
                Crystal = StartCrystal
            });
        }
        GameData.Archive Archive = new GameData.Archive
        {
            GameName = Settings.ArchiveName,
            Player = Completefile.GameSettings.Player,
            Camp = Camps[0],
            NumberOfCamps = Settings.NumberOfCamps,
            GameMode = Settings.GameMode,
            GameDifficulty = Settings.GameDifficulty
        };
        // Single-player archives go to Archive1 and hot-seat archives to Archive2.
        if (Settings.GameTybe == GameData.GameTybe.Single)
            GameManager.Instance.GameData.Archive1.Add(Archive);
        else
            GameManager.Instance.GameData.Archive2.Add(Archive);
        GameManager.Instance.GameData.Player++;
        GameManager.Instance.Completefile = Completefile;
        //开始正式游戏即结束新手引导
        GameManager.Instance.SettingsDate.NoviceTeaching = false;
        // All three files are saved before the scene change, with UItybe set to Loading.
        GameManager.Instance.SaveSettings();
        GameManager.Instance.SaveGameData();
        GameManager.Instance.SaveCompletefile();
        GameManager.Instance.UItybe = GameData.UItybe.Loading;
        SceneManager.LoadScene("Loading");
    }
}
