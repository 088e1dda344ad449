/*
 * Owns the game camera and the current selection, and turns taps on map tiles into game actions.
 * Generate places the camera at the saved position or at the map centre and may start the
 * tutorial. OnTap picks one action per tap, and Show keeps only one of four side pages open.
 * Selected and stratification record what is chosen, and only an own unit selected with
 * Stratification.Unit can move or attack. The tutorial counter Novice is advanced by initNextui,
 * either from page buttons or from Update when the turn returns to the player in round 2.
 */
using System.Collections.Generic;
using GameData;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 相机与选中对象；相机位置限制在 minx..maxx、miny..maxy 内
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    /// <summary>
    /// These are bounds in world units. setPOS clamps x and y to them and never changes z.
    /// </summary>
    public int minx;
    public int maxx;
    public int miny;
    public int maxy;
    public GameObject Selected;
    /// <summary>
    /// This is Unit when Selected is a unit, and IsUnit when a city or plain tile was chosen.
    /// </summary>
    public GameData.Stratification stratification;
    /// <summary>
    /// While either flag is true, OnTap ignores every tap.
    /// </summary>
    public bool UseMode;
    public bool Wait1;
    //新手教程进行到的步骤
    public int Novice;

    void Awake()
    {
        Instance = this;
    }

    //对局开始：读档时回到保存的位置，否则对准地图中央
    public void Generate()
    {
        GameData.GameSettings settings = GameManager.Instance.Completefile.GameSettings;
        // The centre uses integer division. For example, minx 0 and maxx 9 give x = 4.
        setPOS(settings.Archive ? settings.CameraPos : new Vector3((minx + maxx) / 2, (miny + maxy) / 2, 0));
        //新手教程：欢迎页面，关闭后进入下一步
        if (GameManager.Instance.SettingsDate.NoviceTeaching)
        {
            TTUIPage.ShowPage<UINovicePage>();
            Transform page = TTUIPage.allPages["UINovicePage"].transform;
            page.Find("Text").GetComponent<Text>().text = LocalizationManager.Get("guidance_1");
            page.Find("Button/Text").GetComponent<Text>().text = LocalizationManager.Get("Ok_Recover");
            // Closing the welcome page advances the tutorial to step 1.
            page.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                TTUIPage.ClosePage<UINovicePage>();
                initNextui();
            });
        }
    }

    public void setPOS(Vector3 position)
    {
        // Example: with bounds 0..10 and 0..15, the position (-3, 20) becomes (0, 15), keeping the
        // camera's current z.
        transform.position = new Vector3(Mathf.Clamp(position.x, minx, maxx), Mathf.Clamp(position.y, miny, maxy), transform.position.z);
    }

    public void SaveCameraPos()
    {
        GameManager.Instance.Completefile.GameSettings.CameraPos = transform.position;
    }

    //点击地图：回合交接中（UseMode）或新手引导等待中（Wait1）不响应。点自己的单位选中它；选中单位后点地块移动、点相邻敌方单位攻击；
    //点自己单位头上的气泡占领；点城市打开城市页面；其他地块显示地块信息
    public void OnTap(Tile tile)
    {
        if (UseMode || Wait1)
        {
            return;
        }
        int camp = GameManager.Instance.CurrentCamp();
        List<Tile> units = Game.Instance.List[GameManager.Instance.CurrentPlayer()].Unit;
        // The selection counts as an actionable unit only if it is still among the current
        // player's units. A stale selection therefore cannot move or attack.
        UnitInfo unit = stratification == Stratification.Unit && Selected != null && units.Contains(Selected.GetComponent<Tile>()) ? Selected.GetComponent<UnitInfo>() : null;
        // A bubble tap takes priority over everything else. Bubbles over other players' units are
        // ignored.
        if (tile.BubbleInfo != null)
        {
            if (units.Contains(tile.BubbleInfo.Unit))
            {
                Select(tile.BubbleInfo.Unit.UnitInfo);
                // The unit is selected first, then it occupies, and then the unit page is shown
                // again with the updated data.
                tile.BubbleInfo.Unit.UnitInfo.Occupy();
                TTUIPage.ShowPage<UIGameUnitPage>(tile.BubbleInfo.Unit.UnitInfo);
            }
        }
        else if (tile.UnitInfo != null && tile.UnitInfo.Unit.Camp == camp)
        {
            Tile city = MapGenerator.Instance.GridMap.CityZ[MapGenerator.Instance.GridMap.Get(tile.Position)];
            //再点一次选中的单位：改选它脚下的城市
            if (unit == tile.UnitInfo && city != null)
            {
                Show<UIGameCityPage>(city.CityInfo);
                Selected = city.gameObject;
                stratification = Stratification.IsUnit;
            }
            else
            {
                Select(tile.UnitInfo);
            }
        }
        else if (unit != null)
        {
            // An occupied tile means attack and an empty one means move, and both return success.
            // On failure nothing changes and the selection stays.
            if (tile.UnitInfo != null ? unit.Attack(tile.UnitInfo) : unit.MoveTo(tile))
            {
                // If the acting unit is no longer in the player's unit list after the action, the
                // selection is cleared instead of showing its page.
                if (units.Contains(unit.Tile))
                {
                    TTUIPage.ShowPage<UIGameUnitPage>(unit);
                }
                else
                {
                    Deselect();
                }
            }
        }
        else if (tile.CityInfo != null)
        {
            Show<UIGameCityPage>(tile.CityInfo);
            Selected = tile.gameObject;
            stratification = Stratification.IsUnit;
        }
        else
        {
            // Plain tiles show the Map entry at the tapped grid index.
            Show<UIGameMapinfoPage>(MapGenerator.Instance.GridMap.Map[MapGenerator.Instance.GridMap.Get(tile.Position)]);
            Selected = tile.gameObject;
            stratification = Stratification.IsUnit;
        }
    }

    void Select(UnitInfo unit)
    {
        AudioManager.Instance.PlayNewSound("checked", false, false, null, AudioTybe.Sound);
        Show<UIGameUnitPage>(unit);
        Selected = unit.gameObject;
        stratification = Stratification.Unit;
    }

    //取消选中，回到游戏菜单
    public void Deselect()
    {
        Selected = null;
        Show<UIGameMenuPage>(null);
    }

    //单位、城市、地块信息与游戏菜单占同一个位置，一次只显示一个
    void Show<T>(object data) where T : TTUIPage, new()
    {
        // All four pages are closed before T is opened, so only one occupies the shared slot.
        TTUIPage.ClosePage<UIGameMenuPage>();
        TTUIPage.ClosePage<UIGameUnitPage>();
        TTUIPage.ClosePage<UIGameCityPage>();
        TTUIPage.ClosePage<UIGameMapinfoPage>();
        TTUIPage.ShowPage<T>(data);
    }

    //新手教程：相机移到玩家的城市
    public void CameraMobile(int step)
    {
        // This always centres on player 0's first city.
        setPOS(Game.Instance.List[0].City[0].transform.position);
    }

    //新手教程的下一步：1 介绍城市、训练和结束回合，2 政策，3 建筑
    public void initNextui()
    {
        // Novice starts at 0. Values past 3 match no case and show nothing.
        Novice++;
        switch (Novice)
        {
            case 1:
                TTUIPage.ShowPage<UINoviceIntroducePage>();
                break;
            case 2:
                TTUIPage.ShowPage<UINovicePolicyPage>();
                break;
            case 3:
                TTUIPage.ShowPage<UINoviceputupPage>();
                break;
        }
    }

    //回合回到玩家手上时进入政策这一步
    void Update()
    {
        // This check runs every frame. Once initNextui raises Novice to 2 it stops matching, so
        // the policy step opens only once.
        if (Novice == 1 && GameManager.Instance.Completefile.GameSettings.Round == 2 && !Game.Instance.PerformAi)
        {
            initNextui();
        }
    }

    //政策这一步结束：恢复游戏信息
    public void PolicyEnd()
    {
        TTUIPage.ShowPage<UIGameMenuInfoPage>();
    }

    //新手引导结束：回到游戏菜单，之后按普通对局进行
    public void NoviceEnd()
    {
        Deselect();
        TTUIPage.ShowPage<UIGameMenuInfoPage>();
        TTUIPage.ShowPage<UIGameoverPage>();
    }
}
