/*
 * Builds the save-selection list for one game mode, single player or hot seat. Refresh takes the
 * mode from the page data, sets localized labels and calls Create. Create destroys the previous
 * rows, drops saves that GameManager's IsArchive rejects, clones a hidden template row for each
 * remaining save, and adds a tutorial row while the Delet setting is false. Row buttons find their
 * row through the EventSystem selection. The start button loads that save; the delete button opens
 * a confirmation panel, and confirming removes the save and rebuilds the list. Hide and Create
 * both clear the rows through OnDestroy, and the template itself is never destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UINewGamePage : TinyTeam.UI.TTUIPage
{
    private Button Back;
    private Button NewGame;

    private Button Determine;
    private Button Cancel;

    private Button NoviceDetermine;
    private Button NoviceCancel;

    private Text UINameText;
    private Text NewGameText;
    private Text AcitveGameText;
    private Text DetermineTextText;
    private Text DetermineText;
    private Text CancelText;
    private Text NoviceDeletTextText;
    private Text NoviceDeletText;
    private Text NoviceCancelText;

    /// <summary>
    /// Mode whose archive list is shown. Refresh sets it from the page data and leaves it unchanged
    /// when the data is null. It selects Archive1 for Single or Archive2 for HotSeat in Create and
    /// ShowDesc.
    /// </summary>
    private GameData.GameTybe GameTybe;
    /// <summary>
    /// Hidden template row inside the list content. Every save row and the tutorial row is an
    /// Instantiate copy of it, placed under the same parent.
    /// </summary>
    private GameObject Archivelltem;

    private GameObject DeletPage;
    private GameObject NoviceDeletPage;

    /// <summary>
    /// Holds only the clones made by Create, so OnDestroy never destroys the template and it stays
    /// available for the next rebuild.
    /// </summary>
    private List<GameObject> ArchivelItemS = new List<GameObject>();
    /// <summary>
    /// Row whose delete button was pressed last. ShowDesc sets it and OnDetermine reads it, so
    /// confirming relies on ShowDesc having run first.
    /// </summary>
    private Archivelltem currentItem;

    public UINewGamePage() : base(TinyTeam.UI.UIType.Normal, TinyTeam.UI.UIMode.HideOther, TinyTeam.UI.UICollider.Normal)
    {
        uiPath = "MueUI/UINewGame";
    }
    public override void Awake(GameObject go)
    {
        Back = transform.Find("Back").GetComponent<Button>();
        NewGame = transform.Find("NewGame").GetComponent<Button>();

        // Under each panel's Image, child 0 is the message text, child 1 the confirm button and
        // child 2 the cancel button. Reordering that hierarchy breaks these index lookups.
        Determine = transform.Find("DeletPage/Image").GetChild(1).GetComponent<Button>();
        Cancel = transform.Find("DeletPage/Image").GetChild(2).GetComponent<Button>();

        NoviceDetermine = transform.Find("NoviceDeletPage/Image").GetChild(1).GetComponent<Button>();
        NoviceCancel = transform.Find("NoviceDeletPage/Image").GetChild(2).GetComponent<Button>();


        UINameText = transform.Find("UIName").GetComponent<Text>();
        NewGameText = transform.Find("NewGame").GetChild(0).GetComponent<Text>();
        AcitveGameText = transform.Find("ArchiveList/Viewport/Content/AcitveGame").GetComponent<Text>();

        DetermineTextText = transform.Find("DeletPage/Image").GetChild(0).GetComponent<Text>();
        DetermineText = transform.Find("DeletPage/Image").GetChild(1).GetChild(0).GetComponent<Text>();
        CancelText = transform.Find("DeletPage/Image").GetChild(2).GetChild(0).GetComponent<Text>();

        NoviceDeletTextText = transform.Find("NoviceDeletPage/Image").GetChild(0).GetComponent<Text>();
        NoviceDeletText = transform.Find("NoviceDeletPage/Image").GetChild(1).GetChild(0).GetComponent<Text>();
        NoviceCancelText = transform.Find("NoviceDeletPage/Image").GetChild(2).GetChild(0).GetComponent<Text>();




        // Both panels start hidden; only ShowDesc and BranchesDelete show them.
        DeletPage = transform.Find("DeletPage").gameObject;
        DeletPage.SetActive(false);

        NoviceDeletPage = transform.Find("NoviceDeletPage").gameObject;
        NoviceDeletPage.SetActive(false);

        // The template gets its Archivelltem component and Init call once, before any cloning, so
        // every clone carries the component copied from it. It is then hidden so that only the
        // clones appear in the list.
        Archivelltem = transform.Find("ArchiveList/Viewport/Content/item").gameObject;
        Archivelltem.AddComponent<Archivelltem>();
        Archivelltem.GetComponent<Archivelltem>().Init();
        Archivelltem.SetActive(false);

      

        // With the Default device setting, direct children 1 to 5 are moved and child 4 is
        // resized. These values assume the prefab's current child order.
        if(GameManager.Instance.iPhone == GameData.IPhone.Default)
        {
            transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -170);
            transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(375, -210);
            transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -320);
            transform.GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 596.1f);
            transform.GetChild(4).GetComponent<RectTransform>().sizeDelta = new Vector2(710, 1192.2f);
            transform.GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1190f);
        }


        Back.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("cancel");
            TinyTeam.UI.TTUIPage.ClosePage();
        });

        // The current mode is passed as page data to UIGameSettingsPage.
        NewGame.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("determine");
            TinyTeam.UI.TTUIPage.ShowPage<UIGameSettingsPage>(GameTybe);
        });

        // Clearing currentItem on cancel means OnDetermine has no row until ShowDesc picks one
        // again.
        Cancel.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("cancel");
            currentItem = null;
            DeletPage.SetActive(false);
        });

        Determine.onClick.AddListener(OnDetermine);


        NoviceCancel.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("cancel");
            NoviceDeletPage.SetActive(false);
        });

        // Setting Delet and saving stops Create from building the tutorial row, and calling Create
        // right away removes the row that is already on screen.
        NoviceDetermine.onClick.AddListener(() => {
            GameManager.Instance.SettingsDate.Delet = true;
            GameManager.Instance.SaveSettings();
            Create();
            NoviceDeletPage.SetActive(false);
        });
    }

    /// <summary>
    /// The rows are destroyed before the base class hides the page, so the next Refresh rebuilds
    /// them from the current save data.
    /// </summary>
    public override void Hide()
    {
        OnDestroy();
        base.Hide();
    }

    public void OnDestroy()
    {
        for (int i = 0; i < ArchivelItemS.Count; i++)
        {
            UnityEngine.Object.Destroy(ArchivelItemS[i]);
        }

        ArchivelItemS.Clear();
    }

    public override void Refresh()
    {
        // data is the argument given to ShowPage. When it is null, the previous GameTybe is kept,
        // and a fresh page starts with the enum's default value.
        if (data != null)
        {
            GameTybe = (GameData.GameTybe)data;
        }

  
        NewGameText.text = LocalizationManager.Get("new_game");

        switch (GameTybe)
        {
            case GameData.GameTybe.Single:
                // Chinese titles use normal weight; all other languages use bold.
                if (GameManager.Instance.SettingsDate.language == GameData.language.中文)
                {
                    UINameText.fontStyle = FontStyle.Normal;
                }
                else
                {
                    UINameText.fontStyle = FontStyle.Bold;
                }

                UINameText.text = LocalizationManager.Get("single_player");

                break;

            case GameData.GameTybe.HotSeat:
                UINameText.text = LocalizationManager.Get("pass&play");

                break;

        }

        AcitveGameText.text = LocalizationManager.Get("active_game");
        DetermineText.text = LocalizationManager.Get("sure");
        CancelText.text = LocalizationManager.Get("cancel");


        Create();
    }

    public void Create()
    {
        // Old rows are cleared first so that repeated calls do not stack duplicates.
        OnDestroy();


        switch (GameTybe)
        {
            case GameData.GameTybe.Single:
                // Entries that IsArchive rejects are removed from the stored list, and i--
                // re-checks the slot the next entry shifted into. Example: with Archive1 = [A, B,
                // C] and B rejected, B is removed at i = 1 and i drops to 0. The loop then moves
                // to i = 1 and builds C with number 1, which matches its new index as ShowDesc and
                // OnDetermine expect.
                for (int i = 0; i < GameManager.Instance.GameData.Archive1.Count; i++)
                {
                    if (GameManager.Instance.IsArchive(GameTybe, GameManager.Instance.GameData.Archive1[i].Player))
                    {
                        CreateArchiveItem(GameManager.Instance.GameData.Archive1[i], i);

                    }
                    else
                    {
                        GameManager.Instance.GameData.Archive1.RemoveAt(i);
                        i--;
                    }
                }
                break;
            case GameData.GameTybe.HotSeat:
                for (int i = 0; i < GameManager.Instance.GameData.Archive2.Count; i++)
                {
                    if (GameManager.Instance.IsArchive(GameTybe, GameManager.Instance.GameData.Archive2[i].Player))
                    {
                        CreateArchiveItem(GameManager.Instance.GameData.Archive2[i], i);

                    }
                    else
                    {
                        GameManager.Instance.GameData.Archive2.RemoveAt(i);
                        i--;
                    }
                }
                break;
        }


        // The tutorial row is built only while the Delet setting is false.
        if(!GameManager.Instance.SettingsDate.Delet)
        {
            var item = UnityEngine.Object.Instantiate(Archivelltem, Archivelltem.transform.parent);

            // The tutorial row is not a save, so the Archivelltem component copied from the
            // template is removed. The row is wired to BranchesDelete and BranchesStart instead of
            // the save handlers.
            UnityEngine.Object.Destroy(item.GetComponent<Archivelltem>());
            item.transform.localScale = Vector3.one;
            // This row is created after all save rows and moved to sibling index 1, so it appears
            // above them.
            item.transform.SetSiblingIndex(1);


            item.transform.GetChild(0).GetComponent<Image>().sprite = Camera.main.GetComponent<MuenUI>().MuenUISprites.PlayerCampSprite[0];
            item.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("guidance_name");

            // Only the first label of the info block is kept. The other three children are
            // destroyed, and the remaining label is resized and centred.
            UnityEngine.Object.Destroy(item.transform.GetChild(1).GetChild(0).GetChild(1).gameObject);
            UnityEngine.Object.Destroy(item.transform.GetChild(1).GetChild(0).GetChild(2).gameObject);
            UnityEngine.Object.Destroy(item.transform.GetChild(1).GetChild(0).GetChild(3).gameObject);

            item.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 110);
            item.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0,0);

            if(GameManager.Instance.SettingsDate.CompleteNewbieGuide)
            {
                item.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                item.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
            }

            item.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);



            // The layout matches the save rows: child 1 of the second block is the delete button
            // and child 0 is the start button.
            item.transform.GetChild(1).GetChild(1).GetComponent<Button>().onClick.AddListener(BranchesDelete);
            item.transform.GetChild(1).GetChild(0).GetComponent<Button>().onClick.AddListener(BranchesStart);


            item.SetActive(true);

            ArchivelItemS.Add(item);
        }


        // While NoviceTeaching is set, the ScrollRect on child 4 is switched off and the second
        // tutorial page is shown over this one.
        if(GameManager.Instance.SettingsDate.NoviceTeaching)
        {
            transform.GetChild(4).GetComponent<ScrollRect>().enabled = false;
            TinyTeam.UI.TTUIPage.ShowPage<UINoviceTeaching2Page>();

        }
    }
    /// <summary>
    /// Marks the tutorial as running and switches UItybe to Loading, then loads the scene named
    /// "Loading"; the NoviceTeaching flag is not saved here.
    /// </summary>
    public void BranchesStart()
    {
        GameManager.Instance.SettingsDate.NoviceTeaching = true;
        GameManager.Instance.UItybe = GameData.UItybe.Loading;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// Only fills in the tutorial confirmation texts and shows the panel. The actual removal
    /// happens in the NoviceDetermine listener.
    /// </summary>
    public void BranchesDelete()
    {
        NoviceDeletTextText.text = LocalizationManager.Get("guidance_delete");
        NoviceDeletText.text = LocalizationManager.Get("sure");
        NoviceCancelText.text = LocalizationManager.Get("cancel");

        NoviceDeletPage.SetActive(true);

    }


    /// <summary>
    /// number is the entry's index in Archive1 or Archive2. It is passed to the row's Refresh and
    /// later read back from the row's number field to load or remove that entry.
    /// </summary>
    public void CreateArchiveItem(GameData.Archive Archive, int number)
    {
        GameObject item = UnityEngine.Object.Instantiate(Archivelltem, Archivelltem.transform.parent);
        item.transform.localScale = Vector3.one;
        // Each new row is moved to sibling index 1, so a row created later sits above earlier
        // ones. For example, saves 0, 1 and 2 end up listed as 2, 1, 0.
        item.transform.SetSiblingIndex(1);

        Archivelltem arc = item.GetComponent<Archivelltem>();
        arc.Refresh(Archive, number);

        ArchivelItemS.Add(item);

        // Every row shares the same handlers. The handlers learn which row was clicked from the
        // EventSystem selection, not from a captured argument.
        item.transform.GetChild(1).GetChild(1).GetComponent<Button>().onClick.AddListener(OnClickDeleteItem);
        item.transform.GetChild(1).GetChild(0).GetComponent<Button>().onClick.AddListener(StartTheGame);
        item.SetActive(true);
    }

    public void StartTheGame()
    {
        AudioManager.Instance.PlayNewSound("determine");

        // The selected object is the start button at row/child 1/child 0, so parent.parent is the
        // row itself.
        var archiveItem = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent.parent.GetComponent<Archivelltem>();

        // Object.Destroy is deferred to the end of the frame, so archiveItem.number can still be
        // read after Hide destroys the rows.
        Hide();
        GameManager.Instance.ReadTheArchive(GameTybe, archiveItem.number);
    }
    private void OnClickDeleteItem()
    {
        AudioManager.Instance.PlayNewSound("determine");

        var item = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent.parent.GetComponent<Archivelltem>();

       
        ShowDesc(item);
    }

    private void ShowDesc(Archivelltem item)
    {
        currentItem = item;
        switch (GameTybe)
        {
            case GameData.GameTybe.Single:
                // The message is rich text: the save's GameName in large bold, then the localized
                // delete prompt. item.number indexes the mode's archive list directly, so it must
                // still match that entry's current index.
                DetermineTextText.text = "<b><size=47>" + GameManager.Instance.GameData.Archive1[item.number].GameName + "</size></b>\n\n" + "<b><size=32>" + LocalizationManager.Get("delete_game") + "</size></b> ";
                break;
            case GameData.GameTybe.HotSeat:
                DetermineTextText.text = "<b><size=47>" + GameManager.Instance.GameData.Archive2[item.number].GameName + "</size></b>\n\n" + "<b><size=32>" + LocalizationManager.Get("delete_game") + "</size></b> ";
                break;
        }
        DeletPage.SetActive(true);
    }

    private void OnDetermine()
    {
        AudioManager.Instance.PlayNewSound("checked");

        // Remove receives the mode and the stored index. Create then rebuilds every row, so the
        // remaining saves get numbers that match the shortened list.
        GameManager.Instance.Remove(GameTybe, currentItem.number);

        DeletPage.SetActive(false);

        Create();
    }
}
