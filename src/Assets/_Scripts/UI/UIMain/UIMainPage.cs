/*
 * Drives the main menu: Awake finds six buttons and their labels, nudges the layout under the
 * Default device setting, and wires each button to play the determine sound and open another page.
 * The new-game and pass-and-play buttons open the same UINewGamePage, passing GameTybe Single or
 * HotSeat so that page receives the mode. When the NoviceTeaching setting is on, Awake shows the
 * tutorial page, and the new-game button closes it before opening its page. Refresh fills every
 * label from LocalizationManager and switches font weight by language.
 */
using System;
using TinyTeam.UI;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class UIMainPage : TTUIPage
{
    private Button NewGame;
    private Button MultiplayerGames;
    private Button Settings;
    private Button About;
    private Button Ranking;
    private Button Quit;

    private Text NewGameText;
    private Text MultiplayerGamesText;
    private Text SettingsText;
    private Text AboutText;
    private Text RankingText;
    private Text GameText;
    private Text Version;
    private Text QuitText;
    
    public UIMainPage() : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = "MueUI/UIMain";
    }
    public override void Awake(GameObject go)
    {
        NewGame = transform.Find("NewGame").GetComponent<Button>();
        MultiplayerGames = transform.Find("MultiplayerGames").GetComponent<Button>();
        Settings = transform.Find("Settings").GetComponent<Button>();
        About = transform.Find("About").GetComponent<Button>();
        Ranking = transform.Find("Ranking").GetComponent<Button>();
        Quit = transform.Find("Quit").GetComponent<Button>();

        // The first three buttons keep their label at child 0, the other three at child 1.
        NewGameText = transform.Find("NewGame").GetChild(0).GetComponent<Text>();
        MultiplayerGamesText = transform.Find("MultiplayerGames").GetChild(0).GetComponent<Text>();
        RankingText = transform.Find("Ranking").GetChild(0).GetComponent<Text>();
        SettingsText = transform.Find("Settings").GetChild(1).GetComponent<Text>();
        QuitText = transform.Find("Quit").GetChild(1).GetComponent<Text>();
        AboutText = transform.Find("About").GetChild(1).GetComponent<Text>();
        Version = transform.Find("Version").GetComponent<Text>();
        
        // Positions are fixed anchored offsets for the Default device setting; other settings keep
        // the prefab layout.
        if(GameManager.Instance.iPhone == GameData.IPhone.Default)
        {
            transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 450);
            this.Ranking.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -160);
            // Moves the buttons themselves through their labels' parents, spacing settings, about
            // and quit 180 units apart on one row.
            QuitText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(180, -493);
            AboutText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -493);
            SettingsText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-180, -493);
            Version.GetComponent<RectTransform>().anchoredPosition = new Vector2(-110, 55);
        }
        NewGame.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            if (GameManager.Instance.SettingsDate.NoviceTeaching)
            {
                TTUIPage.ClosePage<UINoviceTeachingPage>();
            }
                // Opens whether or not the tutorial was closed just before.
                TTUIPage.ShowPage<UINewGamePage>(GameData.GameTybe.Single);
        });
        MultiplayerGames.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ShowPage<UINewGamePage>(GameData.GameTybe.HotSeat);
        });
        Settings.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ShowPage<UISettingsPage>();
        });
        About.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ShowPage<UIAboutPage>();
        });
        Ranking.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ShowPage<UIRankingPage>();
        });
        Quit.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ShowPage<UIQuitPage>();
        });
        // Checked in Awake, not in Refresh, so refreshing the menu does not reopen the tutorial.
        if (GameManager.Instance.SettingsDate.NoviceTeaching)
        {
            TTUIPage.ShowPage<UINoviceTeachingPage>();
        }
    }

    public override void Refresh()
    {
        QuitText.text= LocalizationManager.Get("exit&save");
        // 中文 keeps the new-game and ranking labels at normal weight; other languages make them
        // bold.
        if (GameManager.Instance.SettingsDate.language == GameData.language.中文)
        {
            NewGameText.fontStyle = FontStyle.Normal;
            RankingText.fontStyle = FontStyle.Normal;
        }
        else
        {
            NewGameText.fontStyle = FontStyle.Bold;
            RankingText.fontStyle = FontStyle.Bold;
        }
        MultiplayerGamesText.text = LocalizationManager.Get("pass&play");
        SettingsText.text = LocalizationManager.Get("settings");
        AboutText.text = LocalizationManager.Get("about");
        RankingText.text = LocalizationManager.Get("high_scores");
        // The label is the literal prefix alpha joined directly to GameManager's Version, with no
        // space between.
        Version.text = "alpha" + GameManager.Instance.Version;
        NewGameText.text= LocalizationManager.Get("single_player");
    }
}
