/*
 * Builds a game-setup page where the player types a save name, picks one of three player counts,
 * one of two modes and one of five difficulties, then hands them to UIGameCampPage. Awake looks up
 * every widget by hierarchy path and adds a ScrollRectCenter to each of the three option lists. It
 * wires each option button to centre its list and call OnPlayer, OnGameMode or OnDefficulty. Those
 * three methods share one highlight scheme and the Music field, so a new selection sound starts
 * only when the previous one has finished. Refresh either stores the game type, re-applies one
 * list's centred choice, or relocalizes the labels and resets the choices through Default.
 */
using TinyTeam.UI;
using UnityEngine.UI;
using UnityEngine;

public class UIGameSettingsPage : TTUIPage
{
    /// <summary>
    /// Set from Refresh's data and forwarded unchanged in the settings sent when Start is clicked.
    /// </summary>
    GameData.GameTybe GameTybe;
    private string ArchiveName;
    /// <summary>
    /// Holds the selected index 0–2, not the shown count: the labels read index + 2, so index 1
    /// means three players.
    /// </summary>
    private int NumberOfCamps;
    private int GameMapTybe;
    private int GameDifficulty;
    private GameData.GameMode GameMode;
    public GameObject IMAGE;
    /// <summary>
    /// Last selection sound started by any of the three On methods; a new one starts only when this
    /// is null or, for a changed choice, has stopped playing.
    /// </summary>
    public Sound Music;


    private InputField ArchiveInput;
    private Button Back;
    private Button StartGame;
    private Button Tips;

    Text UINameText;
    Text GameNameText;
    Text StartGameText;
    Text PlayerText;
    Text GameModeText;
    Text DefficultyText;
    Text[] Player = new Text[3];
    Text[] GameMode_ = new Text[2];

    Button[] PlayerButton = new Button[3];
    Button[] GameMode_Button = new Button[2];
    public Text[] Defficulty = new Text[5];
    public Button[] DefficultyButton = new Button[5];

    public Transform Content;
    /// <summary>
    /// Index 0 is the player list, 1 the mode list and 2 the difficulty list; Refresh and Default
    /// reach them by these positions.
    /// </summary>
    ScrollRectCenter[] ScrollRectCenter = new ScrollRectCenter[3];
    

    public UIGameSettingsPage() : base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "MueUI/UIGameSettings";
    }
    public override void Awake(GameObject go)
    {
        Back = transform.Find("Back").GetComponent<Button>();
        Back.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage();
        });

        UINameText = transform.Find("UIName").GetComponent<Text>();
        Content = transform.Find("ArchiveList/Viewport/Content");
        IMAGE = transform.Find("Image").gameObject;
        IMAGE.SetActive(false);
        
        GameNameText = Content.Find("Input/GameName").GetComponent<Text>();
        ArchiveInput = Content.Find("Input/ArchiveInput").GetComponent<InputField>();
        StartGame = transform.Find("StartGame").GetComponent<Button>();
        StartGameText = StartGame.transform.GetChild(0).GetComponent<Text>();
        PlayerText = Content.Find("Player/Txet").GetComponent<Text>();
        GameModeText = Content.Find("GameMode/Txet").GetComponent<Text>();
        Tips = Content.Find("GameMode/Button").GetComponent<Button>();
        DefficultyText = Content.Find("Defficulty/Txet").GetComponent<Text>();

        // The S values 4 and 5 here, and 3 below, are the same numbers Refresh switches on to pick
        // which list's centred child to re-apply.
        ScrollRectCenter[1] = Content.Find("GameMode/ArchiveList").gameObject.AddComponent<ScrollRectCenter>();
        ScrollRectCenter[1].S = 4;

        ScrollRectCenter[2] = Content.Find("Defficulty/ArchiveList").gameObject.AddComponent<ScrollRectCenter>();
        ScrollRectCenter[2].S = 5;

        Tips.onClick.AddListener(() =>
        {
            IMAGE.SetActive(true);
        });
        IMAGE.transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("conquer_mode");
        IMAGE.transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("conquer_mode_explain");
        IMAGE.transform.GetChild(3).GetComponent<Text>().text = LocalizationManager.Get("dominate_mode");
        IMAGE.transform.GetChild(4).GetComponent<Text>().text = LocalizationManager.Get("dominate_mode_explain");
        IMAGE.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            IMAGE.SetActive(false);
        });

        // Drops the fourth and fifth player entries so three remain for the loop below; the higher
        // index goes first so that index 4 still exists, and DestroyImmediate removes them at
        // once, so the later GetChild calls see only three children.
        GameObject.DestroyImmediate(Content.Find("Player/ArchiveList/Viewport/Content").GetChild(4).gameObject);
        GameObject.DestroyImmediate(Content.Find("Player/ArchiveList/Viewport/Content").GetChild(3).gameObject);

        ScrollRectCenter[0] = Content.Find("Player/ArchiveList").gameObject.AddComponent<ScrollRectCenter>();
        ScrollRectCenter[0].S = 3;
        for (int i = 0; i < 3; i++)
        {
            PlayerButton[i] = Content.Find("Player/ArchiveList/Viewport/Content").GetChild(i).GetComponent<Button>();
            // Each handler reads its own list component's index rather than the loop variable,
            // since a for variable is shared by every lambda made in the loop and would be 3 by
            // the time any button is clicked.
            list list = PlayerButton[i].gameObject.AddComponent<list>();
            list.index = i;
            PlayerButton[i].onClick.AddListener(() =>
            {
                // Centres the clicked entry and then applies it, so the scroll position and the
                // stored choice agree.
                Content.Find("Player/ArchiveList").gameObject.GetComponent<ScrollRectCenter>().On(list.index);
                OnPlayer(list.index);
            });
            // All entries start unhighlighted; the On methods later make the chosen one opaque.
            PlayerButton[i].GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Player[i]= Content.Find("Player/ArchiveList/Viewport/Content").GetChild(i).GetChild(0).GetComponent<Text>();
        }
        for (int i = 0; i < 2; i++)
        {
            GameMode_Button[i] = Content.Find("GameMode/ArchiveList/Viewport/Content").GetChild(i).GetComponent<Button>();
            list list = GameMode_Button[i].gameObject.AddComponent<list>();
            list.index = i;
            GameMode_Button[i].onClick.AddListener(() =>
            {
                Content.Find("GameMode/ArchiveList").gameObject.GetComponent<ScrollRectCenter>().On(list.index);
                OnGameMode(list.index);
            });
            GameMode_Button[i].GetComponent<Image>().color = new Color(0, 0, 0, 0);
            GameMode_[i] = Content.Find("GameMode/ArchiveList/Viewport/Content").GetChild(i).GetChild(0).GetComponent<Text>();
        }
        for (int i = 0; i < 5; i++)
        {
            DefficultyButton[i] = Content.Find("Defficulty/ArchiveList/Viewport/Content").GetChild(i).GetComponent<Button>();
            list list = DefficultyButton[i].gameObject.AddComponent<list>();
            list.index = i;
            DefficultyButton[i].onClick.AddListener(() =>
            {
                Content.Find("Defficulty/ArchiveList").gameObject.GetComponent<ScrollRectCenter>().On(list.index);
                OnDefficulty(list.index);
            });
            DefficultyButton[i].GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Defficulty[i] = Content.Find("Defficulty/ArchiveList/Viewport/Content").GetChild(i).GetChild(0).GetComponent<Text>();
        }

        // This listener is the only writer of ArchiveName, so the name sent on Start is whatever
        // the field last held.
        ArchiveInput.onValueChanged.AddListener((string input) =>
        {
            ArchiveName = input;
        });
        StartGame.onClick.AddListener(() =>
        {
            // An empty save name blocks starting: no sound plays and the page stays open.
            if (string.IsNullOrEmpty(ArchiveName))
                return;
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ShowPage<UIGameCampPage>(new GameData.UIGameSettings
            {
                GameTybe= GameTybe,
                ArchiveName=ArchiveName,
                NumberOfCamps = NumberOfCamps,
                GameDifficulty = GameDifficulty,
                GameMode=GameMode
            });
        });
        ArchiveInput.text = string.Empty;
        // Under the Default device setting, three top-level children, the title and the tip
        // panel's sixth child move to fixed anchored positions.
        if (GameManager.Instance.iPhone == GameData.IPhone.Default)
        {
            transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(375, -240);
            transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -200);
            transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -670);
            transform.GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 185);
            IMAGE.transform.GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 440);
        }
        
    }
    /// <summary>
    /// Dispatches on data: a GameTybe is stored and falls through to a full refresh, while any
    /// other non-null value is cast to int, and 3, 4 or 5 re-applies the centred child of list 0, 1
    /// or 2 before returning early, leaving labels and defaults untouched.
    /// </summary>
    public override void Refresh()
    {
        if (data is GameData.GameTybe)
        {
            GameTybe = (GameData.GameTybe)data;
        }
        else if(data!=null)
        {
            switch ((int)data)
            {
                case 3:
                    OnPlayer(ScrollRectCenter[0]._curCenterChildIndex);
                    break;
                case 4:
                    OnGameMode(ScrollRectCenter[1]._curCenterChildIndex);
                    break;
                case 5:
                    OnDefficulty(ScrollRectCenter[2]._curCenterChildIndex);
                    break;
            }
            return;
        }

        // 中文 keeps the title at normal weight; every other language makes it bold.
        if (GameManager.Instance.SettingsDate.language == GameData.language.中文)
        {
            UINameText.fontStyle = FontStyle.Normal;
        }
        else
        {
            UINameText.fontStyle = FontStyle.Bold;
        }
        UINameText.text = LocalizationManager.Get("setup");
        GameNameText.text = LocalizationManager.Get("game_name");
        PlayerText.text = LocalizationManager.Get("players");
        for (int i = 0; i < 3; i++)
        {
            // Labels read 2, 3 and 4 for entries 0, 1 and 2.
            Player[i].text = (i + 2).ToString();
        }
        GameModeText.text = LocalizationManager.Get("game_mode");
        GameMode_[0].text = LocalizationManager.Get("conquer");
        GameMode_[1].text = LocalizationManager.Get("dominate");
        DefficultyText.text = LocalizationManager.Get("difficulty");
        for (int i = 0; i < 5; i++)
        {
            // Keys run from difficulty1 to difficulty5 for entries 0 to 4.
            Defficulty[i].text = LocalizationManager.Get("difficulty" + (i + 1).ToString());
        }
        StartGameText.text = LocalizationManager.Get("next");
        // Runs on every full refresh, so reopening the page resets the three choices but keeps a
        // typed save name.
        Default();
        // Only an empty field gets the localized archive prefix followed by GameData.Player, so a
        // name the player typed survives a refresh.
        if (ArchiveInput.text.Length==0)
        ArchiveInput.text = LocalizationManager.Get("archive")+ GameManager.Instance.GameData.Player;
    }
    /// <summary>
    /// Gives the chosen entry an opaque white background and black text, and the others a
    /// transparent background and white text, then stores the index. The sound check compares
    /// against the old NumberOfCamps before it is overwritten, so reselecting the same entry stays
    /// silent once Music exists.
    /// </summary>
    public void OnPlayer(int index)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i != index)
            {
                PlayerButton[i].image.color = new Color(0, 0, 0, 0);
                Player[i].color=new Color(1, 1, 1, 1);
            }
            else
            {
                PlayerButton[i].image.color = new Color(1, 1, 1, 1);
                Player[i].color = new Color(0, 0, 0, 1);
            }
        }
        if (Music == null || (NumberOfCamps != index && !Music.Playing))
        {
            Music = AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
        }
        NumberOfCamps = index;
    }
    /// <summary>
    /// Maps the current GameMode to 0 or 1 before overwriting it, so the sound check compares the
    /// old and new choice. tempGameMode stays -1 if the mode is neither, which counts as a change.
    /// An index other than 0 or 1 leaves GameMode unchanged.
    /// </summary>
    public void OnGameMode(int index)
    {
        for (int i = 0; i < 2; i++)
        {
            if (i != index)
            {
                GameMode_Button[i].image.color = new Color(0, 0, 0, 0);
                GameMode_[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                GameMode_Button[i].image.color = new Color(1, 1, 1, 1);
                GameMode_[i].color = new Color(0, 0, 0, 1);
            }
        }
        int tempGameMode = -1;
        switch (GameMode)
        {
            case GameData.GameMode.Conquer:
                tempGameMode = 0;
                break;
            case GameData.GameMode.Dominate:
                tempGameMode = 1;
                break;
        }
        switch (index)
        {
            case 0:
                GameMode = GameData.GameMode.Conquer;
                break;
            case 1:
                GameMode = GameData.GameMode.Dominate;
                break;
        }
        if (Music==null||( tempGameMode != index && !Music.Playing))
        {
            Music = AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
        }
    }
    /// <summary>
    /// Same highlight and sound rule as OnPlayer; GameDifficulty keeps the index 0–4, so Default's
    /// 2 selects the third, middle entry.
    /// </summary>
    public void OnDefficulty(int index)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i != index)
            {
                DefficultyButton[i].image.color = new Color(0, 0, 0, 0);
                Defficulty[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                DefficultyButton[i].image.color = new Color(1, 1, 1, 1);
                Defficulty[i].color = new Color(0, 0, 0, 1);
            }
        }
        if (Music == null||( GameDifficulty != index && !Music.Playing))
        {
            Music = AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
        }
        GameDifficulty = index;
    }
    /// <summary>
    /// Resets to player index 1 (shown as 3), mode 0 and difficulty 2; only the player and
    /// difficulty lists are recentred here.
    /// </summary>
    public void Default()
    {
        ScrollRectCenter[0].On(1);
        OnPlayer(1);
        OnGameMode(0);
        OnDefficulty(2);
        ScrollRectCenter[2].On(2);
    }
}
