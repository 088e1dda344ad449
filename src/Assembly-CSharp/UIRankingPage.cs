/*
 * Shows a top-ten high score table for one of four categories, chosen by two toggle buttons:
 * conquer or dominate, and single player or hot seat. Awake caches the header labels and the
 * hidden row template, then applies the current toggle state to the buttons. Refresh localizes the
 * title and column headers, then calls Create. Create clears the old rows, picks the matching list
 * from GameData, sorts it by score from highest down, trims it to ten and clones one row per
 * entry. Each toggle click flips its flag, updates the button text and colour, and rebuilds the
 * table.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
public class UIRankingPage : TinyTeam.UI.TTUIPage
{
    private Button Back;
    private Button ConquerOrDominate;
    private Button SingleOrHotSeat;
    private Text UINameText;
    private Text ConquerOrDominateText;
    private Text SingleOrHotSeatText;
    private Text RankingText;
    private Text NameText;
    private Text DefficultyText;
    private Text TheNumberOfText;
    private Text RoundsText;
    private Text ScoreText;
    /// <summary>
    /// Header row holding the column titles. It is separate from Item, the hidden list template
    /// under the scroll content.
    /// </summary>
    private GameObject RankingItem;
    private GameObject Item;
    /// <summary>
    /// Refers to the list held in GameData, not a copy, so the sort and trim in Create change the
    /// stored rankings. It is null after OnDestroy until Create assigns it again.
    /// </summary>
    public List<GameData.Rankings> Ranking;
    private List<GameObject> RankingItemS= new List<GameObject>();

    /// <summary>
    /// Both toggles start on true, meaning conquer and single player. Together the two flags select
    /// one of four lists in Create.
    /// </summary>
    private bool Conquer=true;
    private bool Single = true;

    /// <summary>
    /// color1 marks a toggle in its true state and color2 in its false state.
    /// </summary>
    private Color color1 = new Color(0.98f, 0.282f, 0.561f,0.8f);
    private Color color2 = new Color(0f, 0.522f, 0.855f,1f);
    public UIRankingPage() : base(TinyTeam.UI.UIType.Normal, TinyTeam.UI.UIMode.HideOther, TinyTeam.UI.UICollider.Normal)
    {
        uiPath = "MueUI/UIRanking";
    }
    public override void Awake(GameObject go)
    {
        Back = transform.Find("Back").GetComponent<Button>();
        ConquerOrDominate = transform.Find("ConquerOrDominate").GetComponent<Button>();
        SingleOrHotSeat = transform.Find("SingleOrHotSeat").GetComponent<Button>();
        RankingItem= transform.Find("item").gameObject;
        Item = transform.Find("RankingList/Viewport/Content/item").gameObject;
        // The template gets its RankingItem component and Init call once, before any cloning; each
        // clone is then filled through Show.
        Item.AddComponent<RankingItem>();
        Item.GetComponent<RankingItem>().Init();
        Item.SetActive(false);

        UINameText = transform.Find("UIName").GetComponent<Text>();
        ConquerOrDominateText = transform.Find("ConquerOrDominate").GetChild(0).GetComponent<Text>();
        SingleOrHotSeatText = transform.Find("SingleOrHotSeat").GetChild(0).GetComponent<Text>();


        RankingText = RankingItem.transform.Find("Ranking").GetComponent<Text>();
        DefficultyText = RankingItem.transform.Find("Defficulty").GetComponent<Text>();
        NameText = RankingItem.transform.Find("Name").GetComponent<Text>();
        TheNumberOfText = RankingItem.transform.Find("TheNumberOf").GetComponent<Text>();
        RoundsText = RankingItem.transform.Find("Rounds").GetComponent<Text>();
        ScoreText = RankingItem.transform.Find("Score").GetComponent<Text>();



        // With the Default device setting, children are moved and resized by index, so these
        // values assume the prefab's child order.
        if (GameManager.Instance.iPhone == GameData.IPhone.Default)
        {
            transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-200);
            transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(375,-240);
            transform.GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(375,-305);
            transform.GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 449);
            transform.GetChild(6).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -180);
            transform.GetChild(6).GetComponent<RectTransform>().sizeDelta = new Vector2(690f,1262f);
            transform.GetChild(7).GetComponent<RectTransform>().anchoredPosition = new Vector2(370, -430);
        }

        Back.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("cancel");
            TinyTeam.UI.TTUIPage.ClosePage();
        });

        ConquerOrDominate.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("checked");
            Conquer = !Conquer;
            if (Conquer)
            {
                ConquerOrDominateText.text = LocalizationManager.Get("conquer");
                ConquerOrDominate.GetComponent<Image>().color = color1;

            }
            else
            {
                ConquerOrDominateText.text = LocalizationManager.Get("dominate");
                ConquerOrDominate.GetComponent<Image>().color = color2;
            }
            Create();
        });

        SingleOrHotSeat.onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("checked");
            Single = !Single;
            if (Single)
            {
                SingleOrHotSeatText.text = LocalizationManager.Get("single_player");
                SingleOrHotSeat.GetComponent<Image>().color = color1;
            }
            else
            {
                SingleOrHotSeatText.text = LocalizationManager.Get("pass&play");
                SingleOrHotSeat.GetComponent<Image>().color = color2;
            }
            Create();
        });


        // Applies the initial flags so that the labels and colours match before the first click.
        if (Conquer)
        {
            ConquerOrDominateText.text = LocalizationManager.Get("conquer");
            ConquerOrDominate.GetComponent<Image>().color = color1;
        }
        else
        {
            ConquerOrDominateText.text = LocalizationManager.Get("dominate");
            ConquerOrDominate.GetComponent<Image>().color = color2;
        }

        if (Single)
        {
            SingleOrHotSeatText.text = LocalizationManager.Get("single_player");
            SingleOrHotSeat.GetComponent<Image>().color = color1;
        }
        else
        {
            SingleOrHotSeatText.text = LocalizationManager.Get("pass&play");
            SingleOrHotSeat.GetComponent<Image>().color = color2;
        }

    }
    public override void Hide()
    {
        OnDestroy();
        base.Hide();
    }

    public override void Refresh()
    {
        if (GameManager.Instance.SettingsDate.language == GameData.language.中文)
        {
            UINameText.fontStyle = FontStyle.Normal;
        }
        else
        {
            UINameText.fontStyle = FontStyle.Bold;
        }


        UINameText.text = LocalizationManager.Get("high_scores");
        RankingText.text = LocalizationManager.Get("ranking");
        DefficultyText.text = LocalizationManager.Get("difficulty");
        NameText.text = LocalizationManager.Get("player");
        TheNumberOfText.text = LocalizationManager.Get("players");
        RoundsText.text = LocalizationManager.Get("turns");
        ScoreText.text = LocalizationManager.Get("score");
        Create();
    }

    public void OnDestroy()
    {
        for (int i = 0; i < RankingItemS.Count; i++)
        {
            UnityEngine.Object.Destroy(RankingItemS[i]);
        }

        RankingItemS.Clear();
        // Ranking is released here and reassigned by the next Create.
        Ranking = null;
    }

    public void Create()
    {
        OnDestroy();

        if (Conquer)
        {
            if (Single)
            {
                Ranking = GameManager.Instance.GameData.ConquerAndSingle;
            }
            else
            {
                Ranking = GameManager.Instance.GameData.ConquerAndHotSeat;
            }
        }
        else
        {
            if (Single)
            {
                Ranking = GameManager.Instance.GameData.DominateAndSingle;
            }
            else
            {
                Ranking = GameManager.Instance.GameData.DominateAndHotSeat;
            }
        }


        // The comparator returns -1 when the first score is larger, so higher scores come first.
        // Equal scores compare as 0, and List.Sort does not keep their original order. Example:
        // scores 50, 80, 20, 80 sort to 80, 80, 50, 20.
        Ranking.Sort((ranking1, ranking2) => { return ranking1.Score>ranking2.Score ? -1 : (ranking1.Score<ranking2.Score ? 1 : 0); });

        // Everything past index 9 is removed from the stored list itself. With 12 entries, ranks 1
        // to 10 stay and the last two are dropped from GameData.
        if(Ranking.Count>10)
        {
            Ranking.RemoveRange(10, Ranking.Count - 10);
        }

        for (int i = 0; i < Ranking.Count; i++)
        {
            // Ranks are 1-based, so the entry at index 0 is shown as rank 1.
            CreateRankingItem(Ranking[i],i+1);
        }


    }

    public void CreateRankingItem(GameData.Rankings Rankings,int rank)
    {
        // Each clone goes under the template's parent at unit scale and is added to RankingItemS
        // so OnDestroy can remove it.
        GameObject newItem = UnityEngine.Object.Instantiate(Item, Item.transform.parent);
        newItem.transform.localScale = Vector3.one;
        newItem.GetComponent<RankingItem>().Show(Rankings, rank);
        newItem.SetActive(true);
        RankingItemS.Add(newItem);
    }
}
