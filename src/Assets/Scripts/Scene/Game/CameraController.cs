using System.Collections.Generic;
using GameData;
using TinyTeam.UI;
using UnityEngine;

/// <summary>
/// 相机与选中对象；相机位置限制在 minx..maxx、miny..maxy 内
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    public int minx;
    public int maxx;
    public int miny;
    public int maxy;
    public GameObject Selected;
    public GameData.Stratification stratification;
    public bool UseMode;
    public bool Wait1;

    void Awake()
    {
        Instance = this;
    }

    //对局开始：读档时回到保存的位置，否则对准地图中央
    public void Generate()
    {
        GameData.GameSettings settings = GameManager.Instance.Completefile.GameSettings;
        setPOS(settings.Archive ? settings.CameraPos : new Vector3((minx + maxx) / 2, (miny + maxy) / 2, 0));
    }

    public void setPOS(Vector3 position)
    {
        transform.position = new Vector3(Mathf.Clamp(position.x, minx, maxx), Mathf.Clamp(position.y, miny, maxy), transform.position.z);
    }

    public void SaveCameraPos()
    {
        GameManager.Instance.Completefile.GameSettings.CameraPos = transform.position;
    }

    //点击地图：回合交接中（UseMode）不响应。点自己的单位选中它；选中单位后点地块移动、点相邻敌方单位攻击；
    //点自己单位头上的气泡占领；点自己的城市打开城市页面；其他城市和地块显示地块信息
    public void OnTap(Tile tile)
    {
        if (UseMode)
        {
            return;
        }
        int camp = GameManager.Instance.CurrentCamp();
        List<Tile> units = Game.Instance.List[GameManager.Instance.CurrentPlayer()].Unit;
        UnitInfo unit = stratification == Stratification.Unit && Selected != null && units.Contains(Selected.GetComponent<Tile>()) ? Selected.GetComponent<UnitInfo>() : null;
        if (tile.BubbleInfo != null)
        {
            if (units.Contains(tile.BubbleInfo.Unit))
            {
                Select(tile.BubbleInfo.Unit.UnitInfo);
                tile.BubbleInfo.Unit.UnitInfo.Occupy();
                TTUIPage.ShowPage<UIGameUnitPage>(tile.BubbleInfo.Unit.UnitInfo);
            }
        }
        else if (tile.UnitInfo != null && tile.UnitInfo.Unit.Camp == camp)
        {
            Select(tile.UnitInfo);
        }
        else if (unit != null)
        {
            if (tile.UnitInfo != null ? unit.Attack(tile.UnitInfo) : unit.MoveTo(tile))
            {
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
        else if (tile.CityInfo != null && tile.CityInfo.info.Camp == camp)
        {
            Show<UIGameCityPage>(tile.CityInfo);
            Selected = tile.gameObject;
            stratification = Stratification.IsUnit;
        }
        else
        {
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
        TTUIPage.ClosePage<UIGameMenuPage>();
        TTUIPage.ClosePage<UIGameUnitPage>();
        TTUIPage.ClosePage<UIGameCityPage>();
        TTUIPage.ClosePage<UIGameMapinfoPage>();
        TTUIPage.ShowPage<T>(data);
    }

    public void Camermobile(int step)
    {
    }

    public void initNextui()
    {
    }

    public void PolicyEnd()
    {
    }

    public void NoviceEnd()
    {
    }
}
