/*
 * Loads the game rule tables from the text asset Data/GameHelper once in Awake and turns them into
 * fresh per-use objects through three Price overloads. City data, building prices, unit stats and
 * unit prices are held as lists. The "Units" JSON array is read twice, once as stats and once as
 * prices, so both lists share the index camp * 4 + id. Other scripts reach the tables through the
 * static Instance, so they depend on this Awake having run first.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// 游戏规则数据（Resources/Data/GameHelper.txt）与图片资源
/// </summary>
public class GameHelper : MonoBehaviour
{
    public static GameHelper Instance;
    public CityTybe CityTybe;
    public GameSprites GameSprites;
    //建筑价格，按建筑编号
    public List<InitBuilding> Buildings;
    //单位数据与价格，按 camp * 4 + id
    public List<UnitDate> Units;
    public List<GameData.InitUnit> UnitPrices;

    void Awake()
    {
        Instance = this;
        JObject data = JObject.Parse(Resources.Load<TextAsset>("Data/GameHelper").text);
        CityTybe = data["CityTybe"].ToObject<CityTybe>();
        Buildings = data["Buildings"].ToObject<List<InitBuilding>>();
        Units = data["Units"].ToObject<List<UnitDate>>();
        UnitPrices = data["Units"].ToObject<List<GameData.InitUnit>>();
    }

    //建筑价格
    public InitBuilding Price(int id, CityInfo cityInfo)
    {
        // Buildings is indexed directly by building id, so the JSON order must match the ids. The
        // returned object carries the city so that OnUiInitBuilding knows where to build.
        return new InitBuilding { ID = id, Gold = Buildings[id].Gold, CityInfo = cityInfo };
    }

    //城市可训练的单位：level 为单位编号
    public GameData.InitUnit Price(bool archive, int number, int level, CityInfo cityInfo)
    {
        // Example: a city of camp 2 asking for unit 3 reads entry 2 * 4 + 3 = 11. ID is set to the
        // unit number within its camp, not to the table index.
        GameData.InitUnit price = UnitPrices[cityInfo.info.Camp * 4 + level];
        return new GameData.InitUnit { ID = level, Gold = price.Gold, Crystal = price.Crystal, Population = price.Population, CityInfo = cityInfo };
    }

    //单位数据：新单位满血，本回合不能移动
    public UnitDate Price(bool archive, int camp, int id, int inteID, int exp, List<int> skill)
    {
        UnitDate unit = Units[camp * 4 + id];
        // The template's SKill list is copied into a new list, so merging extra skills below
        // leaves the template in Units unchanged. HP starts equal to life, which gives a
        // full-health unit.
        UnitDate date = new UnitDate
        {
            ID = id,
            inteID = inteID,
            Camp = camp,
            Grade = 1,
            Exp = exp,
            HP = unit.life,
            life = unit.life,
            Attack = unit.Attack,
            Population = unit.Population,
            Mobile = unit.Mobile,
            SKill = new List<int>(unit.SKill)
        };
        // Extra skills are merged without duplicates. For example, template {1, 4} plus extra {4,
        // 7} gives {1, 4, 7}.
        foreach (int item in skill)
        {
            if (!date.SKill.Contains(item))
            {
                date.SKill.Add(item);
            }
        }
        // Counterattack ends up false exactly when skill 4 is present after the merge, whether it
        // came from the template or from the extras.
        date.Counterattack = !date.SKill.Contains(4);
        return date;
    }
}

/// <summary>
/// 各阵营的城市数据与电脑玩家的优先级
/// </summary>
public class CityTybe
{
    public List<CampCity> CityList = new List<CampCity>();
    public int[] CityPriority;
    public int[] UnitPriority;
}

/// <summary>
/// 一个阵营的城市：各等级的建筑、初始建筑、单位解锁等级
/// </summary>
public class CampCity
{
    public int Camp;
    /// <summary>
    /// MapGenerator.NewCity copies this list and Buildings into each new city of the camp, which is
    /// reached by CityList[camp].
    /// </summary>
    public List<int> Unlocklevel = new List<int>();
    public List<int> Buildings = new List<int>();
    public List<Buildinglist> Buildinglist = new List<Buildinglist>();
}

public class GameSprites
{
    public MapSprites Map = new MapSprites();
    public UISprites UI = new UISprites();
}

public class MapSprites
{
    public Sprite[] CityRound;
    public GameObject[] UnitAINM;
}

public class UISprites
{
    public Sprite[] City;
    public Sprite[] END;
}
