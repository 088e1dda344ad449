/*
 * Builds the board from GameSettings' per-cell arrays and runs the rotation of computer turns.
 * Generate makes two passes in the same x-then-y order, first for terrain and banners and then for
 * cities. On a new game it adds starting units, and on a loaded game it restores cities, units and
 * population from the archive. Save is its inverse and relies on that same order to match cities
 * to their saved data. NoviceTeaching fills a fixed tutorial setup before generation. AIgo plays
 * the queued AI players and then passes the turn to the next human.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图生成与回合轮转
/// </summary>
public class MapGenerator : MonoBehaviour
{
    public static MapGenerator Instance;
    public int width;
    public int height;
    public GridMap GridMap;
    //等待行动的 AI 玩家
    public List<int> AI = new List<int>();
    /// <summary>
    /// A running counter gives each spawned unit a distinct inteID. It starts from 0 with each new
    /// MapGenerator and is not read from the archive.
    /// </summary>
    int inteID;

    void Awake()
    {
        Instance = this;
        GridMap = GetComponent<GridMap>();
    }

    //按 GameSettings 的地图数组生成地块、城市、资源点与每个首都上的一个单位，读档时按存档恢复城市、单位和占有者，然后开始当前玩家的回合
    public void Generate()
    {
        GameData.Completefile completefile = GameManager.Instance.Completefile;
        GameData.GameSettings settings = completefile.GameSettings;
        // Population values are captured before any city or unit is created and written back at
        // the end of a loaded game, so changes made while objects are recreated do not stick.
        int[] population = completefile.Playeinfo.ConvertAll(item => item.Population).ToArray();
        int[] actualPopulation = completefile.Playeinfo.ConvertAll(item => item.ActualPopulation).ToArray();
        // All three arrays have width * height cells. Map gets a tile for every cell, while UnitZ
        // and CityZ stay null where nothing stands.
        GridMap.Map = new Tile[width * height];
        GridMap.UnitZ = new Tile[width * height];
        GridMap.CityZ = new Tile[width * height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Tile tile = Spawn("Game/Tile", "Tile", new Vector3(x, y, 0));
                // Point values 1 to 5 become ResourcePoint, value 6 marks a city site, and any
                // other value means none.
                int point = settings.MapResourcePoint[x, y];
                tile.MapInfo = new MapInfo
                {
                    Camp = settings.Archive ? settings.MapOwner[x, y] : -1,
                    Water = settings.MapWaterAndland[x, y] == 1,
                    Terrain = settings.MapMountainsAndWoodlands[x, y],
                    City = settings.MapCity[x, y] != 0 || point == 6,
                    ResourcePoint = point >= 1 && point <= 5 ? (ResourcePoint)point : ResourcePoint.DoesNotExist
                };
                GridMap.Map[x * width + y] = tile;
                // Only points 1 to 3 get a banner. If owned, they join the owner's GoldMine,
                // CrystalMine or Farmland list for 1, 2 or 3 respectively.
                if (point >= 1 && point <= 3)
                {
                    Tile banner = Spawn("Game/Banner", "Banner", tile.Position);
                    banner.BannerInfo = banner.GetComponent<BannerInfo>();
                    banner.BannerInfo.init(tile.MapInfo.Camp);
                    GridMap.Banner.Add(banner);
                    if (tile.MapInfo.Camp >= 0)
                    {
                        PlayerUnit owner = Game.Instance.List[GameManager.Instance.SetCampGetPlayer(tile.MapInfo.Camp)];
                        (point == 1 ? owner.GoldMine : point == 2 ? owner.CrystalMine : owner.Farmland).Add(tile);
                    }
                }
            }
        }
        // Cities are numbered in scan order. This matches the order of GridMap.City that Save
        // writes, so settings.City[id] returns each city's own data.
        int id = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (settings.MapCity[x, y] != 0 || settings.MapResourcePoint[x, y] == 6)
                {
                    // A MapCity value n gives camp n - 1. A site marked only by resource point 6
                    // has MapCity 0 and becomes a neutral city (camp -1).
                    int camp = settings.MapCity[x, y] - 1;
                    InitCity(new Vector3(x, y, 0), settings.Archive ? settings.City[id] : NewCity(camp, id));
                    //新手教程里玩家的首都空着，留给教程中训练的单位
                    if (!settings.Archive && camp >= 0 && !(GameManager.Instance.SettingsDate.NoviceTeaching && camp == 0))
                    {
                        // On a new game each owned capital gets unit 0 of its camp, with
                        // MovingForc taken from that template's Mobile.
                        InitUnit(camp, 0, new Vector3(x, y, 0)).Unit.MovingForc = GameHelper.Instance.Units[camp * 4].Mobile;
                    }
                    id++;
                }
            }
        }
        if (settings.Archive)
        {
            // Each saved unit is spawned fresh, and then its stored UnitDate replaces the
            // generated one and Init(true) redraws it.
            foreach (UnitDate date in settings.Units)
            {
                UnitInfo unit = InitUnit(date.Camp, date.ID, date.Position);
                unit.Unit = date;
                unit.Init(true);
                unit.ShowBubble();
            }
            for (int i = 0; i < completefile.Playeinfo.Count; i++)
            {
                completefile.Playeinfo[i].Population = population[i];
                completefile.Playeinfo[i].ActualPopulation = actualPopulation[i];
            }
        }
        // The current player's turn starts only after the whole board exists.
        Game.Instance.Open(completefile.Player);
    }

    //存档：城市、单位与地块占有者写进 GameSettings
    public void Save()
    {
        GameData.GameSettings settings = GameManager.Instance.Completefile.GameSettings;
        settings.City = GridMap.City.ConvertAll(item => item.CityInfo.info).ToArray();
        settings.Units = GridMap.Unit.ConvertAll(item =>
        {
            // The grid position is written into each UnitDate because loading respawns units at
            // date.Position.
            item.UnitInfo.Unit.Position = item.Position;
            return item.UnitInfo.Unit;
        });
        // A new owner array is built on every save from each tile's MapInfo.Camp.
        settings.MapOwner = new int[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                settings.MapOwner[x, y] = GridMap.Map[x * width + y].MapInfo.Camp;
            }
        }
    }

    //从对象池取出一个地图对象，放在 (x, y)
    Tile Spawn(string path, string name, Vector3 position)
    {
        Tile tile = Util_PoolLoading.Spawn(path, transform).GetComponent<Tile>();
        tile.name = name + "_" + position.x + "_" + position.y;
        tile.Position = position;
        // This is an isometric layout. Grid (3, 1) maps to world (2, 2), and grid (2, 3) maps to
        // world (-1, 2.5).
        tile.transform.position = new Vector3(position.x - position.y, (position.x + position.y) * 0.5f, 0);
        tile.Activation = true;
        return tile;
    }

    //新城市的数据：camp 为 -1 时是中立城堡
    GameData.CityDate NewCity(int camp, int id)
    {
        GameData.CityDate info = new GameData.CityDate { id = id, Camp = camp, PreviousCamp = -1, Havecity = -1, Grade = 1 };
        if (camp >= 0)
        {
            // Buildings and Unlocklevel are copied into new lists, so edits to one city's lists do
            // not reach the camp template.
            info.Buildings = new List<int>(GameHelper.Instance.CityTybe.CityList[camp].Buildings);
            info.Unlocklevel = new List<int>(GameHelper.Instance.CityTybe.CityList[camp].Unlocklevel);
            info.Buildinglist = new List<Buildinglist>(GameHelper.Instance.CityTybe.CityList[camp].Buildinglist);
        }
        return info;
    }

    public CityInfo InitCity(Vector3 position, GameData.CityDate info)
    {
        Tile tile = Spawn("Game/City", "City", position);
        CityInfo city = tile.GetComponent<CityInfo>();
        tile.CityInfo = city;
        city.Tile = tile;
        city.info = info;
        GridMap.City.Add(tile);
        GridMap.CityZ[GridMap.Get(position)] = tile;
        // The terrain collider under a city is disabled, so taps on that cell reach the city tile.
        GridMap.Map[GridMap.Get(position)].GetComponent<PolygonCollider2D>().enabled = false;
        city.Init(true);
        if (info.Camp >= 0)
        {
            // Only owned cities are registered with a player. Neutral cities stay only in GridMap.
            Game.Instance.GetCampAt(city);
        }
        return city;
    }

    //单位：放在 position，计入所属玩家
    public UnitInfo InitUnit(int camp, int id, Vector3 position)
    {
        Tile tile = Spawn("Game/Unit", "Unit", position);
        UnitInfo unit = tile.GetComponent<UnitInfo>();
        tile.UnitInfo = unit;
        unit.Tile = tile;
        // Every new unit starts from the template with full HP, 0 exp and no extra skills. inteID
        // is taken, then incremented.
        unit.Unit = GameHelper.Instance.Price(false, camp, id, inteID++, 0, new List<int>());
        // Any child at index 4 is removed before the animation object for table index camp * 4 +
        // id is added as "Anim".
        if (tile.transform.childCount > 4)
        {
            DestroyImmediate(tile.transform.GetChild(4).gameObject);
        }
        Instantiate(GameHelper.Instance.GameSprites.Map.UnitAINM[camp * 4 + id], tile.transform).name = "Anim";
        GridMap.Unit.Add(tile);
        GridMap.UnitZ[GridMap.Get(position)] = tile;
        // The unit disables the collider of the city or tile beneath it, so taps reach the unit.
        GridMap.Collider(position, false);
        unit.Init(true);
        Game.Instance.GetCampAt(unit);
        return unit;
    }

    //新手教程：固定的 10 x 10 地图，玩家（王国，首都在 (5, 6)）对一个电脑玩家（精灵）
    public void NoviceTeaching()
    {
        GameData.GameSettings settings = new GameData.GameSettings
        {
            ArchiveName = LocalizationManager.Get("guidance_name"),
            Player = -1,
            Camps = new[] { 0, 1 },
            Order = new[] { 1, 2 },
            MapWaterAndland = new int[10, 10],
            MapCity = new int[10, 10],
            MapMountainsAndWoodlands = new int[10, 10],
            MapParcelColor = new int[10, 10],
            MapResourcePoint = new int[10, 10]
        };
        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 10; y++)
            {
                // Column x = 0 and row y = 9 are water (value 1), and the rest is land.
                settings.MapWaterAndland[x, y] = x == 0 || y == 9 ? 1 : 0;
                // Inside the border, cells where (x + y) % 7 == 3 get terrain 1. Example: (4, 6)
                // gives 10 % 7 = 3.
                settings.MapMountainsAndWoodlands[x, y] = x == 0 || y == 9 ? 999 : (x + y) % 7 == 3 ? 1 : 0;
                // Cells with x >= 4 and y >= 5 get colour 1, cells with x <= 3 and y <= 3 get
                // colour 2, and all others get 0.
                settings.MapParcelColor[x, y] = x >= 4 && y >= 5 ? 1 : x <= 3 && y <= 3 ? 2 : 0;
            }
        }
        // MapCity 1 puts camp 0's capital at (5, 6), and MapCity 2 puts camp 1's capital at (2,
        // 2). Resource point 6 at (8, 8) becomes a neutral city.
        settings.MapCity[5, 6] = 1;
        settings.MapCity[2, 2] = 2;
        settings.MapMountainsAndWoodlands[5, 6] = settings.MapMountainsAndWoodlands[2, 2] = settings.MapMountainsAndWoodlands[8, 8] = 999;
        settings.MapMountainsAndWoodlands[7, 7] = 2;
        settings.MapResourcePoint[7, 7] = 1;
        settings.MapResourcePoint[4, 6] = 2;
        settings.MapResourcePoint[6, 7] = 3;
        settings.MapResourcePoint[8, 2] = 4;
        settings.MapResourcePoint[3, 7] = 5;
        settings.MapResourcePoint[8, 8] = 6;
        GameManager.Instance.Completefile = new GameData.Completefile { GameSettings = settings };
        // Both players start with 10 gold and 1 victory point, and only the second one is AI.
        GameManager.Instance.Completefile.Playeinfo.Add(new GameData.Playeinfo { Name = LocalizationManager.Get("player") + " 1", Camp = 0, Gold = 10, VictoryPoints = 1 });
        GameManager.Instance.Completefile.Playeinfo.Add(new GameData.Playeinfo { Name = LocalizationManager.Get("player") + " 2", Camp = 1, AI = true, Gold = 10, VictoryPoints = 1 });
    }

    //排入一个等待行动的 AI 玩家
    public void PlayerMap(int player)
    {
        AI.Add(player);
    }

    //依次进行排队的 AI 玩家的回合，然后把回合交给下一个人类玩家
    public IEnumerator AIgo()
    {
        GameData.Completefile completefile = GameManager.Instance.Completefile;
        Game.Instance.PerformAi = true;
        // Camps are read up front and mapped back to player numbers each time. A player whose camp
        // is no longer in Camps gets -1 and is skipped.
        foreach (int camp in AI.ConvertAll(player => completefile.Playeinfo[player].Camp))
        {
            yield return GameAI.Instance.Wait();
            int player = GameManager.Instance.SetCampGetPlayer(camp);
            if (player < 0)
            {
                continue;
            }
            // Player is set to the AI before its turn, so CurrentPlayer and CurrentCamp refer to
            // it while it acts.
            completefile.Player = player;
            yield return Game.Instance.AddNext(player);
            yield return GameAI.Instance.Play(player);
            yield return Game.Instance.DealBeforeTurn(player);
        }
        yield return GameAI.Instance.Wait();
        int next = completefile.Player;
        // The search steps forward from the last player, wrapping around, and stops at the first
        // human. Example: with 3 players, current 1, player 2 AI and player 0 human, it checks 2
        // and then stops at 0.
        for (int i = 0; i < completefile.Playeinfo.Count; i++)
        {
            next = (next + 1) % completefile.Playeinfo.Count;
            if (!completefile.Playeinfo[next].AI)
            {
                break;
            }
        }
        completefile.Player = next;
        // The next human's AddNext runs before Open hands control back to the interface.
        yield return Game.Instance.AddNext(next);
        Game.Instance.Open(next);
    }
}
