using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏规则数据与图片资源
/// </summary>
public class GameHelper : MonoBehaviour
{
    public static GameHelper Instance;
    public CityTybe CityTybe;
    public GameSprites GameSprites;

    void Awake()
    {
        Instance = this;
    }

    //建筑价格
    public IniuBuilding Price(int id, CityInfo cityInfo)
    {
        return null;
    }

    //城市可训练的单位
    public GameData.InitUnit Price(bool archive, int number, int level, CityInfo cityInfo)
    {
        return null;
    }

    //单位数据
    public UnitDate Price(bool archive, int camp, int id, int inteID, int exp, List<int> skill)
    {
        return null;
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
