/*
 * Runs the match-level state of a turn-based strategy game as a scene singleton. Start sizes the
 * map, camera and round limit from the settings and creates one PlayerUnit and one AI_Task per
 * seat, so index i in List, AI_Task, GameSettings.Camps and Playeinfo all refer to the same seat;
 * camps are mapped to seats by scanning Camps or through SetCampGetPlayer. Next runs
 * DealBeforeTurn upkeep for the seat that is ending its turn and then passes control on, while
 * AddNext pays income, advances research and riots, and refreshes units at the start of a seat's
 * turn. Occupy, DestroyUnit, Recycling, Conversion and DestroyPlayer keep the per-seat lists,
 * victory points and population figures consistent when tiles, units or whole seats change hands.
 * Most changes refresh the info page only when the affected camp is the current one and its seat
 * is human.
 */
using GameData;
using System.Collections;
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    #region 初始化
    /// <summary>
    /// Set in Awake and used elsewhere, including this class's own Instance.UiMenu and
    /// Instance.SetaddGold calls, to reach the scene's Game, so it is valid only after Awake has
    /// run.
    /// </summary>
    public static Game Instance;
    /// <summary>
    /// Taken from the same GameObject in Awake. Start clears and refills its AI_Task list so that
    /// AI_Task[i] stays aligned with List[i].
    /// </summary>
    public GameAI GameAI;
    /// <summary>
    /// Set by Start from the map size. AddNext ends a Dominate game when Round reaches Roundlimit +
    /// 1. It stays 0 when NumberOfCamps is outside 0 to 4 and tutorial mode is off.
    /// </summary>
    public int Roundlimit = 0;
    /// <summary>
    /// One PlayerUnit per seat, indexed by player index like Playeinfo and Camps, holding the tiles
    /// of that seat's cities, units, farmland and mines. DestroyPlayer removes entries, which
    /// shifts every later seat down by one.
    /// </summary>
    public List<PlayerUnit> List = new List<PlayerUnit>();
    /// <summary>
    /// When true, SetAddResearchNumber redraws UIGameMenuPage as soon as a new policy point becomes
    /// available.
    /// </summary>
    public bool Menu;
    public bool Ending;
    /// <summary>
    /// Options object handed to UIGameMenuPage. Open and Next set its open, NextRed and PolicyRed
    /// flags before showing that page.
    /// </summary>
    public UiMenu UiMenu = new UiMenu(true, true, false);
    /// <summary>
    /// Phase of the OnUnit cycle. Next resets it to NoAction at every turn change, and OnUnit only
    /// ever moves it forward, to InAction and then EndOfAction.
    /// </summary>
    public UnitDisplay UnitDisplay;
    /// <summary>
    /// Written by the city overload of Occupy with the camp of a seat that has just lost its last
    /// city, right before UIGameEndPage is shown.
    /// </summary>
    public int Camp;
    public bool STOP = false;
    /// <summary>
    /// While true, OnNext ignores requests to end the turn. Open clears it when a human seat takes
    /// control.
    /// </summary>
    public bool PerformAi = false;
    public int tmpgold;//给AI计算实时金币
    public int tmpcrystal;//给AI计算实时水晶
    /// <summary>
    /// Snapshot of the current seat's Population cap, taken by InitVirtualResources. CityInit
    /// treats PopulationDifference minus ActualPopulation as the room left for new units.
    /// </summary>
    public int PopulationDifference;
    /// <summary>
    /// Snapshot of the current seat's ActualPopulation, the sum of unit populations that GetCampAt
    /// adds and that Recycling and DestroyUnit subtract.
    /// </summary>
    public int ActualPopulation;
    void Awake()
    {
        // Assigned in Awake so that Instance is set before any Start runs, including this object's
        // own.
        Instance = this;
        GameAI = GetComponent<GameAI>();
    }
    void Start()
    {
        // Tutorial mode uses a fixed 10x10 map with a 15 round limit and builds the map through
        // NoviceTeaching instead of reading NumberOfCamps.
        if (GameManager.Instance.SettingsDate.NoviceTeaching)
        {
            Roundlimit = 15;
            CameraController.Instance.minx = -12;
            CameraController.Instance.miny = 0;
            CameraController.Instance.maxy = 12;
            MapGenerator.Instance.width = 10;
            MapGenerator.Instance.height = 10;
            MapGenerator.Instance.NoviceTeaching();
        }
        else
        {
            // NumberOfCamps chooses the map size, camera bounds and round limit. Larger values
            // give larger square maps and longer games; for example, 2 gives an 18x18 map and 30
            // rounds. Any other value leaves every field at its current value.
            switch (GameManager.Instance.Completefile.GameSettings.NumberOfCamps)
            {
                case 0:
                    Roundlimit = 15;
                    CameraController.Instance.minx = -12;
                    CameraController.Instance.miny = 0;
                    CameraController.Instance.maxy = 12;
                    MapGenerator.Instance.width = 12;
                    MapGenerator.Instance.height = 12;
                    break;
                case 1:
                    Roundlimit = 22;
                    CameraController.Instance.minx = -15;
                    CameraController.Instance.maxx = 15;
                    CameraController.Instance.miny = 0;
                    CameraController.Instance.maxy = 14;
                    MapGenerator.Instance.width = 15;
                    MapGenerator.Instance.height = 15;
                    break;
                case 2:
                    Roundlimit = 30;
                    CameraController.Instance.minx = -18;
                    CameraController.Instance.maxx = 18;
                    CameraController.Instance.miny = 0;
                    CameraController.Instance.maxy = 18;
                    MapGenerator.Instance.width = 18;
                    MapGenerator.Instance.height = 18;
                    break;
                case 3:
                    Roundlimit = 40;
                    CameraController.Instance.minx = -21;
                    CameraController.Instance.maxx = 21;
                    CameraController.Instance.miny = 0;
                    CameraController.Instance.maxy = 20;
                    MapGenerator.Instance.width = 21;
                    MapGenerator.Instance.height = 21;
                    break;
                case 4:
                    Roundlimit = 50;
                    CameraController.Instance.minx = -25;
                    CameraController.Instance.maxx = 25;
                    CameraController.Instance.miny = 0;
                    CameraController.Instance.maxy = 25;
                    MapGenerator.Instance.width = 25;
                    MapGenerator.Instance.height = 25;
                    break;
            }
        }
        // Clears the UI page registry and the per-seat lists before rebuilding them, so a reloaded
        // scene starts from empty state instead of adding to earlier entries.
        TTUIPage.allPages.Clear();
        TTUIPage.ClearNodes();
        List.Clear();
        GameAI.AI_Task.Clear();

        // One PlayerUnit and one AI_Task are created for each entry in Camps, which keeps List,
        // AI_Task, Camps and Playeinfo at the same length.
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            List.Add(new PlayerUnit());
            GameAI.AI_Task.Add(new AI_Task());
        }
        // The camera and map are generated only after the seats exist. DifficultySetting reads
        // List[i].City, so it must come after map generation.
        CameraController.Instance.Generate();
        MapGenerator.Instance.Generate();
        // Archive marks a loaded save. Only new games receive the difficulty head start and the
        // initial save at the end of Start.
        if (!GameManager.Instance.Completefile.GameSettings.Archive) DifficultySetting();
        TTUIPage.ShowPage<UIGameMenuInfoPage>();
        TTUIPage.ShowPage<UIGameoverPage>();
        GameManager.Instance.UItybe = UItybe.Game;
        GameManager.Instance.UpMusic();
        if (!GameManager.Instance.Completefile.GameSettings.Archive)
        {
            GameManager.Instance.SaveCompletefile();
        }
    }
    /// <summary>
    /// At difficulty 3 or 4, each AI seat that owns at least one city gets building 0 in its first
    /// city, 2 more population cap, and that city's grade set to 1 (difficulty 3) or 2 (difficulty
    /// 4). Other difficulties change nothing. Playeinfo[i] and List[i] are read together, so both
    /// lists must describe the same seats.
    /// </summary>
    public void DifficultySetting()
    {
        switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
        {
            case 3:
                for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
                {
                    // The City.Count check keeps City[0] from being read for a seat that has no
                    // city yet.
                    if (GameManager.Instance.Completefile.Playeinfo[i].AI && List[i].City.Count >= 1)
                    {
                        List[i].City[0].CityInfo.info.Buildings.Add(0);
                        GameManager.Instance.Completefile.Playeinfo[i].Population += 2;
                        List[i].City[0].CityInfo.setGrade(1);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
                {
                    if (GameManager.Instance.Completefile.Playeinfo[i].AI && List[i].City.Count >= 1)
                    {
                        List[i].City[0].CityInfo.info.Buildings.Add(0);
                        GameManager.Instance.Completefile.Playeinfo[i].Population += 2;
                        List[i].City[0].CityInfo.setGrade(2);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Reads the seat at Completefile.Player rather than taking a camp. InitVirtualResources uses
    /// it to seed the AI's working gold.
    /// </summary>
    public int GetGold()
    {
        return GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].Gold;
    }
    /// <summary>
    /// Same seat rule as GetGold, for crystal.
    /// </summary>
    public int GetCrystal()
    {
        return GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].Crystal;
    }
    /// <summary>
    /// Registers a city tile with the seat that owns its camp. Unless the city is rioting, it also
    /// adds to that seat's population cap: 1 for building 14, 2 each for buildings 0, 6 and 15,
    /// plus CityGetPopulation. For example, a human city with buildings 0 and 14 adds 2 + 1 + 2 =
    /// 5.
    /// </summary>
    public void GetCampAt(CityInfo cityInfo)
    {
        List[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].City.Add(cityInfo.Tile);
        // A rioting city is still listed under its seat but adds no cap. AddNext adds the cap when
        // the riot ends.
        if (!cityInfo.info.Riot)
        {
            foreach (int j in cityInfo.info.Buildings)
            {
                switch (j)
                {
                    case 14:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population += 1;
                        break;
                    case 15:
                    case 0:
                    case 6:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population += 2;
                        break;
                }
            }
            GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population += this.CityGetPopulation(cityInfo);
            // The info page is refreshed only when the city belongs to the current camp, that seat
            // is human, and the tile's Activation flag is set.
            if (cityInfo.info.Camp == GameManager.Instance.CurrentCamp())
            {
                if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].AI)
                {
                    if (cityInfo.Tile.Activation)
                    {
                        TTUIPage.ShowPage<UIGameMenuInfoPage>();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Base population cap that a city gives. Human seats always get 2. For AI seats it depends on
    /// difficulty: 0 or 1 gives 2, 2 gives 3, 3 or 4 gives 4, and any other value gives 0. Occupy
    /// subtracts the same value when a city is lost, so adding and removing match only while the AI
    /// flag and difficulty stay the same.
    /// </summary>
    public int CityGetPopulation(CityInfo cityInfo)
    {
        if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].AI) { return 2; }
        switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
        {
            case 0:
            case 1:
                return 2;
            case 2:
                return 3;
            case 3:
            case 4:
                return 4;
        }
        return 0;
    }
    /// <summary>
    /// Registers a unit tile with its seat and adds the unit's population to ActualPopulation.
    /// DealBeforeTurn later compares that total with the Population cap to charge upkeep.
    /// </summary>
    public void GetCampAt(UnitInfo UnitInfo)
    {

        List[GameManager.Instance.SetCampGetPlayer(UnitInfo.Unit.Camp)].Unit.Add(UnitInfo.Tile);
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(UnitInfo.Unit.Camp)].ActualPopulation += UnitInfo.Unit.Population;
        if (UnitInfo.Unit.Camp == GameManager.Instance.CurrentCamp() &&
        !GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(UnitInfo.Unit.Camp)].AI)
        {
            //显示
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
    }
    /// <summary>
    /// Subtracts gold from the first seat whose Camps entry equals camp. The camp must be listed in
    /// Camps; otherwise player stays -1 and Playeinfo[-1] throws. Nothing here stops Gold from
    /// going below zero.
    /// </summary>
    public void SetNusGold(int amount, int camp)
    {
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                player = i;
                break;
            }
        }
        GameManager.Instance.Completefile.Playeinfo[player].Gold -= amount;
        if (camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            //显示
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
    }
    /// <summary>
    /// Same lookup and throw rule as SetNusGold, applied to Crystal.
    /// </summary>
    public void SetNusCrystal(int amount, int camp)
    {
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                player = i;
                break;
            }
        }
        GameManager.Instance.Completefile.Playeinfo[player].Crystal -= amount;
        if (camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            //显示
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
    }
    /// <summary>
    /// Credits the seat at Completefile.Player. The camp lookup only decides whether the info page
    /// is refreshed, which happens when camp is the current camp and that seat is human.
    /// </summary>
    public void SetaddGold(int amount, int camp)
    {
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].Gold += amount;
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                player = i;
                break;
            }
        }
        if (camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            //显示
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
    }
    /// <summary>
    /// Same as SetaddGold, but for crystal: the seat at Completefile.Player is credited, and camp
    /// only gates the refresh.
    /// </summary>
    public void SetaddCrystal(int amount, int camp)
    {
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].Crystal += amount;
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                player = i;
                break;
            }
        }
        if (camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            //显示
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
    }
    /// <summary>
    /// Raises the Population cap of the seat at Completefile.Player. AddNext calls it when a riot
    /// ends, and camp only gates the refresh.
    /// </summary>
    public void SetaddPopulation(int amount, int camp)
    {
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].Population += amount;
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                player = i;
                break;
            }
        }
        if (camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            //显示
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
    }
    /// <summary>
    /// Adds research to the current seat and turns it into policy points. The cost of the next
    /// point depends on how many have already been earned (Number): 5, 7, 9, 15, and then 20 for
    /// each further point. Worked example: Number 0 and ResearchNumber 4, adding 9 gives 13; paying
    /// 5 leaves 8 with Number 1, paying 7 leaves 1 with Number 2, and the next cost of 9 stops the
    /// loop. That yields 2 new NotAssigned points.
    /// </summary>
    public void SetAddResearchNumber(int Number, int camp)
    {
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.ResearchNumber += Number;
        bool again = false;
        // The loop lets one large addition pay for several points in a single call instead of one
        // point per call.
        do
        {
            again = false;
            switch (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Number)
            {
                case 0:
                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 5;
                    break;
                case 1:
                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 7;
                    break;
                case 2:
                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 9;
                    break;
                case 3:
                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 15;
                    break;
                default:
                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 20;
                    break;
            }
            // The cost is paid and Number incremented first, and only then is Ratio recomputed, so
            // the repeat check uses the next point's cost.
            if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.ResearchNumber >= GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio)
            {
                GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.ResearchNumber -= GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio;
                GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.NotAssigned += 1;
                GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Number += 1;
                switch (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Number)
                {
                    case 0:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 5;
                        break;
                    case 1:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 7;
                        break;
                    case 2:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 9;
                        break;
                    case 3:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 15;
                        break;
                    default:
                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio = 20;
                        break;
                }
                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.ResearchNumber >= GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Ratio)
                {
                    again = true;
                }
            }
        }
        while (again);
        // The seat looked up here only gates the UI update. The research itself always goes to
        // CurrentPlayer, whatever camp is passed.
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                player = i;
                break;
            }
        }
        if (camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            // PolicyRed flags pending policy points on the menu. The menu is redrawn at once only
            // when it is open (Menu), otherwise the flag waits for the next Open.
            if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.NotAssigned >= 1)
            {
                Instance.UiMenu.PolicyRed = true;
                if (Instance.Menu)
                {
                    //显示
                    TTUIPage.ShowPage<UIGameMenuPage>();
                }
            }
        }
    }
    /// <summary>
    /// Sets up the turn UI for a human seat; AI seats pass through untouched. Round 1 never shows
    /// the hot-seat prompt, while later hot-seat turns show it before the menu.
    /// </summary>
    public void Open(int player)
    {
        Debug.Log("打开首页");
        if (!GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            if (GameManager.Instance.Completefile.GameSettings.GameTybe == GameTybe.HotSeat && GameManager.Instance.Completefile.GameSettings.Round != 1)
            {
                TTUIPage.ShowPage<UIDominatePromptPage>();
            }
            UiMenu.open = true;
            UiMenu.NextRed = false;
            Instance.PerformAi = false;
            // PolicyRed is recomputed from this seat's NotAssigned count, so a red marker left
            // over from the previous seat does not carry over.
            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned >= 1) { UiMenu.PolicyRed = true; }
            else { UiMenu.PolicyRed = false; }
            //显示
            TTUIPage.ShowPage<UIGameMenuPage>();
            // Next sets UseMode back to true when the turn is passed.
            CameraController.Instance.UseMode = false;
        }
    }

    /// <summary>
    /// Cursor into the current seat's unit list used by OnUnit. It keeps its value across calls and
    /// turns, and the modulo in OnUnit keeps the derived index in range even when the list shrinks.
    /// </summary>
    int Unit = -1;
    //展示排兵布阵单位
    public void OnUnit()
    {
        // Selects the next unit to show. It cycles through the current seat's units and prefers,
        // in order, those that are resting-free and still in their Initial outline, then those
        // with movement left, then those with none. A seat without units returns at once.
        if (List[GameManager.Instance.CurrentPlayer()].Unit.Count == 0)
        {
            return;
        }
        // o stays true while the loop should try the next index or re-run under a newer phase.
        bool o = false;//继续循环
        do
        {
            // The cursor advances before use, so the first call starts at index 0. With 3 units it
            // visits 0, 1, 2, 0 and so on.
            Unit++;
            int i = Unit % List[GameManager.Instance.CurrentPlayer()].Unit.Count;
            bool no = false;
            switch (UnitDisplay)
            {
                case UnitDisplay.NoAction:
                    foreach (var item in List[GameManager.Instance.CurrentPlayer()].Unit)
                    {
                        if (!item.UnitInfo.Unit.rest && item.UnitInfo.Unit.Outline == Outline.Initial)
                        {
                            no = true;
                        }
                    }
                    // If any unit matches this phase, the loop reaches one within a single pass
                    // through the list. If none match, the phase advances and the loop runs again
                    // with the following index.
                    if (no)
                    {
                        if (!List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo.Unit.rest && List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo.Unit.Outline == Outline.Initial)
                        {
                            AudioManager.Instance.PlayNewSound("checked", false, false, null, AudioTybe.Sound);
                            TTUIPage.ClosePage<UIGameMenuPage>();
                            TTUIPage.ShowPage<UIGameUnitPage>(List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo);
                            CameraController.Instance.Selected = List[GameManager.Instance.CurrentPlayer()].Unit[i].gameObject;
                            CameraController.Instance.stratification = Stratification.Unit;
                            CameraController.Instance.setPOS(List[GameManager.Instance.CurrentPlayer()].Unit[i].transform.position);
                            o = false;
                        }
                        else
                        {
                            o = true;
                        }
                    }
                    else
                    {
                        // Moving to InAction is permanent for this turn; only Next puts the phase
                        // back to NoAction.
                        UnitDisplay = UnitDisplay.InAction;
                        o = true;
                    }
                    break;
                case UnitDisplay.InAction:
                    foreach (var item in List[GameManager.Instance.CurrentPlayer()].Unit)
                    {
                        if (!item.UnitInfo.Unit.rest && item.UnitInfo.Unit.MovingForc > 0)
                        {
                            no = true;
                        }
                    }
                    if (no)
                    {
                        if (!List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo.Unit.rest && List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo.Unit.MovingForc > 0)
                        {
                            Debug.Log(List[GameManager.Instance.CurrentPlayer()].Unit[i]);
                            AudioManager.Instance.PlayNewSound("checked", false, false, null, AudioTybe.Sound);
                            TTUIPage.ClosePage<UIGameMenuPage>();
                            TTUIPage.ShowPage<UIGameUnitPage>(List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo);
                            CameraController.Instance.Selected = List[GameManager.Instance.CurrentPlayer()].Unit[i].gameObject;
                            CameraController.Instance.stratification = Stratification.Unit;
                            CameraController.Instance.setPOS(List[GameManager.Instance.CurrentPlayer()].Unit[i].transform.position);
                            o = false;
                        }
                        else
                        {
                            o = true;
                        }
                    }
                    else
                    {
                        UnitDisplay = UnitDisplay.EndOfAction;
                        o = true;
                    }
                    break;
                // Last phase: units that are not resting but have no movement left.
                case UnitDisplay.EndOfAction:
                    foreach (var item in List[GameManager.Instance.CurrentPlayer()].Unit)
                    {
                        if (!item.UnitInfo.Unit.rest && item.UnitInfo.Unit.MovingForc <= 0)
                        {
                            no = true;
                        }
                    }
                    if (no)
                    {

                        if (!List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo.Unit.rest && List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo.Unit.MovingForc <= 0)
                        {
                            AudioManager.Instance.PlayNewSound("checked", false, false, null, AudioTybe.Sound);
                            TTUIPage.ClosePage<UIGameMenuPage>();
                            TTUIPage.ShowPage<UIGameUnitPage>(List[GameManager.Instance.CurrentPlayer()].Unit[i].UnitInfo);
                            CameraController.Instance.Selected = List[GameManager.Instance.CurrentPlayer()].Unit[i].gameObject;
                            CameraController.Instance.stratification = Stratification.Unit;
                            CameraController.Instance.setPOS(List[GameManager.Instance.CurrentPlayer()].Unit[i].transform.position);
                            o = false;
                        }
                        else
                        {
                            o = true;
                        }
                    }
                    else
                    {
                        // With no match in the last phase the loop ends without selecting
                        // anything, and the phase stays at EndOfAction.
                        o = false;
                    }
                    break;
            }
        }
        while (o);
    }
    #endregion
    /// <summary>
    /// Ending the turn is ignored while PerformAi is set. Otherwise Next runs as a coroutine,
    /// because DealBeforeTurn may wait.
    /// </summary>
    public void OnNext()
    {
        Debug.Log("CS");
        if (!PerformAi)
        {
            StartCoroutine(Next());
        }
    }


    /// <summary>
    /// Passes the turn on. It saves camera position and game state, runs upkeep for the seat that
    /// is ending its turn, then either hands everything to MapGenerator.AIgo (hot seat) or walks
    /// the seats after the current one.
    /// </summary>
    public IEnumerator Next()
    {
        CameraController.Instance.SaveCameraPos();
        GameManager.Instance.SaveCompletefile();
        CameraController.Instance.UseMode = true;
        UnitDisplay = UnitDisplay.NoAction;
        // Waits until upkeep, including its optional 2-second pause, has finished before clearing
        // the AI list and passing control.
        yield return StartCoroutine(DealBeforeTurn(GameManager.Instance.Completefile.Player));
        MapGenerator.Instance.AI.Clear();
        if (GameManager.Instance.Completefile.GameSettings.GameTybe == GameTybe.HotSeat)
        {
            StartCoroutine(MapGenerator.Instance.AIgo());
        }
        else
        {
            // Outside hot seat the menu is redrawn closed before the walk over seats begins.
            UiMenu.open = false;
            TTUIPage.ShowPage<UIGameMenuPage>(UiMenu);
            int i = GameManager.Instance.Completefile.Player;
            bool again = false;
            do
            {
                // The seat index wraps with modulo. Each AI seat is passed to PlayerMap and the
                // walk continues; the walk stops at the first human seat it reaches, which starts
                // AIgo.
                i = (i + 1) % GameManager.Instance.Completefile.Playeinfo.Count;
                if (GameManager.Instance.Completefile.Playeinfo[i].AI)
                {
                    MapGenerator.Instance.PlayerMap(i);
                    again = true;
                }
                else
                {
                    StartCoroutine(MapGenerator.Instance.AIgo());
                    again = false;
                }
            }
            while (again);
        }
    }
    /// <summary>
    /// End-of-turn upkeep for one seat. Units with skill 7 heal, then unit population above the
    /// seat's cap costs gold each turn, and units are disbanded when that gold cannot be paid.
    /// </summary>
    public IEnumerator DealBeforeTurn(int player)
    {
        bool have = false;
        //处理单位自动回复和治疗
        List<int> populations = new List<int>();
        // populations is filled in the same order as List[player].Unit, so an index into it also
        // indexes the unit list. The disband step below depends on that.
        foreach (var item in List[player].Unit)
        {
            populations.Add(item.UnitInfo.Unit.Population);
            foreach (var skill in item.UnitInfo.Unit.SKill)
            {
                // Skill 7 heals 10 HP, capped at the unit's life. For example, HP 35 with life 40
                // adds 5, and HP 20 adds 10.
                if (skill == 7)//顺着寒剑守护者技能为单位加上 治疗效果
                {
                    have = true;
                    if (item.UnitInfo.Unit.HP != item.UnitInfo.Unit.life)
                    {
                        if ((item.UnitInfo.Unit.HP + 10) >= item.UnitInfo.Unit.life)
                        {
                            item.UnitInfo.AddHp((item.UnitInfo.Unit.life - item.UnitInfo.Unit.HP));
                        }
                        else
                        {
                            item.UnitInfo.AddHp(10);
                        }
                    }
                }
            }
        }
        // The 2-second wait lets a human see the healing. It happens only when some unit healed
        // and the current seat is human.
        if (have && !GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].AI)
        {
            yield return new WaitForSeconds(2);
        }
        bool scrapped = false;
        do
        {
            scrapped = false;
            // surplus is unit population above the cap. Cost per surplus point rises in steps: 1
            // to 5 costs 3, 6 to 10 costs 4, 11 to 15 costs 5, above 15 costs 6. For example,
            // ActualPopulation 14 against Population 7 gives surplus 7 and a charge of 7 x 4 = 28
            // gold. A surplus of zero or less costs nothing.
            int surplus = GameManager.Instance.Completefile.Playeinfo[player].ActualPopulation - GameManager.Instance.Completefile.Playeinfo[player].Population;
            if (surplus > 0)
            {

                int upkeep = 0;
                if (surplus >= 1 && surplus <= 5)
                {
                    upkeep = 3;
                }
                else if (surplus >= 6 && surplus <= 10)
                {
                    upkeep = 4;
                }
                else if (surplus >= 11 && surplus <= 15)
                {
                    upkeep = 5;
                }
                else if (surplus > 15)
                {
                    upkeep = 6;
                }
                // Paying down to exactly zero gold is allowed.
                if (GameManager.Instance.Completefile.Playeinfo[player].Gold - (surplus * upkeep) >= 0)
                {
                    GameManager.Instance.Completefile.Playeinfo[player].Gold -= surplus * upkeep;
                    if (!GameManager.Instance.Completefile.Playeinfo[player].AI)
                    {
                        TTUIPage.ShowPage<UIGameMenuInfoPage>();
                    }
                }
                else
                {
                    // If the seat cannot pay, it disbands the unit with the largest population.
                    // The strict comparison keeps the first such unit on ties. DestroyUnit lowers
                    // ActualPopulation, so the next pass recomputes a smaller surplus, and the
                    // loop repeats until the upkeep is paid or no surplus remains.
                    int index = 0;
                    int largest = 0;
                    for (int i = 0; i < populations.Count; i++)
                    {
                        if (largest < populations[i])
                        {
                            index = i;
                            largest = populations[i];
                        }
                    }
                    DestroyUnit(List[player].Unit[index].UnitInfo);
                    // Removing the same index from populations keeps it aligned with
                    // List[player].Unit, which DestroyUnit has just shortened.
                    populations.RemoveAt(index);
                    scrapped = true;
                }
            }
        }
        while (scrapped);
    }


    /// <summary>
    /// Start-of-turn processing for one seat. It picks a policy for AI seats, advances the round,
    /// pays skill, city and resource income, counts down riots, and restores unit actions and
    /// statuses.
    /// </summary>
    public IEnumerator AddNext(int player)
    {
        Debug.Log("前");
        // Waits one frame before any state changes.
        yield return null;
        if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].AI)
        {
            AddPolicy(player);
        }
        // The round counter advances only when seat 0's turn starts. With Roundlimit 15, a
        // Dominate game shows the end page when Round becomes 16.
        if (player == 0)
        {
            GameManager.Instance.Completefile.GameSettings.Round += 1;
            if (GameManager.Instance.Completefile.GameSettings.Round == Roundlimit + 1)
            {
                switch (GameManager.Instance.Completefile.GameSettings.GameMode)
                {
                    case GameMode.Dominate:
                        //显示
                        TTUIPage.ShowPage<UIGameEndPage>();
                        // StopAllCoroutines stops every coroutine on this component, including
                        // this one, so no income is paid after the end page.
                        StopAllCoroutines();
                        yield return 0;
                        break;
                }
            }
        }
        if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_1[1])
        {
            // Skil_1[1] gives a flat 3 gold per turn.
            SetaddGold(3, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
        }
        if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_1[6])
        {
            // Skil_1[6] pays half the free population room, rounded by Mathf.RoundToInt, which
            // sends halves to the even number: Population 12 with ActualPopulation 7 gives 2.5,
            // which becomes 2, and 7 free gives 3.5, which becomes 4. When units exceed the cap
            // the amount is negative and SetaddGold lowers the gold.
            SetaddGold(Mathf.RoundToInt((GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Population - GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].ActualPopulation) * 0.5f), GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
        }
        // Every turn adds 1 research point, which may grant a policy point.
        SetAddResearchNumber(1, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
        foreach (var item in List[player].City)
        {
            if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].AI)
            {
                // AI seats receive extra gold for each city they own: 1 at difficulty 2, 2 at
                // difficulty 3, 3 at difficulty 4, and nothing otherwise.
                switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
                {
                    case 2:
                        SetaddGold(1, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                        break;
                    case 3:
                        SetaddGold(2, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                        break;
                    case 4:
                        SetaddGold(3, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                        break;

                }
            }
            // Riot countdown. When RtotTime reaches exactly 0, the city stops rioting and is
            // rebuilt from its camp's template.
            if (item.CityInfo.info.Riot)
            {
                item.CityInfo.info.RtotTime--;
                if (item.CityInfo.info.RtotTime == 0)
                {
                    item.CityInfo.info.Riot = false;
                    item.CityInfo.info.PreviousCamp = -1;
                    item.CityInfo.info.Havecity = -1;
                    // The template lists are copied into new lists so that later changes to this
                    // city do not change the shared template. CityList is indexed by camp here.
                    item.CityInfo.info.Unlocklevel = new List<int>(GameHelper.Instance.CityTybe.CityList[item.CityInfo.info.Camp].Unlocklevel);
                    item.CityInfo.info.Buildinglist = new List<Buildinglist>(GameHelper.Instance.CityTybe.CityList[item.CityInfo.info.Camp].Buildinglist);
                    //处理建筑
                    foreach (var item1 in GameHelper.Instance.CityTybe.CityList)
                    {
                        if (item1.Camp == item.CityInfo.info.Camp)
                        {
                            List<int> campBuildings = new List<int>();
                            foreach (var item2 in item1.Buildinglist)
                            {
                                foreach (var item3 in item2.Building)
                                {
                                    campBuildings.Add(item3);
                                }
                            }
                            // First pass: drops buildings that are not in the camp's template. The
                            // j-- keeps the loop from skipping the element that moves into slot j
                            // after RemoveAt.
                            for (int j = 0; j < item.CityInfo.info.Buildings.Count; j++)
                            {
                                if (!campBuildings.Contains(item.CityInfo.info.Buildings[j]))
                                {
                                    item.CityInfo.info.Buildings.RemoveAt(j);
                                    j--;
                                }
                            }
                            // Second pass: removes every id listed in the cases; any id not listed
                            // there, such as 2, stays.
                            for (int j = 0; j < item.CityInfo.info.Buildings.Count; j++)
                            {
                                switch (item.CityInfo.info.Buildings[j])
                                {
                                    case 0:
                                    case 6:
                                    case 15:
                                        item.CityInfo.info.Buildings.RemoveAt(j);
                                        j--;
                                        break;

                                    case 1:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                        item.CityInfo.info.Buildings.RemoveAt(j);
                                        j--;
                                        break;
                                    case 14:
                                        item.CityInfo.info.Buildings.RemoveAt(j);
                                        j--;
                                        break;
                                }
                            }

                            break;
                        }
                    }
                    // The grade drops after the buildings are trimmed, and only then is the
                    // population cap recomputed from the remaining buildings.
                    item.CityInfo.DownGrade();
                    foreach (var item2 in item.CityInfo.info.Buildings)
                    {
                        switch (item2)
                        {
                            case 15:
                            case 0:
                            case 6:
                                GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(item.CityInfo.info.Camp)].Population += 2;
                                break;
                            case 14:
                                GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(item.CityInfo.info.Camp)].Population += 1;
                                break;
                        }
                    }
                    // The city's base cap goes back through SetaddPopulation, which credits the
                    // seat at Completefile.Player.
                    SetaddPopulation(CityGetPopulation(item.CityInfo), GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                    item.CityInfo.Activation(item.CityInfo.Tile.Activation);
                }
            }
            if (!item.CityInfo.info.Riot)
            {
                // Each flag records whether a building is present, so a duplicate building id does
                // not pay twice. Buildings 13 and 15 share the same flag and together give at most
                // 1 crystal.
                bool jyl = false;
                bool cb = false;
                bool sb = false;
                bool ss = false;
                bool research = false;
                bool HPmushroom = false;
                foreach (var item2 in item.CityInfo.info.Buildings)
                {
                    switch (item2)
                    {
                        case 0:
                            HPmushroom = true;
                            break;
                        case 3:
                            ss = true;
                            break;
                        case 5:
                            research = true;
                            break;
                        case 7:
                            sb = true;
                            break;
                        case 13:
                            jyl = true;
                            break;
                        case 14:
                            cb = true;
                            break;
                        case 15:
                            jyl = true;
                            break;
                    }
                }
                // Base gold is grade + 1. Building 3 and building 14 each add 2, and buildings 7
                // and 13 or 15 each add 1 crystal. Example: a grade 2 city with buildings 3 and 14
                // and Skil_1[0] earns 3 + 2 + 2 + 1 = 8 gold.
                int Gold = item.CityInfo.info.Grade + 1;
                int Crystal = 0;
                if (ss)
                {
                    Gold += 2;
                }
                if (sb)
                {
                    Crystal += 1;
                }
                if (jyl)
                {
                    Crystal += 1;
                }
                if (cb)
                {
                    Gold += 2;
                }
                // Building 5 adds a research point per city, on top of the per-turn point above.
                if (research)
                {
                    SetAddResearchNumber(1, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                }
                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_1[0])
                {
                    Gold += 1;
                }
                // Skil_1[5] adds 3 gold only for cities of grade 5 or higher.
                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_1[5] && item.CityInfo.info.Grade >= 5)
                {
                    Gold += 3;
                }
                // Skil_2[2] gives 2 gold per city when the city's camp is 2. Otherwise it gives 1
                // gold when GridMap.GetUnitZ returns true for the city's camp and position. The
                // two bonuses never stack.
                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_2[2] && item.CityInfo.info.Camp == 2)
                {
                    Gold += 2;
                }
                else
                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_2[2] && MapGenerator.Instance.GridMap.GetUnitZ(item.CityInfo.info.Camp, item.CityInfo.Tile.Position))
                {
                    Gold += 1;
                }
                SetaddGold(Gold, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                SetaddCrystal(Crystal, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
                // A city that is not rioting has use cleared and the first round sprite shown; a
                // rioting city gets use set, and the second sprite only when its owner is human.
                item.CityInfo.info.use = false;
                item.CityInfo.Round.sprite = GameHelper.Instance.GameSprites.Map.CityRound[0];
            }
            else
            {
                item.CityInfo.info.use = true;
                if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(item.CityInfo.info.Camp)].AI)
                {
                    item.CityInfo.Round.sprite = GameHelper.Instance.GameSprites.Map.CityRound[1];
                }
            }
        }
        // Restores counterattack to every unit on the map except those with skill 4, not just the
        // units of this seat.
        foreach (var item in MapGenerator.Instance.GridMap.Unit)
        {
            if (!item.UnitInfo.Unit.SKill.Contains(4))
                item.UnitInfo.Unit.Counterattack = true;
        }
        //补充行动力
        foreach (var item in List[player].Unit)
        {
            if (!item.UnitInfo.Unit.SKill.Contains(4))
                item.UnitInfo.Unit.Counterattack = true;
            // Refreshes this seat's units: attack flag cleared, movement restored to Mobile. The
            // status effects below may then override these values.
            item.UnitInfo.Unit.ISAttack = false;
            item.UnitInfo.Unit.IsMobile = true;
            item.UnitInfo.Unit.MovingForc = item.UnitInfo.Unit.Mobile;
            // Each status loses one turn and is removed when its Time reaches exactly 0. The i--
            // keeps the next status from being skipped after RemoveAt.
            for (int i = 0; i < item.UnitInfo.Unit.Status.Count; i++)
            {
                item.UnitInfo.Unit.Status[i].Time -= 1;
                if (item.UnitInfo.Unit.Status[i].Time == 0)
                {
                    item.UnitInfo.Unit.Status.RemoveAt(i);
                    i--;
                }
            }
            bool frozen = false;//判断是否不能移动状态
            // Statuses are applied in list order, so a later one overwrites MovingForc set by an
            // earlier one. For example, weaken (1) followed by frozen (2) ends at 0, while the
            // reverse order ends at 1.
            foreach (var item2 in item.UnitInfo.Unit.Status)
            {
                switch (item2.Tybe)
                {
                    case 1://单位被虚弱
                        item.UnitInfo.Unit.MovingForc = 1;
                        break;
                    case 2://单位被冻结
                        item.UnitInfo.Unit.MovingForc = 0;
                        item.UnitInfo.Unit.Counterattack = false;
                        item.UnitInfo.Unit.IsMobile = false;
                        frozen = true;
                        break;
                    case 3://单位被移动减速
                        item.UnitInfo.Unit.MovingForc = 0;
                        item.UnitInfo.Unit.IsMobile = false;
                        break;
                    case 11://去除反击技能
                        item.UnitInfo.Unit.Counterattack = false;
                        break;

                }
            }
            // Outlines are set for human seats; AI units only get the Frozen outline. A unit with
            // no movement gets NoMoving.
            if (item.UnitInfo.Unit.MovingForc > 0)
            {
                if (frozen)
                {
                    if (item.UnitInfo.Unit.Outline != Outline.Frozen)
                        item.UnitInfo.Outline(Outline.Frozen);
                }
                else
                {
                    if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(item.UnitInfo.Unit.Camp)].AI)
                     item.UnitInfo.Outline(Outline.Initial);
                }
            }
            else
            {
                if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(item.UnitInfo.Unit.Camp)].AI)
                    item.UnitInfo.Outline(Outline.NoMoving);
            }
        }
        // Farmland pays 1 gold per tile only to a seat of camp 0 with Skil_1[4].
        int camp = GameManager.Instance.Completefile.Playeinfo[player].Camp;
        foreach (var item in List[player].Farmland)
        {
            if (camp == 0 && GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[4])
            {
                SetaddGold(1, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
            }
        }
        // Each gold mine pays 3 gold with Skil_1[2], otherwise 2; each crystal mine below pays 2
        // crystal with Skil_1[3], otherwise 1.
        foreach (var item in List[player].GoldMine)
        {
            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[2])
            {
                SetaddGold(3, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
            }
            else
            {
                SetaddGold(2, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
            }
        }
        foreach (var item in List[player].CrystalMine)
        {
            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[3])
            {
                SetaddCrystal(2, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
            }
            else
            {
                SetaddCrystal(1, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
            }

        }
    }
    /// <summary>
    /// Spends one unassigned policy point on a random unlocked policy, for AI seats. In each of the
    /// three trees, slots 0 and 1 have no prerequisite, 2 and 3 need slot 0, 4 needs slot 0 or 1,
    /// and 5 and 6 need slot 1. Slots past 6 are never offered.
    /// </summary>
    public void AddPolicy(int player)
    {
        if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned >= 1)
        {
            List<Skill> skilllist = new List<Skill>();
            // Candidates are unowned slots whose prerequisite is met, collected as (tree, slot)
            // pairs across all three trees.
            for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1.Length; i++)
            {
                if (!GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[i])
                {
                    switch (i)
                    {
                        case 0:
                        case 1:
                            skilllist.Add(new Skill(1, i));
                            break;
                        case 2:
                        case 3:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[0])
                            {
                                skilllist.Add(new Skill(1, i));
                            }
                            break;
                        case 4:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[0] || GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[1])
                            {
                                skilllist.Add(new Skill(1, i));
                            }
                            break;
                        case 5:
                        case 6:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[1])
                            {
                                skilllist.Add(new Skill(1, i));
                            }
                            break;
                    }
                }
            }
            for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2.Length; i++)
            {
                if (!GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[i])
                {
                    switch (i)
                    {
                        case 0:
                        case 1:
                            skilllist.Add(new Skill(2, i));
                            break;
                        case 2:
                        case 3:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[0])
                            {
                                skilllist.Add(new Skill(2, i));
                            }
                            break;
                        case 4:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[0] || GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[1])
                            {
                                skilllist.Add(new Skill(2, i));
                            }
                            break;
                        case 5:
                        case 6:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[1])
                            {
                                skilllist.Add(new Skill(2, i));
                            }
                            break;
                    }
                }
            }
            for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3.Length; i++)
            {
                if (!GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[i])
                {
                    switch (i)
                    {
                        case 0:
                        case 1:
                            skilllist.Add(new Skill(3, i));
                            break;
                        case 2:
                        case 3:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[0])
                            {
                                skilllist.Add(new Skill(3, i));

                            }
                            break;
                        case 4:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[0] || GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[1])
                            {
                                skilllist.Add(new Skill(3, i));
                            }
                            break;
                        case 5:
                        case 6:
                            if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[1])
                            {
                                skilllist.Add(new Skill(3, i));
                            }
                            break;
                    }
                }
            }
            // Random.Range with int bounds excludes the upper bound, so pick is a valid index
            // whenever at least one candidate exists.
            int pick = UnityEngine.Random.Range(0, skilllist.Count);
            switch (skilllist[pick].tybe)
            {
                // Prerequisites are checked again before the slot is set and the point spent; a
                // failed check leaves NotAssigned unchanged.
                case 1:
                    if (!GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[skilllist[pick].id])
                    {
                        switch (skilllist[pick].id)
                        {
                            case 0:
                            case 1:
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[skilllist[pick].id] = true;
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                break;
                            case 2:
                            case 3:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[0])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 4:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[0] || GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[1])
                                {
                                    // Taking Skil_1[4] at once raises the current seat's cap by
                                    // its farmland count, matching the extra 1 per farm that
                                    // Occupy removes when such a farm is lost.
                                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Population += Game.Instance.List[GameManager.Instance.CurrentPlayer()].Farmland.Count;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 5:
                            case 6:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[1])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_1[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                        }
                    }
                    break;
                case 2:
                    if (!GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[skilllist[pick].id])
                    {
                        switch (skilllist[pick].id)
                        {
                            case 0:
                            case 1:
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[skilllist[pick].id] = true;
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                break;
                            case 2:
                            case 3:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[0])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 4:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[0] || GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[1])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 5:
                            case 6:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[1])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_2[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                        }
                    }
                    break;
                case 3:
                    if (!GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id])
                    {
                        switch (skilllist[pick].id)
                        {
                            case 0:
                                // Skil_3[0] raises the current seat's cap by 3 as soon as it is
                                // taken.
                                GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Population += 3;
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id] = true;
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                break;
                            case 1:
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id] = true;
                                GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                break;
                            case 2:
                            case 3:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[0])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 4:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[0] || GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[1])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 5:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[1])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                            case 6:
                                if (GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[1])
                                {
                                    // Skil_3[6] adds skill 15 to each unit the current seat owns,
                                    // skipping units that already have it. Units created later are
                                    // not covered here.
                                    foreach (var item in Game.Instance.List[GameManager.Instance.CurrentPlayer()].Unit)
                                    {
                                        bool isHave = false;
                                        foreach (var item2 in item.UnitInfo.Unit.SKill)
                                        {
                                            if (item2 == 15)
                                            {
                                                isHave = true;
                                            }
                                        }
                                        if (!isHave)
                                        {
                                            item.UnitInfo.Unit.SKill.Add(15);
                                        }
                                    }
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.Skil_3[skilllist[pick].id] = true;
                                    GameManager.Instance.Completefile.Playeinfo[player].SkillTree.NotAssigned -= 1;
                                }
                                break;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Adds points to the seat that owns camp.
    /// </summary>
    public void VictoryPoints(int camp, int points)
    {
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(camp)].VictoryPoints += points;
    }
    /// <summary>
    /// A city is worth victory points equal to its grade.
    /// </summary>
    public int GetVictoryPoints(int Grade)
    {
        return Grade;
    }
    /// <summary>
    /// Captures a farm or mine tile for camp. owner is the seat of the tile's current camp and
    /// taker the capturing seat; the scan does not break, so if a camp appeared twice in Camps the
    /// last index would win.
    /// </summary>
    public void Occupy(int camp, Tile tile, ResourcePoint resourcePoint)
    {
        int owner = -1;
        int taker = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == tile.MapInfo.Camp)
            {
                owner = i;
            }
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == camp)
            {
                taker = i;
            }
        }
        // Unclaimed tile: it joins the taker's list, and the point goes to CurrentCamp rather than
        // the camp argument.
        if (owner == -1)
        {
            switch (resourcePoint)
            {
                case ResourcePoint.CrystalMine:
                    List[taker].CrystalMine.Add(tile);
                    break;
                case ResourcePoint.Farm:
                    List[taker].Farmland.Add(tile);
                    break;
                case ResourcePoint.GoldMine:
                    List[taker].GoldMine.Add(tile);
                    break;
            }
            this.VictoryPoints(GameManager.Instance.CurrentCamp(), 1);
        }
        else
        {
            // The previous owner loses 1 point only while it has more than 1, so this path never
            // takes a seat from 1 to 0.
            if (GameManager.Instance.Completefile.Playeinfo[owner].VictoryPoints > 1)
            {
                GameManager.Instance.Completefile.Playeinfo[owner].VictoryPoints -= 1;
            }
            this.VictoryPoints(camp, 1);
            if (!GameManager.Instance.Completefile.Playeinfo[taker].AI)
            {
                AudioManager.Instance.PlayNewSound("resource", false, false, null, AudioTybe.Sound);
            }
            switch (resourcePoint)
            {
                case ResourcePoint.CrystalMine:
                    // The tile is found in the owner's list by Position and moved to the taker. If
                    // it is not there, neither list changes, although the victory points have
                    // already moved.
                    if (List[owner].CrystalMine.Count != 0)
                    {
                        for (int i = 0; i < List[owner].CrystalMine.Count; i++)
                        {
                            if (tile.Position == List[owner].CrystalMine[i].Position)
                            {
                                List[owner].CrystalMine.RemoveAt(i);
                                List[taker].CrystalMine.Add(tile);
                                break;
                            }
                        }
                    }
                    break;
                case ResourcePoint.Farm:
                    if (List[owner].Farmland.Count != 0)
                    {
                        for (int i = 0; i < List[owner].Farmland.Count; i++)
                        {
                            if (tile.Position == List[owner].Farmland[i].Position)
                            {
                                // Losing a farm lowers the owner's cap by 2 with Skil_1[4] (1 base
                                // plus 1 from the skill), otherwise by 1.
                                if (GameManager.Instance.Completefile.Playeinfo[owner].SkillTree.Skil_1[4])
                                {
                                    GameManager.Instance.Completefile.Playeinfo[owner].Population -= 2;
                                }
                                else
                                {
                                    GameManager.Instance.Completefile.Playeinfo[owner].Population -= 1;
                                }
                                List[owner].Farmland.RemoveAt(i);
                                List[taker].Farmland.Add(tile);
                                break;
                            }
                        }
                    }
                    break;
                case ResourcePoint.GoldMine:
                    if (List[owner].GoldMine.Count != 0)
                    {
                        for (int i = 0; i < List[owner].GoldMine.Count; i++)
                        {
                            if (tile.Position == List[owner].GoldMine[i].Position)
                            {
                                List[owner].GoldMine.RemoveAt(i);
                                List[taker].GoldMine.Add(tile);
                                break;
                            }
                        }
                    }
                    break;

            }
        }
    }
    /// <summary>
    /// Captures a city for camp. An unowned city gets the capturer's template and becomes theirs at
    /// once. An owned city either returns to its earlier owner, goes to a human's choice page, or
    /// is resolved here for an AI, through a riot or an immediate takeover.
    /// </summary>
    public void Occupy(int camp, CityInfo cityInfo)
    {
        int owner = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == cityInfo.info.Camp)
            {
                owner = i;
                break;
            }
        }
        if (owner == -1)
        {
            // The templates are indexed by the capturing camp, so the city takes on that camp's
            // unlock levels, buildings and building list.
            cityInfo.info.Unlocklevel = new List<int>(GameHelper.Instance.CityTybe.CityList[camp].Unlocklevel);
            cityInfo.info.Buildinglist = new List<Buildinglist>(GameHelper.Instance.CityTybe.CityList[camp].Buildinglist);
            cityInfo.info.Buildings = new List<int>(GameHelper.Instance.CityTybe.CityList[camp].Buildings);

            cityInfo.info.Camp = camp;
            cityInfo.Init(true);
            // The gold and the victory point for a neutral capture go to the current seat, not to
            // the camp argument.
            if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_2[0])
            {
                Instance.SetaddGold(1, GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Camp);
            }
            //增加Cmap1得分
            GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].VictoryPoints += 1;
            if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].AI)
            {
                TTUIPage.ShowPage<UIGameUnitPage>();
                AudioManager.Instance.PlayNewSound("cityoccupied", false, false, null, AudioTybe.Sound);
                MapGenerator.Instance.GridMap.initBuff(0, cityInfo.Tile.Position, Buff.Occupied);
            }
        }
        else
        {
            if (List[owner].City.Count != 0)
            {

                // The city is matched by info.id in the owner's list. The two break statements at
                // the end of this block stop the search after the first match.
                for (int i = 0; i < List[owner].City.Count; i++)
                {
                    if (cityInfo.info.id == List[owner].City[i].CityInfo.info.id)
                    {
                        List[owner].City.RemoveAt(i);
                        // The city's grade is moved from the owner's victory points to the
                        // captor's, but the owner loses them only while its total is above the
                        // grade. Example: grade 3 with owner at 5 leaves 2; owner at 3 stays at 3,
                        // while the captor still gains 3.
                        if (GameManager.Instance.Completefile.Playeinfo[owner].VictoryPoints > this.GetVictoryPoints(cityInfo.info.Grade))
                        {
                            GameManager.Instance.Completefile.Playeinfo[owner].VictoryPoints -= this.GetVictoryPoints(cityInfo.info.Grade);
                        }
                        this.VictoryPoints(camp, this.GetVictoryPoints(cityInfo.info.Grade));
                        // When the captor is the city's recorded Havecity and the city is rioting,
                        // the city returns without a new riot and a human captor sees the recovery
                        // page.
                        if (camp == cityInfo.info.Havecity && cityInfo.info.Riot)
                        {
                            int oldCamp = cityInfo.info.Camp;
                            cityInfo.info.PreviousCamp = oldCamp;
                            cityInfo.info.Camp = camp;
                            cityInfo.info.Riot = false;
                            cityInfo.Init(true);
                            cityInfo.Activation(cityInfo.Tile.Activation);
                            if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(camp)].AI)
                            {
                                TTUIPage.ShowPage<UIRecoveryPage>(cityInfo);
                            }
                        }
                        else
                        {
                            // A human captor decides on the riot through UIIsRiotPage. Camp,
                            // PreviousCamp and Havecity are already set before the page opens.
                            if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].AI)
                            {
                                int oldCamp = cityInfo.info.Camp;
                                cityInfo.info.PreviousCamp = oldCamp;
                                if (!cityInfo.info.Riot)
                                {
                                    // Havecity keeps the camp that held the city before it first
                                    // rioted, so capturing a city that is already rioting does not
                                    // overwrite it.
                                    cityInfo.info.Havecity = oldCamp;
                                }
                                cityInfo.info.Camp = camp;
                                TTUIPage.ShowPage<UIIsRiotPage>(cityInfo);
                            }
                            else
                            {

                                // AI path: the riot length starts at 1 turn, and Skil_2[4] cuts it
                                // to 0, which means the city is taken over at once.
                                int oldCamp = cityInfo.info.Camp;
                                cityInfo.info.PreviousCamp = oldCamp;
                                if (!cityInfo.info.Riot)
                                {
                                    cityInfo.info.Havecity = oldCamp;
                                }
                                bool isriot = cityInfo.info.Riot;
                                int time = 1;
                                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_2[0])
                                {
                                    Instance.SetaddGold(1, camp);
                                }
                                if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].SkillTree.Skil_2[4])
                                {
                                    time -= 1;
                                    // Camp_4_Riot runs only when the current camp is 4 and it
                                    // holds Skil_2[4].
                                    if (GameManager.Instance.CurrentCamp() == 4)
                                    {
                                        MapGenerator.Instance.GridMap.Camp_4_Riot(cityInfo.Tile.Position);
                                    }
                                }
                                cityInfo.info.RtotTime = time;
                                //城市变成反抗状态后取消以下
                                if (cityInfo.info.RtotTime <= 0)
                                {
                                    // A riot length of 0 means an immediate takeover: the city
                                    // never enters the riot state and gets the capturer's
                                    // templates.
                                    cityInfo.info.Riot = false;
                                    //处理被解放后可以建造的建筑
                                    cityInfo.info.Unlocklevel = new List<int>(GameHelper.Instance.CityTybe.CityList[camp].Unlocklevel);
                                    cityInfo.info.Buildinglist = new List<Buildinglist>(GameHelper.Instance.CityTybe.CityList[camp].Buildinglist);
                                    //处理建筑
                                    if (!isriot)
                                    {
                                        // Buildings are stripped and the cap is taken back only
                                        // when the city was not already rioting, because a rioting
                                        // city had no cap counted for its owner.
                                        foreach (var item in GameHelper.Instance.CityTybe.CityList)
                                        {

                                            if (item.Camp == camp)
                                            {
                                                List<int> campBuildings = new List<int>();
                                                foreach (var item2 in item.Buildinglist)
                                                {
                                                    foreach (var item3 in item2.Building)
                                                    {
                                                        campBuildings.Add(item3);
                                                    }
                                                }
                                                for (int j = 0; j < cityInfo.info.Buildings.Count; j++)
                                                {
                                                    if (!campBuildings.Contains(cityInfo.info.Buildings[j]))
                                                    {
                                                        cityInfo.info.Buildings.RemoveAt(j);
                                                        j--;
                                                    }
                                                }
                                                for (int j = 0; j < cityInfo.info.Buildings.Count; j++)
                                                {
                                                    switch (cityInfo.info.Buildings[j])
                                                    {
                                                        case 0:
                                                        case 6:
                                                        case 15:
                                                            // cityInfo.info.Camp still holds the previous
                                                            // owner's camp until the assignment after this
                                                            // block, so every population reduction here is
                                                            // charged to the seat that lost the city.
                                                            GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population -= 2;
                                                            cityInfo.info.Buildings.RemoveAt(j);
                                                            j--;
                                                            break;

                                                        case 1:
                                                        case 3:
                                                        case 4:
                                                        case 5:
                                                        case 7:
                                                        case 8:
                                                        case 9:
                                                        case 10:
                                                        case 11:
                                                        case 12:
                                                        case 13:
                                                            cityInfo.info.Buildings.RemoveAt(j);
                                                            j--;
                                                            break;
                                                        case 14:
                                                            GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population -= 1;
                                                            cityInfo.info.Buildings.RemoveAt(j);
                                                            j--;
                                                            break;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        // Also removes the city's base cap from the previous
                                        // owner, using the same rule CityGetPopulation used when
                                        // the cap was added.
                                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population -= Instance.CityGetPopulation(cityInfo);
                                    }

                                    cityInfo.DownGrade();
                                }
                                else
                                {
                                    // The city starts rioting. If it was not already rioting, the
                                    // previous owner loses the cap from its buildings and base
                                    // value, which mirrors what GetCampAt added.
                                    cityInfo.info.Riot = true;
                                    //计算配额
                                    if (!isriot)
                                    {
                                        foreach (var item2 in cityInfo.info.Buildings)
                                        {
                                            switch (item2)
                                            {
                                                case 15:
                                                case 0:
                                                case 6:
                                                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population -= 2;
                                                    break;
                                                case 14:
                                                    GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population -= 1;
                                                    break;
                                            }
                                        }
                                        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(cityInfo.info.Camp)].Population -= Instance.CityGetPopulation(cityInfo);
                                    }
                                }
                                // Ownership changes only after all reductions above have been
                                // charged to the old camp.
                                cityInfo.info.Camp = camp;
                                cityInfo.Activation(cityInfo.Tile.Activation);
                                // The city was already removed from the owner's list above, so an
                                // empty list means the owner has just lost its last city; that
                                // seat's camp is stored in Camp for the end page.
                                if (List[owner].City.Count == 0)
                                {
                                    this.Camp = GameManager.Instance.Completefile.Playeinfo[owner].Camp;
                                    //显示
                                    TTUIPage.ShowPage<UIGameEndPage>();
                                }
                                cityInfo.Init(true);
                            }
                            break;
                        }
                        break;
                    }
                }
            }
        }
    }
    //注入
    public void InitVirtualResources()
    {
        // Copies the current seat's resources into working fields so the AI can plan purchases
        // against them without touching the saved values.
        tmpgold = GetGold();
        tmpcrystal = GetCrystal();
        PopulationDifference = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].Population;
        ActualPopulation = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()].ActualPopulation;
    }
    #region AI
    /// <summary>
    /// Lists what an AI city can currently build and train, with priorities. It reads the working
    /// values from InitVirtualResources, so that call must come first.
    /// </summary>
    public Ai_back_init CityInit(CityInfo CityInfo)
    {
        Ai_back_init ai = new Ai_back_init();
        bool built = false;
        // Only building tiers below the city's grade are considered; for example, a grade 2 city
        // scans Buildinglist[0] and [1].
        for (int j = 0; j < CityInfo.info.Grade; j++)
        {

            for (int i = 0; i < CityInfo.info.Buildinglist[j].Building.Count; i++)
            {
                built = false;
                bool ft = false;//装备1
                bool st = false;
                bool ft1 = false;//装备2
                bool st2 = false;
                foreach (var item2 in CityInfo.info.Buildings)
                {
                    if (item2 == CityInfo.info.Buildinglist[j].Building[i])
                    {
                        built = true;
                    }
                    if (item2 == 3)
                    {
                        ft = true;
                    }
                    if (item2 == 4)
                    {
                        st = true;
                    }

                }
                if (!built)
                {
                    // Buildings 3 and 4 act as a pair of equipment buildings. When exactly one of
                    // the two is already built, the rest of this tier is skipped for the current
                    // call.
                    if (ft | st)
                    {
                        foreach (var item2 in CityInfo.info.Buildings)
                        {
                            if (item2 == 4)
                            {
                                ft1 = true;
                            }
                            if (item2 == 3)
                            {
                                st2 = true;
                            }
                        }
                        if (!st2 && ft1 || st2 && !ft1)
                        {
                            break;
                        }
                    }
                    InitBuilding building = GameHelper.Instance.Price(CityInfo.info.Buildinglist[j].Building[i], CityInfo);
                    // The comparison is strict, so a building costing exactly the available gold
                    // is not suggested. Crystal and population are not checked for buildings.
                    if (building.Gold < tmpgold)
                    {
                        ai.PutUp.Add(CityInfo.info.Buildinglist[j].Building[i]);
                        ai.PutUpPriority.Add(GameHelper.Instance.CityTybe.CityPriority[CityInfo.info.Buildinglist[j].Building[i]]);
                    }
                }
            }
        }
        // unitIndex counts only the unlock entries whose level the city has reached, so it can
        // fall behind j once an entry is skipped.
        int unitIndex = 0;
        for (int j = 0; j < CityInfo.info.Unlocklevel.Count; j++)
        {
            if (CityInfo.info.Grade >= CityInfo.info.Unlocklevel[j])
            {
                InitUnit unit = GameHelper.Instance.Price(false, unitIndex, j, CityInfo);
                unitIndex += 1;
                // A unit is suggested only when gold, crystal and free population room (cap minus
                // units) all cover its cost.
                if (tmpgold >= unit.Gold && tmpcrystal >= unit.Crystal && PopulationDifference - ActualPopulation >= unit.Population)
                {
                    // Training ids are grouped four per camp: camp 2 with unit ID 1 gives 9, and
                    // the same id indexes UnitPriority.
                    ai.Training.Add(CityInfo.info.Camp * 4 + unit.ID);
                    ai.TrainingPriority.Add(GameHelper.Instance.CityTybe.UnitPriority[CityInfo.info.Camp * 4 + unit.ID]);

                }
            }
        }
        return ai;
    }





    #endregion
    //击杀单位得分
    public void unitVictoryPoints(int camp, int points)
    {
        // Adds to the camp's count of annihilated units, which Conversion uses with 1 per
        // converted unit.
        GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(camp)].AnnihilatedUnit += points;
    }
    /// <summary>
    /// Removes a unit without counting it as a loss: population, seat list, grid list and UnitZ
    /// cell are cleared, and the object goes back to its pool. AI task references are not touched
    /// here.
    /// </summary>
    public void Recycling(UnitInfo unitInfo)
    {
        int player = -1;
        // The loop does not break, so the last seat with this camp is used. A camp missing from
        // Camps leaves player at -1 and the next line throws.
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == unitInfo.Unit.Camp)
            {
                player = i;
            }
        }
        GameManager.Instance.Completefile.Playeinfo[player].ActualPopulation -= unitInfo.Unit.Population;
        List[player].Unit.Remove(unitInfo.Tile);
        MapGenerator.Instance.GridMap.Unit.Remove(unitInfo.Tile);
        // The UnitZ slot for the unit's cell is set to null so the grid no longer finds a unit
        // there.
        MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(unitInfo.Tile.Position)] = null;
        if (unitInfo.Unit.Camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
        // Units with AttackMode A have their fifth child destroyed before the object returns to
        // the pool.
        if (unitInfo.Unit.AttackMode == AttackMode.A)
        {
            if (unitInfo.transform.GetChild(4) != null)
            {
                Destroy(unitInfo.transform.GetChild(4).gameObject);
            }
        }
        unitInfo.GetComponent<PoolDestroyObject>().DestroyObject(false);
    }
    /// <summary>
    /// Removes a unit as a loss. It does what Recycling does, and also increases lossUnit, drops
    /// the unit from AI attack and defense tasks and from GridMap Tmp_UnitInfo, and re-enables the
    /// collider of the cell it stood on.
    /// </summary>
    internal void DestroyUnit(UnitInfo unitInfo)
    {
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == unitInfo.Unit.Camp)
            {
                player = i;
            }
        }
        GameManager.Instance.Completefile.Playeinfo[player].ActualPopulation -= unitInfo.Unit.Population;
        GameManager.Instance.Completefile.Playeinfo[player].lossUnit += 1;
        List[player].Unit.Remove(unitInfo.Tile);
        if (unitInfo.Unit.Camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
        // AI tasks hold references to human units, as attackers or defenders. They are removed
        // here so no task keeps a unit that is gone.
        if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(unitInfo.Unit.Camp)].AI)
        {
            foreach (var item in GameAI.Instance.AI_Task)
            {
                for (int i = 0; i < item.Attack_City_AI.Count; i++)
                {
                    for (int j = 0; j < item.Attack_City_AI[i].Attack_Units.Count; j++)
                    {
                        if (item.Attack_City_AI[i].Attack_Units[j] == unitInfo)
                        {
                            item.Attack_City_AI[i].Attack_Units.RemoveAt(j);
                        }
                    }
                }
                for (int i = 0; i < item.Defense_City_AI.Count; i++)
                {
                    for (int j = 0; j < item.Defense_City_AI[i].Unit.Count; j++)
                    {
                        if (item.Defense_City_AI[i].Unit[j] == unitInfo)
                        {
                            item.Defense_City_AI[i].Unit.RemoveAt(j);
                        }
                    }
                }
            }
        }
        // Matching Tmp_UnitInfo entries are set to null rather than removed, so the array length
        // stays the same.
        if (GameAI.Instance.Tmp_UnitInfo != null)
        {
            for (int i = 0; i < GameAI.Instance.Tmp_UnitInfo.Length; i++)
            {
                if (GameAI.Instance.Tmp_UnitInfo[i] == unitInfo)
                {
                    GameAI.Instance.Tmp_UnitInfo[i] = null;
                }
            }
        }
        MapGenerator.Instance.GridMap.Unit.Remove(unitInfo.Tile);
        MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(unitInfo.Tile.Position)] = null;
        // The collider of the city on this cell is re-enabled if there is one, otherwise that of
        // the map tile.
        if (MapGenerator.Instance.GridMap.CityZ[MapGenerator.Instance.GridMap.Get(unitInfo.Tile.Position)] != null)
        {
            MapGenerator.Instance.GridMap.CityZ[MapGenerator.Instance.GridMap.Get(unitInfo.Tile.Position)].GetComponent<PolygonCollider2D>().enabled = true;
        }
        else
        {
            MapGenerator.Instance.GridMap.Map[MapGenerator.Instance.GridMap.Get(unitInfo.Tile.Position)].GetComponent<PolygonCollider2D>().enabled = true;
        }
        if (unitInfo.Unit.Camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
        if (unitInfo.Unit.AttackMode == AttackMode.A)
        {
            if (unitInfo.transform.GetChild(4) != null)
            {
                Destroy(unitInfo.transform.GetChild(4).gameObject);
            }
        }
        unitInfo.GetComponent<PoolDestroyObject>().DestroyObject(false);
    }
    /// <summary>
    /// Removes the unit from its seat as a loss, then converts it in place through Conversion into
    /// camp 4 instead of destroying the object.
    /// </summary>
    internal void DestroyUnit(int camp, UnitInfo unitInfo)
    {
        int player = -1;
        for (int i = 0; i < GameManager.Instance.Completefile.GameSettings.Camps.Length; i++)
        {
            if (GameManager.Instance.Completefile.GameSettings.Camps[i] == unitInfo.Unit.Camp)
            {
                player = i;
            }
        }
        GameManager.Instance.Completefile.Playeinfo[player].ActualPopulation -= unitInfo.Unit.Population;
        GameManager.Instance.Completefile.Playeinfo[player].lossUnit += 1;
        List[player].Unit.Remove(unitInfo.Tile);
        if (unitInfo.Unit.Camp == GameManager.Instance.CurrentCamp() && !GameManager.Instance.Completefile.Playeinfo[player].AI)
        {
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
        if (unitInfo.Unit.AttackMode == AttackMode.A)
        {
            Destroy(unitInfo.transform.GetChild(4).gameObject);
        }
        Conversion(4, 0, unitInfo);

    }
    /// <summary>
    /// Removes a seat from the game. Its cities are reset, its units destroyed, its farms and mines
    /// returned to camp -1, and then its entries are removed from every per-seat list before the
    /// seat indexes are rebuilt.
    /// </summary>
    public void DestroyPlayer(int camp)
    {
        int player = GameManager.Instance.SetCampGetPlayer(camp);
        for (int i = 0; i < List[player].City.Count; i++)
        {
            List[player].City[i].CityInfo.OnReset();
        }
        // Units are copied to an array first, because DestroyUnit removes entries from
        // List[player].Unit while the loop runs.
        List<UnitInfo> unitList = new List<UnitInfo>();
        foreach (var item in Instance.List[player].Unit)
        {
            unitList.Add(item.UnitInfo);
        }
        UnitInfo[] units = unitList.ToArray();
        for (int i = 0; i < units.Length; i++)
        {
            // Bubbles that belong to each unit are returned to their pool and removed from
            // GridMap.Bubble before the unit itself goes.
            for (int j = 0; j < MapGenerator.Instance.GridMap.Bubble.Count; j++)
            {
                Debug.Log(j);
                Debug.Log(MapGenerator.Instance.GridMap.Bubble[j].BubbleInfo.Unit.UnitInfo + " " + units[i]);
                if (MapGenerator.Instance.GridMap.Bubble[j].BubbleInfo.Unit.UnitInfo == units[i])
                {
                    MapGenerator.Instance.GridMap.Bubble[j].GetComponent<PoolDestroyObject>().DestroyObject(false);
                    MapGenerator.Instance.GridMap.Bubble.RemoveAt(j);
                }
            }
            Instance.DestroyUnit(units[i]);
        }
        // Farms and mines become unowned (camp -1) and their banners are reset to match.
        for (int i = 0; i < List[player].GoldMine.Count; i++)
        {
            List[player].GoldMine[i].MapInfo.Camp = -1;
            for (int j = 0; j < MapGenerator.Instance.GridMap.Banner.Count; j++)
            {
                if (MapGenerator.Instance.GridMap.Banner[j].Position == List[player].GoldMine[i].Position)
                {
                    MapGenerator.Instance.GridMap.Banner[j].BannerInfo.init(-1);
                }
            }
        }
        for (int i = 0; i < List[player].CrystalMine.Count; i++)
        {
            List[player].CrystalMine[i].MapInfo.Camp = -1;
            for (int j = 0; j < MapGenerator.Instance.GridMap.Banner.Count; j++)
            {
                if (MapGenerator.Instance.GridMap.Banner[j].Position == List[player].CrystalMine[i].Position)
                {
                    MapGenerator.Instance.GridMap.Banner[j].BannerInfo.init(-1);
                }
            }
        }
        for (int i = 0; i < List[player].Farmland.Count; i++)
        {
            List[player].Farmland[i].MapInfo.Camp = -1;
            for (int j = 0; j < MapGenerator.Instance.GridMap.Banner.Count; j++)
            {
                if (MapGenerator.Instance.GridMap.Banner[j].Position == List[player].Farmland[i].Position)
                {
                    MapGenerator.Instance.GridMap.Banner[j].BannerInfo.init(-1);
                }
            }
        }

        //基础设施
        List.RemoveAt(player);
        // The current camp is read before Playeinfo shrinks. Camps is then rebuilt from the
        // remaining seats and Player is set to the current camp's new index. Example: Camps {0, 2,
        // 3} with camp 3 current, removing seat 1 gives Camps {0, 3} and Player 1.
        int currentCamp = GameManager.Instance.CurrentCamp();
        GameManager.Instance.Completefile.Playeinfo.RemoveAt(player);
        GameAI.Instance.AI_Task.RemoveAt(player);
        GameManager.Instance.Completefile.GameSettings.Camps = new int[GameManager.Instance.Completefile.Playeinfo.Count];
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            GameManager.Instance.Completefile.GameSettings.Camps[i] = GameManager.Instance.Completefile.Playeinfo[i].Camp;
            if (currentCamp == GameManager.Instance.Completefile.Playeinfo[i].Camp)
            {
                GameManager.Instance.Completefile.Player = i;
            }
        }
    }
    //单位转化
    public void Conversion(int camp, int id, UnitInfo unitInfo)
    {

        // Turns an existing unit object into a camp-specific unit. AI references are cleared as in
        // DestroyUnit, the unit data is replaced, and a bubble is placed when the tile is not held
        // by the unit's new camp.
        if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(unitInfo.Unit.Camp)].AI)
        {
            foreach (var item in GameAI.Instance.AI_Task)
            {
                for (int i = 0; i < item.Attack_City_AI.Count; i++)
                {
                    for (int j = 0; j < item.Attack_City_AI[i].Attack_Units.Count; j++)
                    {
                        if (item.Attack_City_AI[i].Attack_Units[j] == unitInfo)
                        {
                            item.Attack_City_AI[i].Attack_Units.RemoveAt(j);
                        }
                    }
                }
                for (int i = 0; i < item.Defense_City_AI.Count; i++)
                {
                    for (int j = 0; j < item.Defense_City_AI[i].Unit.Count; j++)
                    {
                        if (item.Defense_City_AI[i].Unit[j] == unitInfo)
                        {
                            item.Defense_City_AI[i].Unit.RemoveAt(j);
                        }
                    }
                }
            }
        }
        if (GameAI.Instance.Tmp_UnitInfo != null)
        {
            for (int i = 0; i < GameAI.Instance.Tmp_UnitInfo.Length; i++)
            {
                if (GameAI.Instance.Tmp_UnitInfo[i] == unitInfo)
                {
                    GameAI.Instance.Tmp_UnitInfo[i] = null;
                }
            }
        }
        // The camp's animation prefab, at index 4 * camp in UnitAINM, is attached under the unit,
        // named "Anim", and left inactive.
        GameObject anim = Instantiate(GameHelper.Instance.GameSprites.Map.UnitAINM[4 * camp], unitInfo.transform);
        anim.name = "Anim";
        anim.SetActive(false);
        int indes = 0;
        // indes keeps whether the old unit's grade was above 2, so the replacement can receive 3
        // experience once it has been created.
        if (unitInfo.Unit.Grade > 2)
        {
            indes = 1;
        }
        // camp receives 1 annihilation point for each conversion.
        this.unitVictoryPoints(camp, 1);
        unitInfo.Unit = GameHelper.Instance.Price(false, 4, 0, unitInfo.Unit.inteID, 0, new List<int>());
        if (indes == 1)
        {
            unitInfo.AddExp(3,false);
        }
        unitInfo.Init(true);
        unitInfo.GetName();
        // The converted unit gets 2 movement points, an active state and the Initial outline,
        // whatever the new unit data says.
        unitInfo.Unit.MovingForc = 2;
        unitInfo.Activation(true);
        unitInfo.Outline(Outline.Initial);

        // Map is indexed as x * width + y; on a 12-wide map position (3, 5) is cell 41. The bubble
        // is placed only when this cell's camp differs from the unit's new camp.
        if(MapGenerator.Instance.GridMap.Map[(int)unitInfo.Tile.Position.x * MapGenerator.Instance.width + (int)unitInfo.Tile.Position.y].MapInfo.Camp != unitInfo.Unit.Camp)
        {
            switch (MapGenerator.Instance.GridMap.Map[(int)unitInfo.Tile.Position.x * MapGenerator.Instance.width + (int)unitInfo.Tile.Position.y].MapInfo.ResourcePoint)
            {
                case ResourcePoint.MagicalRelics:
                    MapGenerator.Instance.GridMap.initBubble(unitInfo.Tile.Position, Bubble.Remains, unitInfo.Tile, false);
                    break;
                case ResourcePoint.Tribe:
                    MapGenerator.Instance.GridMap.initBubble(unitInfo.Tile.Position, Bubble.Tribe, unitInfo.Tile, false);
                    break;
                case ResourcePoint.DoesNotExist:
                    // On an ordinary tile flagged as a city, a bubble is placed only when a city
                    // object in GridMap.City stands at the unit's position.
                    if (MapGenerator.Instance.GridMap.Map[
                        (int)unitInfo.Tile.Position.x * MapGenerator.Instance.width + 
                        (int)unitInfo.Tile.Position.y].MapInfo.City)
                    {
                        foreach (var item in MapGenerator.Instance.GridMap.City)
                        {
                            if(item.Position == unitInfo.Tile.Position)
                            {
                                 MapGenerator.Instance.GridMap.initBubble(unitInfo.Tile.Position, Bubble.other, unitInfo.Tile, false);
                            }
                        }
                    }
                    break;
                default:
                    // Any other resource type gets the generic bubble.
                    MapGenerator.Instance.GridMap.initBubble(unitInfo.Tile.Position, Bubble.other, unitInfo.Tile, false);
                    break;
            }
        }
    }
}
