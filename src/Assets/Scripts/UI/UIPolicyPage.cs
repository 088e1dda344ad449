/*
 * Policy tree screen over the current player's SkillTree: three trees of seven policies, each
 * shown as taken, open or locked, plus the unspent points. Buttons call Take, which spends one
 * point on an open, untaken policy and applies any side effect. Take then updates the menu's red
 * marker, shows the info page again and refreshes this page.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 政策树：三棵树各七项政策、已采纳的、可采纳的与剩余点数；数据为 -1（新手教程）时只显示不操作
/// </summary>
public class UIPolicyPage : TTUIPage
{
    /// <summary>
    /// True when the page was shown with the boxed int -1; Take then does nothing and Back is
    /// hidden.
    /// </summary>
    bool Novice;

    public UIPolicyPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIPolicy";
    }

    public override void Awake(GameObject go)
    {
        for (int t = 1; t <= 3; t++)
        {
            transform.Find("Skil_" + t + "/Title").GetComponent<Text>().text = LocalizationManager.Get("policy_tree_" + t);
            for (int i = 0; i < 7; i++)
            {
                // These are copies of the loop variables, because a C# for loop shares t and i
                // across iterations; without them every listener would see the final values 4 and
                // 7.
                int tybe = t;
                int id = i;
                transform.Find("Skil_" + t + "/" + i).GetComponent<Button>().onClick.AddListener(() => Take(tybe, id));
            }
        }
        transform.Find("Back/Text").GetComponent<Text>().text = LocalizationManager.Get("back");
        transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            Hide();
        });
    }

    public override void Refresh()
    {
        Novice = data is int && (int)data == -1;
        GameData.SkillTree skillTree = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree;
        transform.Find("Points").GetComponent<Text>().text = LocalizationManager.Get("policy_points") + " " + skillTree.NotAssigned;
        for (int t = 1; t <= 3; t++)
        {
            bool[] tree = Tree(skillTree, t);
            for (int i = 0; i < 7; i++)
            {
                // Taken wins over open, and open follows the same prerequisite rule that Take
                // checks.
                string state = tree[i] ? "policy_taken" : Open(tree, i) ? "policy_open" : "policy_locked";
                transform.Find("Skil_" + t + "/" + i + "/Text").GetComponent<Text>().text = LocalizationManager.Get("policy_" + t + "_" + i) + " - " + LocalizationManager.Get(state);
            }
        }
        transform.Find("Back").gameObject.SetActive(!Novice);
    }

    static bool[] Tree(GameData.SkillTree skillTree, int tybe)
    {
        // Any tree number other than 1 or 2 selects Skil_3.
        return tybe == 1 ? skillTree.Skil_1 : tybe == 2 ? skillTree.Skil_2 : skillTree.Skil_3;
    }

    //与 Game.AddPolicy 相同的前提：0、1 随时；2、3 要 0；4 要 0 或 1；5、6 要 1
    static bool Open(bool[] tree, int id)
    {
        switch (id)
        {
            case 2:
            case 3:
                return tree[0];
            case 4:
                return tree[0] || tree[1];
            case 5:
            case 6:
                return tree[1];
        }
        return true;
    }

    //采纳一项政策：花一点，效果与 Game.AddPolicy 相同
    void Take(int tybe, int id)
    {
        int player = GameManager.Instance.CurrentPlayer();
        GameData.SkillTree skillTree = GameManager.Instance.Completefile.Playeinfo[player].SkillTree;
        bool[] tree = Tree(skillTree, tybe);
        // Rejects tutorial mode, no points left, a policy already taken, or a locked one, before
        // any sound plays or anything changes.
        if (Novice || skillTree.NotAssigned < 1 || tree[id] || !Open(tree, id))
        {
            return;
        }
        AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
        tree[id] = true;
        skillTree.NotAssigned -= 1;
        // Tree 1 policy 4 raises population by the player's farmland count; for example, 3 farms
        // take it from 5 to 8.
        if (tybe == 1 && id == 4)
        {
            GameManager.Instance.Completefile.Playeinfo[player].Population += Game.Instance.List[player].Farmland.Count;
        }
        if (tybe == 3 && id == 0)
        {
            GameManager.Instance.Completefile.Playeinfo[player].Population += 3;
        }
        // Gives skill 15 to each current unit that lacks it, so no unit gets it twice.
        if (tybe == 3 && id == 6)
        {
            foreach (Tile item in Game.Instance.List[player].Unit)
            {
                if (!item.UnitInfo.Unit.SKill.Contains(15))
                {
                    item.UnitInfo.Unit.SKill.Add(15);
                }
            }
        }
        // The marker stays on while points remain; spending the last point turns it off.
        Game.Instance.UiMenu.PolicyRed = skillTree.NotAssigned >= 1;
        // Shows the menu again only if it is already showing, so its red marker updates without
        // opening the menu.
        if (Game.Instance.Menu)
        {
            ShowPage<UIGameMenuPage>();
        }
        ShowPage<UIGameMenuInfoPage>();
        Refresh();
    }
}
