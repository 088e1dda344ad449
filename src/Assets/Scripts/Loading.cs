/*
 * Builds the map for a new match while a loading screen is shown, then loads the "Game" scene.
 * Awake either generates every map layer into GameManager.Instance.Completefile.GameSettings or,
 * when a turn order already exists, only counts the stored resource points. In both cases it
 * passes sizes and counts to Util_PoolLoading.OnPoolAwake. Generation runs in a fixed order: land
 * and water, cities, terrain, territory colours, then neutral units. Each layer reads the earlier
 * ones and the shared width, height, seed, smooth and randomFillPercent fields. Update maps the
 * public schedule counter onto the slider and, when it reaches 11, starts the asynchronous scene
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Generation parameters are kept as fields rather than locals because several steps read values
/// set by an earlier step, for example seed from RandomFillMap and smooth from
/// inst_MapWaterAndland.
/// </summary>
public class Loading : MonoBehaviour
{

    /// <summary>
    /// Set to this component in Awake, so a later Loading instance replaces an earlier one here.
    /// </summary>
    public static Loading instance = null;

    /// <summary>
    /// Found by the child name "Slider" in Awake. Update writes 0 to 66 into it from schedule and
    /// 66 to 100 from the scene load.
    /// </summary>
    private Slider Slider;

    /// <summary>
    /// Step counter read by Update. This class never changes it, so the scene load starts only once
    /// another caller raises it to exactly 11.
    /// </summary>
    public int schedule = 0;

    private int progress = 0;

    /// <summary>
    /// Stays null until LoadScene runs. Once it is set, Update switches the slider from the
    /// schedule scale to the scene-load scale.
    /// </summary>
    private AsyncOperation async = null;
    /// <summary>
    /// Receives width, height and the City, Resource and ResourceS counts once Awake has finished
    /// building or counting the map. With novice teaching on, it receives all zeros.
    /// </summary>
    public Util_PoolLoading Util_PoolLoading;

    //提示文本
    public Text Text;

    //宽
    [HideInInspector]
    public int width;
    //高
    [HideInInspector]
    public int height;

    //随机种子，种子的字符串。随机函数在整个计算机系统中都是伪随机，为了达到期望的随机结果，需要每次获取不同的种子的字符串
    [HideInInspector]
    public string seed;

    //是否使用随机种子
    [HideInInspector]
    public bool useRandomSeed;

    //随机填充百分比
    [Range(0, 100), HideInInspector] public int randomFillPercent;

    //试验次数
    [HideInInspector] public int bout;

    //平滑度
    [HideInInspector] public int smooth;

    //边距
    [HideInInspector] public int range;



    //山地随机数
    [Range(0, 100), HideInInspector] public int randomMountains;

    //森林随机数
    [Range(0, 100), HideInInspector] public int randomwoodlands;


    //水晶矿随机数
    [HideInInspector] public int CrystalMine;

    //金矿随机数
    [HideInInspector] public int GoldMine;

    //农夫随机数
    [HideInInspector] public int Farmer;

    //遗骸随机数
    [HideInInspector] public int Remains;

    //野蛮部落随机数
    [HideInInspector] public int Tribe;

    //野蛮部落随机数
    [HideInInspector] public int Castle;

    //城市数量
    private int City;

    /// <summary>
    /// Number of resource point tiles holding 1, 2 or 3. ResourceS counts every non-zero resource
    /// tile, and City counts city cells plus value-6 points. initMap or inst_MapNeutralUnit adds to
    /// these fields, which are never reset here.
    /// </summary>
    private int Resource;

    //资源点
    private int ResourceS;



    /// <summary>
    /// Keeps the scene load from starting more than once, since schedule can stay at 11 over many
    /// frames and Update would otherwise start the coroutine on each of them.
    /// </summary>
    public bool Scene = true;

    /// <summary>
    /// Runs the whole map build synchronously before the first frame, so the loading screen shows
    /// only after generation has finished.
    /// </summary>
    void Awake()
    {
        // The static reference is set first, so other code can reach this component as soon as
        // Awake has begun.
        instance = this;
        transform.Find("Text").GetComponent<Text>().text = LocalizationManager.Get("loading");
        Slider = transform.Find("Slider").GetComponent<Slider>();
        // The integer overload of Random.Range excludes its upper bound, so num is 1 to 9 and the
        // tip key is one of tips_1 to tips_9.
        int num = Random.Range(1, 10);
        Text.text = LocalizationManager.Get("tips_" + num);
        // When NoviceTeaching is set, no map is generated or counted, and the pool is started with
        // zero size and zero counts.
        if (!GameManager.Instance.SettingsDate.NoviceTeaching)
        {
            initMap();

        }
        else
        {
            Util_PoolLoading.OnPoolAwake(0,0,0,0,0);
        }
    }

    /// <summary>
    /// Unity resumes the coroutine only when the operation is done. Meanwhile Update reads
    /// async.progress each frame to move the slider.
    /// </summary>
    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync("Game");
        yield return async;

    }


    // Update is called once per frame
    void Update()
    {
        // Once async is set, the schedule branch below is skipped for good, so schedule no longer
        // affects the slider.
        if (async != null)
        {
            // async.progress runs from 0 to 1, so this maps onto 66 to 100. For example, progress
            // 0.9 gives 0.9 × 100 × 0.34 = 30.6, truncated to 30, and the slider shows 96.
            Slider.value = ((int)(async.progress * 100 * 0.34f)) + 66;
        }
        else
        {
            // Each schedule step is worth 6, so step 11 gives 66, the same value where the
            // scene-load scale begins.
            Slider.value = schedule * 6;
            // Exactly 11 is required. A schedule that skips past 11 never starts the scene load.
            if (schedule == 11 && Scene)
            {
                Scene = false;
                StartCoroutine(LoadScene());
            }
        }
    }
    /// <summary>
    /// Chooses between building a fresh map and reusing a stored one, keyed on whether
    /// GameSettings.Order is null. Either way it finishes by calling OnPoolAwake with the map size
    /// and counts.
    /// </summary>
    public void initMap()
    {
        // Order is null only before Default has run. Default sets it during Generate, so a later
        // call takes the counting branch instead.
        if (GameManager.Instance.Completefile.GameSettings.Order == null)
        {
            // Adds one victory point to each player index below Camps.Length. Playeinfo therefore
            // needs at least as many entries as Camps.
            for (int w = 0; w < GameManager.Instance.Completefile.GameSettings.Camps.Length; w++)
            {
                GameManager.Instance.Completefile.Playeinfo[w].VictoryPoints++;
            }
            // Generate fills City, Resource and ResourceS as a side effect, and those fields are
            // passed on the next line.
            Generate();
            Util_PoolLoading.OnPoolAwake(width, height, City, Resource, ResourceS);
        }
        else
        {
            // Same size table as Default. NumberOfCamps 0 to 4 gives square maps of 12, 15, 18, 21
            // and 25. Any other value leaves width and height unchanged.
            switch (GameManager.Instance.Completefile.GameSettings.NumberOfCamps)
            {
                case 0://单人游戏 2x2大小
                    height = width = 12;
                    break;
                case 1://2人分配地城 3x3
                    height = width = 15;
                    break;
                case 2://3人分配地城 3x3
                    height = width = 18;
                    break;
                case 3://4人分配地城（三种布局）4x4
                    height = width = 21;
                    break;
                case 4://5人分配地城（两种布局）5x5
                    height = width = 25;
                    break;
            }
            // Counts the stored resource layer. MapResourcePoint must be at least width by height,
            // or indexing throws.
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Values 1, 2 and 3 are the kinds inst_MapNeutralUnit places as gold, crystal
                    // and farm points.
                    if (GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 1 
                        || GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 2 
                        || GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 3)
                    {
                        Resource++;
                    }
                    // Every non-zero kind is counted here, including 4, 5 and 6.
                    if (GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] != 0)
                    {
                        ResourceS++;
                    }
                }
            }
            // On this branch the city count comes from the stored GameSettings.City array, not
            // from the City field.
            Util_PoolLoading.OnPoolAwake(width, height, GameManager.Instance.Completefile.GameSettings.City.Length, Resource, ResourceS);
        }
    }
    /// <summary>
    /// The step order matters. Cities reshape MapWaterAndland, terrain reads water and cities,
    /// colours read cities and Order, and neutral units read terrain and cities.
    /// </summary>
    public void Generate()
    {
        Default();
        //生成
        inst_MapWaterAndland();
        inst_MapCity();
        inst_MapMountainAndWoodland();
        inst_MapParcelColor();
        inst_MapNeutralUnit();

    }

    /// <summary>
    /// Sets the map size from the camp count and stores a shuffled turn order built from the
    /// players' camps.
    /// </summary>
    public void Default()
    {
        //宽高
        switch (GameManager.Instance.Completefile.GameSettings.NumberOfCamps)
        {
            case 0://单人游戏 2x2大小
                height = width = 12;
                break;
            case 1://2人分配地城 3x3
                height = width = 15;
                break;
            case 2://3人分配地城 3x3
                height = width = 18;
                break;
            case 3://4人分配地城（三种布局）4x4
                height = width = 21;
                break;
            case 4://5人分配地城（两种布局）5x5
                height = width = 25;
                break;
        }
        // Order ends up with one entry per player, holding that player's Camp plus one, in
        // shuffled order.
        int[] Order = null;
        //判断每个玩家的阵营
        List<int> CampSprite = new List<int>();
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            // The +1 keeps every entry above zero, which matters because inst_MapParcelColor
            // writes these values into MapCity and MapParcelColor, where 0 means empty.
            CampSprite.Add(GameManager.Instance.Completefile.Playeinfo[i].Camp + 1);
        }
        // The list is shuffled in place. ref only lets the method replace the reference, and it
        // never does.
        Shuffle(ref CampSprite);
        Order = CampSprite.ToArray();
        // Besides recording the order, this makes Order non-null, which switches later initMap
        // calls to the counting branch.
        GameManager.Instance.Completefile.GameSettings.Order = Order;
    }

    /// <summary>
    /// Performs Count swaps, each between two random positions that may be the same, so a
    /// one-element list stays unchanged.
    /// </summary>
    void Shuffle(ref List<int> CampSprite)
    {
        // Seeded from the current millisecond, 0 to 999. Two calls within the same millisecond
        // produce the same shuffle.
        System.Random random = new System.Random(System.DateTime.Now.Millisecond);

        for (int i = 0; i < CampSprite.Count; i++)
        {
            // System.Random.Next excludes its upper bound, so both indexes fall within 0 to Count
            // − 1.
            int index1 = random.Next(0, CampSprite.Count);
            int index2 = random.Next(0, CampSprite.Count);
            index2 = random.Next(0, CampSprite.Count);
            // 交换数组中的两个元素
            int temp = CampSprite[index1];
            CampSprite[index1] = CampSprite[index2];
            CampSprite[index2] = temp;
        }
    }

    //生成陆地和海洋
    public void inst_MapWaterAndland()
    {
        // Forces a new seed for every trial in RandomFillMap, so trials differ from each other.
        useRandomSeed = true;
        // Picks 19, 20 or 21. The value serves both as the fill chance per cell and as the lower
        // bound of the accepted ratio below.
        randomFillPercent = Random.Range(19, 22);
        //光滑度
        smooth = 5;
        // At most ten trials. The last trial always ends the method, whether or not its ratio
        // fits.
        bout = 10;
        // This new array is replaced before the method returns, either by the accepted trial or by
        // the best-scoring one.
        GameManager.Instance.Completefile.GameSettings.MapWaterAndland = new int[width, height];
        //临时地图 
        List<int[,]> MAP = new List<int[,]>();
        //误差率集合
        List<float> Error = new List<float>();
        int boutnum = 0;
        //随机次数判断
        for (int i = 0; i < bout; i++)
        {
            //用来判断随机次数
            boutnum++;
            //容器
            int[,] map = new int[width, height];
            //随机0或者1
            RandomFillMap(map);
            // count tallies cells equal to 1 after smoothing. The acceptance test and the error
            // score are both based on it.
            int count = 0;
            for (int j = 0; j < smooth; j++)
            {
                SmoothMap(map);
            }
            /***********判断占比***********/
            //判断是大陆的占比
            for (int j = 0; j < width; j++)
            {
                for (int k = 0; k < height; k++)
                {
                    if (map[j, k] == 1)
                    {
                        count++;
                    }
                }
            }
            //添加误差集合
            MAP.Add(map);
            //算误差
            Error.Add(Mathf.Abs((((float)count) / ((float)(width * height))) - 0.25f));
            // The trial is accepted when its share of 1-cells lies strictly between
            // randomFillPercent% and randomFillPercent + 10%. With 20 on a 12 × 12 map, that means
            // more than 28.8 and fewer than 43.2 of the 144 cells, so 29 to 43. On the tenth trial
            // the test passes regardless.
            if ((((float)randomFillPercent / 100) < ((float)count / ((float)(width * height))) && ((float)count / ((float)(width * height)) < (((float)randomFillPercent + 10) / 100))) || boutnum >= bout)
            {
                // When no trial fit, the fallback picks the stored map whose 1-cell share is
                // nearest 0.25. It may not match the earlier acceptance range.
                if (boutnum >= bout)
                {

                    //判断误差率最低的地图
                    int index = 0;
                    // Uses a strict comparison, so on equal errors the earliest trial wins.
                    float Emin = Error[0];
                    for (int j = 0; j < Error.Count; j++)
                    {
                        if (Emin > Error[j])
                        {
                            index = j;
                            Emin = Error[j];
                        }
                    }
                    // MAP holds every trial, so index points at the same map whose error was
                    // chosen.
                    GameManager.Instance.Completefile.GameSettings.MapWaterAndland = MAP[index];

                    MAP = null;
                    Error = null;
                }
                else
                {
                    //返回田间地图
                    GameManager.Instance.Completefile.GameSettings.MapWaterAndland = map;

                    MAP = null;
                    Error = null;
                }
                return;
            }
            else
            {
                continue;
            }
        }
    }

    //生成地图
    void RandomFillMap(int[,] _MAP)
    {
        //随机数种子
        if (useRandomSeed)
        {
            // Time.time is the same throughout one frame, and this whole build runs inside Awake.
            // Within it, the string therefore varies only by the appended digit 0 to 9.
            seed = Time.time.ToString() + Random.Range(0, 10);
        }

        // string.GetHashCode is not guaranteed stable across runtimes or processes, so a given
        // seed string need not repeat a map in another session.
        System.Random SS = new System.Random(seed.GetHashCode());
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Each cell becomes 1 with probability randomFillPercent out of 100. For 20, that
                // happens when Next returns 0 to 19.
                _MAP[x, y] = (SS.Next(0, 100) < randomFillPercent) ? 1 : 0;
            }
        }
    }
    //地图平滑
    void SmoothMap(int[,] _MAP)
    {
        // Updates the grid in place, so a cell changed earlier in a pass already counts as a
        // neighbour for later cells in the same pass.
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Cells with exactly four non-zero neighbours keep their value. Above four they
                // become 1, below four they become 0.
                int neighbourWallTiles = GetSurroundingWallCount(x, y, _MAP);
                //手机周围海洋数量大于4时取一，小于时取0。
                if (neighbourWallTiles > 4)
                {
                    _MAP[x, y] = 1;
                }
                else if (neighbourWallTiles < 4)
                {
                    _MAP[x, y] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Counts the non-zero cells among the eight neighbours of (gridX, gridY). Each neighbour
    /// outside the grid counts as one. For a corner cell, five neighbours lie outside, so the count
    /// is at least 5 and smoothing always turns corners into 1.
    /// </summary>
    int GetSurroundingWallCount(int gridX, int gridY, int[,] t)
    {
        int wallCount = 0;
        for (int neighbourX = gridX - 1; neighbourX <= gridX + 1; neighbourX++)
        {
            for (int neighbourY = gridY - 1; neighbourY <= gridY + 1; neighbourY++)
            {
                // Out-of-grid positions take the else branch and add to the count, which pushes
                // the map border toward 1.
                if (neighbourX >= 0 && neighbourX < width && neighbourY >= 0 && neighbourY < height)
                {
                    // Skips the centre cell, so the result ranges from 0 to 8.
                    if (neighbourX != gridX || neighbourY != gridY)
                    {
                        if (t[neighbourX, neighbourY] != 0)
                        {
                            wallCount++;
                        }
                    }
                }
                else
                {
                    //假设不存在的地块也是海洋
                    wallCount++;
                }
            }
        }
        return wallCount;
    }

    //生成城市
    public void inst_MapCity()
    {
        //地城之间的边距
        range = 6;
        //初始化地城的地图
        GameManager.Instance.Completefile.GameSettings.MapCity = new int[width, height];
        //判断生成地城的个数
        switch (GameManager.Instance.Completefile.GameSettings.NumberOfCamps + 2)
        {
            // NumberOfCamps 0 with a 12 × 12 map places two cities on one of the two diagonals. It
            // picks the diagonal whose two corner blocks hold more 0-cells of MapWaterAndland.
            case 2://单人游戏 2人分配地城
                // left sums the 0-cells in the block at rows 1–3, columns 1–3 and in the block at
                // rows 8–10, columns 8–10. The i and j exclusions trim the fourth row and column
                // of each 4 × 4 range.
                int left = 0;
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 1; j < 5; j++)
                    {
                        if ((i != 4 && j != 4) && (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0))
                        {
                            left++;
                        }
                    }
                }
                for (int i = 7; i < 11; i++)
                {
                    for (int j = 7; j < 11; j++)
                    {
                        if ((i != 7 && j != 7) && (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0))
                        {
                            left++;
                        }
                    }
                }

                // right sums the 0-cells in rows 1–3 by columns 8–10 and in rows 8–10 by columns
                // 1–4.
                int right = 0;
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 7; j < 11; j++)
                    {
                        if ((i != 4 && j != 7) && (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0))
                        {
                            right++;
                        }
                    }
                }
                for (int i = 7; i < 11; i++)
                {
                    for (int j = 1; j < 5; j++)
                    {
                        if ((i != 7 && j != 5) && (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0))
                        {
                            right++;
                        }
                    }
                }
                Debug.Log(left + "     " + right);
                bool Bool = false;
                int x = 0;
                int y = 0;
                // The main diagonal wins. City 1 goes at (x, y) with both in 1 to 4, and city 2 at
                // (x + 6, y + 6), which stays within 7 to 10 on the 12-cell map.
                if (left > right)
                {
                    do
                    {
                        x = Random.Range(1, 5);
                        y = Random.Range(1, 5);

                        if ((((x + range) >= 11) && ((x + range) < 0)) || (((y + range) < 0) && ((y + range) >= 11)))
                        {
                            Bool = true;
                        }
                        else
                        {
                            Bool = false;
                        }
                    } while (Bool);
                    // MapCity values 1 and 2 are placement numbers. inst_MapParcelColor later
                    // overwrites each with a camp value from Order.
                    GameManager.Instance.Completefile.GameSettings.MapCity[x, y] = 1;
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range, y + range] = 2;
                }

                else if (left < right)
                {
                    do
                    {
                        x = Random.Range(1, 5);
                        y = Random.Range(7, 11);
                        if ((((x + range) >= 11) && ((x + range) < 0)) || (((y + range) < 0) && ((y + range) >= 11)))
                        {
                            Bool = true;
                        }
                        else
                        {
                            Bool = false;
                        }
                    } while (Bool);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x, y] = 1;
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range, y - range] = 2;
                }
                if (left == right)
                {
                    // A tie is settled by a coin flip between the two diagonal layouts. Rd 0 gives
                    // the anti-diagonal, otherwise the main diagonal.
                    int Rd = Random.Range(0, 2);
                    if (Rd == 0)
                    {
                        do
                        {
                            x = Random.Range(1, 5);
                            y = Random.Range(7, 11);
                            if ((((x + range) >= 11) && ((x + range) < 0)) || (((y + range) < 0) && ((y + range) >= 11)))
                            {
                                Bool = true;
                            }
                            else
                            {
                                Bool = false;
                            }
                        } while (Bool);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x, y] = 1;
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + range, y - range] = 2;
                    }
                    else
                    {
                        do
                        {
                            x = Random.Range(1, 5);
                            y = Random.Range(1, 5);
                            if ((((x + range) >= 11) && ((x + range) < 0)) || (((y + range) < 0) && ((y + range) >= 11)))
                            {
                                Bool = true;
                            }
                            else
                            {
                                Bool = false;
                            }
                        } while (Bool);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x, y] = 1;
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + range, y + range] = 2;
                    }
                }
                break;
            // NumberOfCamps 1 with a 15 × 15 map places three cities. Four tallies each add the
            // 0-cells of three blocks, and the largest tally picks one of four layouts.
            case 3://3人分配地城（三种布局）

                //红方地盘
                int Red = 0;
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 1; j < 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Red++;
                        }
                    }
                }
                for (int i = 5; i < 5 + 5; i++)
                {
                    for (int j = 10; j < 10 + 4; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Red++;
                        }
                    }
                }
                for (int i = 10; i < 10 + 4; i++)
                {
                    for (int j = 1; j < 1 + 4; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Red++;
                        }
                    }
                }

                //蓝方地盘
                int Blue = 0;
                for (int i = 1; i < 1 + 4; i++)
                {
                    for (int j = 10; j < 10 + 4; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Blue++;
                        }
                    }
                }
                for (int i = 5; i < 5 + 5; i++)
                {
                    for (int j = 1; j < 1 + 4; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Blue++;
                        }
                    }
                }
                for (int i = 10; i < 10 + 4; i++)
                {
                    for (int j = 10; j < 10 + 4; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Blue++;
                        }
                    }
                }

                //黄方地盘
                int Yellow = 0;
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 10; j < 14; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Yellow++;
                        }
                    }
                }
                for (int i = 10; i < 14; i++)
                {
                    for (int j = 5; j < 10; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Yellow++;
                        }
                    }
                }
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 1; j < 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Yellow++;
                        }
                    }
                }
                //绿方地盘
                int Green = 0;
                for (int i = 10; i < 14; i++)
                {
                    for (int j = 10; j < 14; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Green++;
                        }
                    }
                }
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 5; j < 10; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Green++;
                        }
                    }
                }
                for (int i = 10; i < 14; i++)
                {
                    for (int j = 1; j < 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Green++;
                        }
                    }
                }
                // Sorting a separate array leaves the four tallies untouched. Number[3] is the
                // maximum, and on ties the first matching branch below wins, in the order Red,
                // Blue, Yellow, Green.
                int[] Number = new int[] { Red, Blue, Yellow, Green };
                //对地盘进行排序,取值地盘最大的。
                System.Array.Sort(Number);
                x = 0;
                y = 0;
                if (Red == Number[3])
                {
                    //大方块法
                    //随机取一个区域的地块为大本营。并且设置为左下角
                    x = Random.Range(1, 1 + 4);
                    y = Random.Range(1, 1 + 4);
                    int Rx = 0;
                    int Ry = 0;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry < 1);
                    // range × 1.5 truncates to 9 and range / 2 to 3. City 2 therefore lands about
                    // three rows and nine columns from the base, and city 3 about nine rows and
                    // one column away.
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;

                    //中心区域为联盟市
                    Rx = Random.Range(-1, 1 + 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + (int)(range * 1.5f) + Ry >= 14);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range / 2 + Rx, y + (int)(range * 1.5f) + Ry] = 2;
                    //右上角为远征市
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + (int)(range * 1.5f) + Rx >= 14);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + 1 + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + (int)(range * 1.5f) + Rx, y + 1 + Ry] = 3;

                }

                else if (Blue == Number[3])
                {
                    //大方块法
                    //随机取一个区域的地块为大本营。并且设置为左上角
                    x = Random.Range(1, 1 + 4);
                    // Blue's layout starts in rows 1–4, columns 10–13. City 2 goes about three
                    // rows down and nine columns left, city 3 about nine rows down and one column
                    // left.
                    y = Random.Range(10, 10 + 4);
                    int Rx = 0;
                    int Ry = 0;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry >= 14);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;

                    //中心区域为联盟市
                    Rx = Random.Range(-1, 1 + 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y - (int)(range * 1.5f) + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range / 2 + Rx, y - (int)(range * 1.5f) + Ry] = 2;
                    //右下角为远征市
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx >= 14);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y - 1 + Ry >= 14);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + (int)(range * 1.5f) + Rx, y - 1 + Ry] = 3;
                    Debug.Log("Quadrant_7_2_9  ");

                }

                else if (Yellow == Number[3])
                {
                    //大方块法
                    //随机取一个区域的地块为大本营。并且设置为右上角
                    x = Random.Range(1, 1 + 4);
                    // Yellow's layout starts in the same block as Blue's. City 2 goes about nine
                    // rows down and three columns left, city 3 about one row down and nine columns
                    // left.
                    y = Random.Range(10, 10 + 4);
                    int Rx = 0;
                    int Ry = 0;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry >= 14);

                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;

                    //中心区域为联盟市
                    Ry = Random.Range(-1, 1 + 1);
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + (int)(range * 1.5f) + Rx >= 14);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + (int)(range * 1.5f) + Rx, y - range / 2 + Ry] = 2;
                    //左下角为远征市
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + 1 + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y - (int)(range * 1.5f) + Ry < 1);

                    GameManager.Instance.Completefile.GameSettings.MapCity[x + 1 + Rx, y - (int)(range * 1.5f) + Ry] = 3;
                    Debug.Log("Quadrant_7_6_1");

                }

                else if (Green == Number[3])
                {
                    //大方块法
                    //随机取一个区域的地块为大本营。并且设置为右下角
                    x = Random.Range(10, 10 + 4);
                    y = Random.Range(10, 10 + 4);
                    int Rx = 0;
                    int Ry = 0;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx >= 14);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry >= 14);

                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;

                    //中心区域为联盟市
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x - (int)(range * 1.5f) + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y - range / 2 - 1 + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x - (int)(range * 1.5f) + Rx, y - range / 2 - 1 + Ry] = 2;

                    //左上角为远征市
                    Rx = Random.Range(-1, 1 + 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y - (int)(range * 1.5f) + Ry < 1);

                    GameManager.Instance.Completefile.GameSettings.MapCity[x - range / 2 + Rx + 1, y - (int)(range * 1.5f) + Ry] = 3;
                    Debug.Log("Quadrant_9_4_3");
                }
                break;
            // NumberOfCamps 2 with an 18 × 18 map places four cities. It compares corner land
            // against edge land to choose a square layout or a diamond layout.
            case 4://4人分配地城（两种布局）
                //红方地盘
                int Denominator = 16;
                for (int i = 1; i < 1 + 5; i++)
                {
                    for (int j = 1; j < 1 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Denominator++;
                        }
                    }
                }
                for (int i = 12; i < 12 + 5; i++)
                {
                    for (int j = 1; j < 1 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Denominator++;
                        }
                    }
                }
                for (int i = 12; i < 12 + 5; i++)
                {
                    for (int j = 12; j < 12 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Denominator++;
                        }
                    }
                }
                for (int i = 1; i < 1 + 5; i++)
                {
                    for (int j = 12; j < 12 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Denominator++;
                        }
                    }
                }
                //蓝方地盘
                int Numerator = 0;
                for (int i = 6; i < 6 + 6; i++)
                {
                    for (int j = 1; j < 1 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Numerator++;
                        }
                    }
                }
                for (int i = 6; i < 6 + 6; i++)
                {
                    for (int j = 12; j < 12 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Numerator++;
                        }
                    }
                }
                for (int i = 1; i < 1 + 5; i++)
                {
                    for (int j = 5; j < 5 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        {
                            Numerator++;
                        }
                    }
                }
                for (int i = 12; i < 12 + 5; i++)
                {
                    for (int j = 5; j < 5 + 5; j++)
                    {
                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                        { Numerator++; }
                    }
                }
                //决定排序

                if (Denominator > Numerator)
                {
                    // Square layout. Cities sit near (x, y), (x + 12, y), (x, y + 12) and (x + 12,
                    // y + 12), with x and y in 1 to 4. The loops keep each jittered coordinate
                    // from 1 to 16.
                    x = Random.Range(1, 1 + 4);
                    y = Random.Range(1, 1 + 4);
                    int Rx = 0;
                    int Ry = 0;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + range * 2 + Rx >= 17);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range * 2 + Rx, y + Ry] = 2;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + Rx < 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + range * 2 + Ry >= 17);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + range * 2 + Ry] = 3;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + range * 2 + Rx >= 17);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + range * 2 + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range * 2 + Rx, y + range * 2 + Ry] = 4;
                }
                else if (Denominator == Numerator)
                {
                    // On equal tallies, a coin flip picks the square layout (0) or the diamond
                    // layout (1).
                    int Rsd = Random.Range(0, 2);
                    if (Rsd == 0)
                    {
                        x = Random.Range(1, 1 + 4);
                        y = Random.Range(1, 1 + 4);
                        int Rx = 0;
                        int Ry = 0;
                        do
                        {
                            Rx = Random.Range(-1, 1 + 1);
                        } while (x + Rx < 1);
                        do
                        {
                            Ry = Random.Range(-1, 1 + 1);
                        } while (y + Ry < 1);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;
                        do
                        {
                            Rx = Random.Range(-1, 1 + 1);
                        } while (x + range * 2 + Rx >= 17);
                        do
                        {
                            Ry = Random.Range(-1, 1 + 1);
                        } while (y + Ry < 1);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + range * 2 + Rx, y + Ry] = 2;
                        do
                        {
                            Rx = Random.Range(-1, 1 + 1);
                        } while (x + Rx < 1);
                        do
                        {
                            Ry = Random.Range(-1, 1 + 1);
                        } while (y + range * 2 + Ry >= 17);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + range * 2 + Ry] = 3;
                        do
                        {
                            Rx = Random.Range(-1, 1 + 1);
                        } while (x + range * 2 + Rx >= 17);
                        do
                        {
                            Ry = Random.Range(-1, 1 + 1);
                        } while (y + range * 2 + Ry < 1);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + range * 2 + Rx, y + range * 2 + Ry] = 4;
                    }
                    else
                    {
                        // Diamond layout. City 1 sits in rows 7–11 near the top edge, cities 2 and
                        // 4 sit six rows to either side at column y + 6, and city 3 sits twelve
                        // columns further at y + 12.
                        x = Random.Range(7, 11 + 1);
                        y = Random.Range(1, 1 + 4);
                        int Rx = 0;
                        int Ry = 0;
                        Rx = Random.Range(-1, 1 + 1);
                        do
                        {
                            Ry = Random.Range(-1, 1 + 1);
                        } while (y + Ry < 1);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;
                        do
                        {
                            Rx = Random.Range(-1, 1 + 1);
                        } while (x - range + Rx < 1);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x - range + Rx, y + range] = 2;
                        Rx = Random.Range(-1, 1 + 1);
                        do
                        {
                            Ry = Random.Range(-1, 1 + 1);
                        } while (y + range * 2 + Ry >= 17);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + range * 2 + Ry] = 3;
                        do
                        {
                            Rx = Random.Range(-1, 1 + 1);
                        } while (x + range + Rx >= 17);
                        GameManager.Instance.Completefile.GameSettings.MapCity[x + range + Rx, y + range + Ry] = 4;
                    }
                }
                else if (Denominator < Numerator)
                {
                    // Edge land outweighs the corners, so the diamond layout is used, with the
                    // same positions as the tie case.
                    x = Random.Range(7, 11 + 1);
                    y = Random.Range(1, 1 + 4);
                    int Rx = 0;
                    int Ry = 0;
                    Rx = Random.Range(-1, 1 + 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + Ry < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + Ry] = 1;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x - range + Rx < 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x - range + Rx, y + range] = 2;
                    Rx = Random.Range(-1, 1 + 1);
                    do
                    {
                        Ry = Random.Range(-1, 1 + 1);
                    } while (y + range * 2 + Ry >= 17);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + Rx, y + range * 2 + Ry] = 3;
                    do
                    {
                        Rx = Random.Range(-1, 1 + 1);
                    } while (x + range + Rx >= 17);
                    Ry = Random.Range(-1, 1 + 1);
                    GameManager.Instance.Completefile.GameSettings.MapCity[x + range + Rx, y + range + Ry] = 4;
                }
                break;
            // NumberOfCamps 3 with a 21 × 21 map places five cities on a circle of radius 9 around
            // (11, 11), 72 degrees apart. The whole ring is rotated by realAngle.
            case 5://5人分配地城（绕圆）
                range = 9;
                // Random.value lies between 0 and 1, so the ring is rotated by at most one radian.
                float realAngle = Random.value;
                //地图中心点C(11，11)
                Bool = true;
                int X = 0, Y = 0;
                do
                {
                    // sin(2π + a) equals sin(a). Random.Range(-1, 1 + -1) is Random.Range(-1, 0),
                    // which always returns −1, so every coordinate is shifted by one. For
                    // realAngle 0: X = (int)(11 + 0 − 1) = 10 and Y = (int)(11 + 9) − 1 = 19.
                    X = (int)(11 + range * Mathf.Sin(2 * Mathf.PI + realAngle) + Random.Range(-1, 1 + -1));
                    Y = (int)(11 + range * Mathf.Cos(2 * Mathf.PI + realAngle)) + Random.Range(-1, 1 + -1);
                    // Accepts only coordinates from 1 to 20. The loop repeats the computation
                    // until a pair passes that bound.
                    if (X > 0 && X < 21 && Y > 0 && Y < 21)
                    {
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = 1;
                        Bool = false;
                    }
                } while (Bool);

                Bool = true;
                do
                {
                    // Each later city adds 2π/5 × k to the angle, where k is 1 to 4, so the five
                    // cities split the circle evenly.
                    X = (int)(11 + range * Mathf.Sin(2 * Mathf.PI / 5 * 1 + realAngle)) + Random.Range(-1, 1 + -1);
                    Y = (int)(11 + range * Mathf.Cos(2 * Mathf.PI / 5 * 1 + realAngle)) + Random.Range(-1, 1 + -1);
                    if (X > 0 && X < 21 && Y > 0 && Y < 21)
                    {
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = 2;
                        Bool = false;
                    }
                } while (Bool);
                Bool = true;
                do
                {
                    X = (int)(11 + range * Mathf.Sin(2 * Mathf.PI / 5 * 2 + realAngle)) + Random.Range(-1, 1 + -1);
                    Y = (int)(11 + range * Mathf.Cos(2 * Mathf.PI / 5 * 2 + realAngle)) + Random.Range(-1, 1 + -1);
                    if (X > 0 && X < 21 && Y > 0 && Y < 21)
                    {
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = 3;
                        Bool = false;
                    }
                } while (Bool);
                Bool = true;
                do
                {
                    X = (int)(11 + range * Mathf.Sin(2 * Mathf.PI / 5 * 3 + realAngle)) + Random.Range(-1, 1 + -1);
                    Y = (int)(11 + range * Mathf.Cos(2 * Mathf.PI / 5 * 3 + realAngle)) + Random.Range(-1, 1 + -1);
                    if (X > 0 && X < 21 && Y > 0 && Y < 21)
                    {
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = 4;
                        Bool = false;
                    }
                } while (Bool);
                Bool = true;
                do
                {
                    X = (int)(11 + range * Mathf.Sin(2 * Mathf.PI / 5 * 4 + realAngle)) + Random.Range(-1, 1 + -1);
                    Y = (int)(11 + range * Mathf.Cos(2 * Mathf.PI / 5 * 4 + realAngle)) + Random.Range(-1, 1 + -1);
                    if (X > 0 && X < 21 && Y > 0 && Y < 21)
                    {
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = 5;
                        Bool = false;
                    }
                } while (Bool);
                break;

            // NumberOfCamps 4 with a 25 × 25 map places six cities around (13, 13). A coin flip
            // picks five on a circle plus one near the centre, or six on a circle.
            case 6:
                int clockwise = Random.Range(0, 2);
                X = 0; Y = 0;
                if (clockwise == 0)
                {
                    // First layout: the five-point ring from the five-city case, with radius 9
                    // around (13, 13). The sixth city lands within one cell of the centre.
                    range = 9;
                    float realAngle6 = Random.value;
                    for (int j = 1; j < 6 + 1; j++)
                    {
                        Bool = true;
                        do
                        {
                            switch (j)
                            {
                                case 1:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI + realAngle6) + Random.Range(-1, 1 + -1));
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 2:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 5 * 1 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 5 * 1 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 3:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 5 * 2 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 5 * 2 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 4:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 5 * 3 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 5 * 3 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 5:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 5 * 4 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 5 * 4 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 6:
                                    // Here Random.Range(-1, 2) gives −1, 0 or 1, so the centre
                                    // city lands anywhere in the 3 × 3 block around (13, 13).
                                    X = 13 + Random.Range(-1, 1 + 1);
                                    Y = 13 + Random.Range(-1, 1 + 1);
                                    break;
                            }
                            // The same 1 to 20 bound as the 21-cell case applies here, although
                            // this map is 25 wide.
                            if (X > 0 && X < 21 && Y > 0 && Y < 21)
                            {
                                Bool = false;
                            }
                        } while (Bool);
                        // The loop index doubles as the city number, so MapCity receives 1 to 6.
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = j;
                    }
                }
                else
                {
                    // Second layout: six cities 60 degrees apart on a circle that starts at radius
                    // 10 and can shrink until a point fits.
                    range = 10;
                    // Rcount is not reset between cities. Once ten attempts have been made in
                    // total, every failed attempt after that reduces range by one.
                    int Rcount = 0;
                    float realAngle6 = Random.value;
                    for (int j = 1; j < 6 + 1; j++)
                    {
                        Bool = true;
                        // Each city starts again from radius 10, so a shrink forced for one city
                        // does not carry over to the next.
                        range = 10;
                        do
                        {

                            switch (j)
                            {
                                case 1:
                                    // City 1 takes no jitter. For realAngle 0: X = 13 and Y = 23.
                                    // Attempts 1 to 10 fail, the tenth lowering range to 9. Y then
                                    // becomes 22 and 21 as range drops to 8 and 7, and the 13th
                                    // attempt gives Y = 20, which passes.
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI + realAngle6));
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI + realAngle6));
                                    break;
                                case 2:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 6 * 1 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 6 * 1 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 3:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 6 * 2 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 6 * 2 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 4:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 6 * 3 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 6 * 3 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 5:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 6 * 4 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 6 * 4 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                                case 6:
                                    X = (int)(13 + range * Mathf.Sin(2 * Mathf.PI / 6 * 5 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    Y = (int)(13 + range * Mathf.Cos(2 * Mathf.PI / 6 * 5 + realAngle6)) + Random.Range(-1, 1 + -1);
                                    break;
                            }
                            if (X > 0 && X < 21 && Y > 0 && Y < 21)
                            {
                                Bool = false;
                            }
                            Rcount++;
                            if (Rcount >= 10)
                            {
                                range--;
                            }
                        } while (Bool);
                        GameManager.Instance.Completefile.GameSettings.MapCity[X, Y] = j;

                    }
                }


                break;
        }

        //对地城进行处理
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // For each city cell, clears a square of MapWaterAndland around it to 0 and widens
                // the square while the ring just outside holds at most one sampled 0-cell.
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    // Counts every city cell. inst_MapNeutralUnit later adds the value-6 points to
                    // the same total.
                    City++;
                    int level = 1;
                    //圈出大本营后，使用递归函数，依次向外推大本营的内核。
                    int Dinuccleus = 0;
                    // The cleared square grows by one cell per pass. It starts at 3 × 3, then 5 ×
                    // 5, and stops once more than one sampled cell on the next ring is already 0.
                    do
                    {
                        Dinuccleus = 0;
                        //添加6X6的大本营
                        for (int l = i - level; l <= i + level; l++)
                        {
                            for (int p = j - level; p <= j + level; p++)
                            {
                                if (l >= 0 && l < width && p >= 0 && p < height)
                                {
                                    // 0 is the value that the terrain, colour and unit steps treat
                                    // as usable land, so a city never sits on a 1-cell.
                                    GameManager.Instance.Completefile.GameSettings.MapWaterAndland[l, p] = 0;
                                }
                            }
                        }
                        // level now names the ring just outside the square cleared above, and that
                        // ring is sampled next.
                        level++;
                        //判断一个面是否有一面是陆地。有陆地便继续外扩内核。一个面都没有陆地的时候，
                        for (int l = i - level; l <= i + level; l++)
                        {
                            for (int p = j - level; p <= j + level; p++)
                            {
                                if (l >= 0 && l < width && p >= 0 && p < height)
                                {
                                    // Each in-bounds row of the ring gives at most one sample.
                                    // Each of these breaks leaves the p loop after the first ring
                                    // cell it checks, so Dinuccleus counts sampled cells, not the
                                    // whole ring.
                                    if (l == (i + level) || l == (i - level))
                                    {
                                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[l, p] == 0)
                                        {
                                            Dinuccleus++;

                                        }
                                        break;
                                    }
                                    if (p == (j - level) || p == (j + level))
                                    {
                                        if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[l, p] == 0)
                                        {
                                            Dinuccleus++;

                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    } while (Dinuccleus <= 1);
                }
            }
        }
    }

    //生成山地和森林
    public void inst_MapMountainAndWoodland()
    {
        //使用随机山和森林。
        randomMountains = Random.Range(12, 19);
        // Each band runs from 12 to 18 percent. System.Random is seeded from the seed string left
        // by the last RandomFillMap call.
        randomwoodlands = Random.Range(12, 19);
        //随机数种子
        System.Random Rd = new System.Random(seed.GetHashCode());

        // Every cell is assigned below. Land without a city gets 0, 1 or 2, and water or city
        // cells get 999.
        GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands = new int[width, height];
        //随机森林和山地
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapWaterAndland[i, j] == 0)
                {
                    if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] == 0)
                    {
                        int num = Rd.Next(0, 100);
                        // num runs 0 to 99. With both bands at 15, num 0–15 gives 2 (16 values),
                        // 16–30 gives 1 (15 values), and 31–99 gives 0 (69 values).
                        if (num > (randomMountains + randomwoodlands))
                        {
                            GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] = 0;
                        }
                        else if (num > randomMountains)
                        {
                            GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] = 1;
                        }
                        else
                        {
                            GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] = 2;
                        }
                    }
                    else
                    {
                        // City cells and 1-cells of MapWaterAndland both get 999. Later tests for
                        // 0, 1 or 2 therefore skip them.
                        GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] = 999;
                    }
                }
                else
                {
                    GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] = 999;
                }
            }
        }

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Looks at a window seven cells along the first axis and three along the second
                // around each city. The loop variable y indexes the first array dimension and x
                // the second.
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    int Number = 0;
                    bool break0 = false;
                    for (int y = i - 3; y <= i + 3; y++)
                    {
                        //判断山地
                        if (break0)
                        {
                            break;
                        }
                        for (int x = j - 1; x <= j + 1; x++)
                        {
                            if (break0)
                            {
                                break;
                            }
                            // Only 0-cells of MapWaterAndland are counted. The scan stops at the
                            // first counted tile whose terrain is 0.
                            if (y >= 0 && y < width && x >= 0 && x < height && GameManager.Instance.Completefile.GameSettings.MapWaterAndland[y, x] == 0)
                            {
                                Number++;
                                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[y, x] == 0)
                                {
                                    break0 = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Only when no counted land tile in the window has terrain 0 is one of them
                    // set to 1 here.
                    if (!break0)
                    {
                        // The integer Random.Range excludes its upper bound, so Rm is 1 to Number
                        // − 1 and the last counted tile is not picked. With Number 6, Rm is 1 to
                        // 5.
                        int Rm = Random.Range(1, Number);
                        Number = 0;
                        for (int y = i - 3; y <= i + 3; y++)
                        {
                            if (break0)
                            {
                                break;
                            }
                            for (int x = j - 1; x <= j + 1; x++)
                            {
                                if (break0)
                                {
                                    break;
                                }
                                if (y >= 0 && y < width && x >= 0 && x < height && GameManager.Instance.Completefile.GameSettings.MapWaterAndland[y, x] == 0)
                                {
                                    Number++;
                                    // The second scan counts tiles in the same order as the first,
                                    // so Number == Rm picks the Rm-th land tile. The city cell
                                    // itself is land and can be that tile.
                                    if (Number == Rm)
                                    {
                                        GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[y, x] = 1;
                                        break0 = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Same window and scan as the pass above, run after it. If the window still has no
                // terrain-0 land, one land tile is set to 0.
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    int Number = 0;
                    bool break0 = false;
                    for (int y = i - 3; y <= i + 3; y++)
                    {
                        //判断
                        if (break0)
                        {
                            break;
                        }
                        for (int x = j - 1; x <= j + 1; x++)
                        {
                            if (break0)
                            {
                                break;
                            }
                            //判断中心区域的地块
                            if (y >= 0 && y < width && x >= 0 && x < height && GameManager.Instance.Completefile.GameSettings.MapWaterAndland[y, x] == 0)
                            {
                                Number++;
                                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[y, x] == 0)
                                {
                                    break0 = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!break0)
                    {
                        int Rm = Random.Range(1, Number);
                        Number = 0;

                        for (int y = i - 3; y <= i + 3; y++)
                        {
                            if (break0)
                            {
                                break;
                            }
                            for (int x = j - 1; x <= j + 1; x++)
                            {
                                if (break0)
                                {
                                    break;
                                }

                                //判断中心区域的地块
                                if (y >= 0 && y < width && x >= 0 && x < height && GameManager.Instance.Completefile.GameSettings.MapWaterAndland[y, x] == 0)
                                {
                                    Number++;
                                    if (Number == Rm)
                                    {
                                        // Writing 0 leaves a plain land tile near each city that
                                        // lacked one. The neutral unit pass looks for such tiles
                                        // near cities.
                                        GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[y, x] = 0;
                                        break0 = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    //生成不同的陆地颜色
    public void inst_MapParcelColor()
    {
        // Takes one Order entry per player, in order. Cities found in row-major scan order take
        // these values one by one.
        List<int> Camp = new List<int>();
        //存放阵营朝向和地城的容器
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            Camp.Add(GameManager.Instance.Completefile.GameSettings.Order[i]);
        }
        // Starts all-zero, and 0 means uncoloured. Territories are painted over it city by city.
        GameManager.Instance.Completefile.GameSettings.MapParcelColor = new int[width, height];
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    // Replaces the placement number from inst_MapCity with the camp value. There
                    // must be at least as many players as city cells, or Camp[0] on the emptied
                    // list throws.
                    GameManager.Instance.Completefile.GameSettings.MapCity[i, j] = Camp[0];
                    // Random.Range(5, 6) always returns 5, so each territory patch is an 11 × 11
                    // grid centred on the city.
                    int R = Random.Range(5, 6);
                    //设置初始地图，随机。
                    int[,] neighbourMap = new int[R * 2 + 1, R * 2 + 1];

                    // Most patch cells start at 0, since only about randomFillPercent (19 to 21)
                    // percent become 1. Here 0 marks a cell to paint.
                    neighbourMap = RandomColorMap(neighbourMap, R);


                    // smooth is still 5, as set by inst_MapWaterAndland, so the patch gets five
                    // randomised smoothing passes.
                    for (int k = 0; k < smooth; k++)
                    {
                        neighbourMap = SmoothColorMap(neighbourMap, R);
                    }
                    // ii and jj index the patch while k and l index the map. They advance even for
                    // off-map positions, so the patch stays aligned at the edges.
                    int ii = 0;
                    int jj = 0;
                    //添加颜色
                    for (int k = i - R; k <= i + R; k++)
                    {
                        for (int l = j - R; l <= j + R; l++)
                        {
                            if (k >= 0 && k < width && l >= 0 && l < height)
                            {
                                if (neighbourMap[ii, jj] == 0)
                                {
                                    // Where an earlier territory already coloured a tile, the
                                    // later city takes it on a coin flip, so overlapping
                                    // territories mix.
                                    if (GameManager.Instance.Completefile.GameSettings.MapParcelColor[k, l] != 0)
                                    {
                                        int m = Random.Range(0, 2);
                                        if (m == 0)
                                        {
                                            GameManager.Instance.Completefile.GameSettings.MapParcelColor[k, l] = Camp[0];
                                        }
                                    }
                                    else
                                    {
                                        GameManager.Instance.Completefile.GameSettings.MapParcelColor[k, l] = Camp[0];
                                    }
                                }
                            }
                            jj++;
                        }
                        ii++;
                        jj = 0;
                    }
                    // The city tile itself always takes its own camp colour, even if its patch
                    // cell was 1.
                    GameManager.Instance.Completefile.GameSettings.MapParcelColor[i, j] = Camp[0];
                    // Removing the used camp hands the next city found in the scan the next Order
                    // entry.
                    Camp.RemoveAt(0);
                }
            }
        }
    }
    //生成想对应的随机的地图
    int[,] RandomColorMap(int[,] _MAP, int w)
    {
        //随机数种子
        if (useRandomSeed)
        {
            // Draws a new seed string for every patch, with the same per-frame limits described
            // for RandomFillMap.
            seed = Time.time.ToString() + Random.Range(0, 10);
        }
        // A further 0 to 9 is added to the hash, so patches made with the same seed string can
        // still differ.
        System.Random Rd = new System.Random(seed.GetHashCode() + Random.Range(0, 10));
        // w is the patch radius, so r = 2w + 1 is its side. For w = 5 that is 11.
        int r = w * 2 + 1;
        for (int x = 0; x < r; x++)
        {
            for (int y = 0; y < r; y++)
            {
                _MAP[x, y] = (Rd.Next(0, 100) < randomFillPercent) ? 1 : 0;
            }
        }
        return _MAP;
    }
    //对应领地平滑地图
    int[,] SmoothColorMap(int[,] _MAP, int w)
    {
        // Works in place like SmoothMap, but each change applies only on a coin flip. Five passes
        // therefore soften the patch without fully settling it.
        int r = w * 2 + 1;
        for (int x = 0; x < r; x++)
        {
            for (int y = 0; y < r; y++)
            {
                int neighbourWallTiles = GetSurroundingColorCount(x, y, _MAP, w);
                //手机周围海洋数量大于4时取一，小于时取0。
                if (neighbourWallTiles > 4)
                {
                    // Above four non-zero neighbours the cell becomes 1 half the time, below four
                    // it becomes 0 half the time, and at exactly four it is left alone.
                    int Rm = Random.Range(0, 2);
                    if (Rm == 0)
                    {
                        _MAP[x, y] = 1;
                    }
                }
                else if (neighbourWallTiles < 4)
                {

                    int Rm = Random.Range(0, 2);
                    if (Rm == 0)
                    {
                        _MAP[x, y] = 0;
                    }
                }
            }
        }
        return _MAP;
    }

    /// <summary>
    /// Same eight-neighbour count as GetSurroundingWallCount, but bounded by the r × r patch
    /// instead of the map. Cells off the patch count as non-zero, so patch edges lean toward 1,
    /// which is left unpainted.
    /// </summary>
    int GetSurroundingColorCount(int gridX, int gridY, int[,] t, int w)
    {
        int wallCount = 0;
        int r = w * 2 + 1;
        for (int neighbourX = gridX - 1; neighbourX <= gridX + 1; neighbourX++)
        {
            for (int neighbourY = gridY - 1; neighbourY <= gridY + 1; neighbourY++)
            {
                if (neighbourX >= 0 && neighbourX < r && neighbourY >= 0 && neighbourY < r)
                {
                    if (neighbourX != gridX || neighbourY != gridY)
                    {
                        if (t[neighbourX, neighbourY] != 0)
                        {
                            wallCount++;
                        }
                    }
                }
                else
                {
                    //假设不存在的地块也是海洋
                    wallCount++;
                }
            }
        }
        return wallCount;
    }

    //生成中立单位
    public void inst_MapNeutralUnit()
    {
        // All resource kinds are written into this new array: 1 gold, 2 crystal, 3 farm, 4
        // remains, 5 tribe and 6 for the points placed last from Castle.
        GameManager.Instance.Completefile.GameSettings.MapResourcePoint = new int[width, height];
        // Each case sets base counts and then adds a few extra points, each going at random to
        // crystal, gold or farm. Counts grow with the camp number.
        switch (GameManager.Instance.Completefile.GameSettings.NumberOfCamps)
        {
            case 0://单人游戏
                //决定水晶矿数量
                CrystalMine = 1;
                //水金矿数量
                GoldMine = 1;
                //决定农场数量
                Farmer = 3;
                // Random.Range(3, 4) always returns 3, so exactly three extra points are shared
                // among the three kinds.
                int count0 = Random.Range(3, 3 + 1);
                for (int i = 0; i < count0; i++)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            CrystalMine++;
                            break;
                        case 1:
                            GoldMine++;
                            break;
                        case 2:
                            Farmer++;
                            break;
                    }
                }
                //决定遗骸数量
                Remains = Random.Range(4, 7);
                //蛮族部落
                Tribe = Random.Range(4, 6);
                // For one player: remains 4 to 6, tribes 4 or 5, and 4 to 6 value-6 points, since
                // every upper bound is exclusive.
                Castle = Random.Range(4, 7);
                break;
            case 1://2人分配地城
                   //决定水晶矿数量
                CrystalMine = 3;
                //水金矿数量
                GoldMine = 3;
                //决定农场数量
                Farmer = 6;
                // Also always 3. Remains fall in 7 to 9, tribes in 7 or 8, and value-6 points in 6
                // to 9.
                int count1 = Random.Range(3, 3 + 1);
                for (int i = 0; i < count1; i++)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            CrystalMine++;
                            break;
                        case 1:
                            GoldMine++;
                            break;
                        case 2:
                            Farmer++;
                            break;
                    }
                }
                //决定遗骸数量
                Remains = Random.Range(7, 10);
                //蛮族部落
                Tribe = Random.Range(7, 9);
                Castle = Random.Range(6, 10);
                break;
            case 2://3人分配地城

                //决定水晶矿数量
                CrystalMine = 3;
                //水金矿数量
                GoldMine = 3;
                //决定农场数量
                Farmer = 7;
                //随机矿点的个数
                int count2 = Random.Range(3 + 2, 3 + 5);
                // Gives 5 to 7 extra points for three camps.
                for (int i = 0; i < count2; i++)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            CrystalMine++;
                            break;
                        case 1:
                            GoldMine++;
                            break;
                        case 2:
                            Farmer++;
                            break;
                    }
                }
                //决定遗骸数量
                Remains = Random.Range(9, 13);
                //蛮族部落
                Tribe = Random.Range(8, 12);
                Castle = Random.Range(9, 15);
                break;
            case 3://4人分配地城（三种布局）
                   //决定水晶矿数量
                CrystalMine = 5;
                //水金矿数量
                GoldMine = 5;
                //决定农场数量
                Farmer = 10;
                // Gives 4 to 7 extra points, as does the next case.
                int count3 = Random.Range(3 + 1, 3 + 5);
                for (int i = 0; i < count3; i++)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            CrystalMine++;
                            break;
                        case 1:
                            GoldMine++;
                            break;
                        case 2:
                            Farmer++;
                            break;
                    }
                }
                //决定遗骸数量
                Remains = Random.Range(11, 17);
                //蛮族部落
                Tribe = Random.Range(11, 16);
                Castle = Random.Range(16, 22);
                break;
            case 4://5人分配地城（两种布局）
                   //决定水晶矿数量
                CrystalMine = 8;
                //水金矿数量
                GoldMine = 8;
                //决定农场数量
                Farmer = 16;
                int count4 = Random.Range(3 + 1, 3 + 5);
                for (int i = 0; i < count4; i++)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            CrystalMine++;
                            break;
                        case 1:
                            GoldMine++;
                            break;
                        case 2:
                            Farmer++;
                            break;
                    }
                }
                //决定遗骸数量
                Remains = Random.Range(17, 24);
                //蛮族部落
                Tribe = Random.Range(17, 24);
                Castle = Random.Range(18, 26);
                break;

        }

        // Around each city, in the same 7 × 3 window used for terrain, one tile with terrain 2 is
        // marked as resource 1.
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    int g2 = 0;
                    for (int k = i - 3; k <= i + 3; k++)
                    {
                        for (int l = j - 1; l <= j + 1; l++)
                        {
                            if (k >= 0 && k < width && l >= 0 && l < height)
                            {
                                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[k, l] == 2)
                                {
                                    g2++;
                                }
                            }
                        }
                    }
                    // gg is 1 to g2 − 1, so the last terrain-2 tile in the window is not chosen.
                    // For g2 = 4, gg is 1, 2 or 3.
                    int gg = Random.Range(1, g2);
                    g2 = 0;
                    for (int k = i - 3; k <= i + 3; k++)
                    {
                        for (int l = j - 1; l <= j + 1; l++)
                        {
                            if (k >= 0 && k < width && l >= 0 && l < height)
                            {
                                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[k, l] == 2)
                                {
                                    g2++;
                                    if (gg == g2)
                                    {
                                        GameManager.Instance.Completefile.GameSettings.MapResourcePoint[k, l] = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Repeats the same 7 × 3 window per city for terrain-0 tiles and marks one of them as
        // resource 2.
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    int g0 = 0;
                    for (int k = i - 3; k <= i + 3; k++)
                    {
                        for (int l = j - 1; l <= j + 1; l++)
                        {
                            if (k >= 0 && k < width && l >= 0 && l < height)
                            {
                                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[k, l] == 0)
                                {
                                    g0++;
                                }
                            }
                        }
                    }
                    int gg = Random.Range(1, g0);
                    g0 = 0;
                    for (int k = i - 3; k <= i + 3; k++)
                    {
                        for (int l = j - 1; l <= j + 1; l++)
                        {
                            if (k >= 0 && k < width && l >= 0 && l < height)
                            {
                                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[k, l] == 0)
                                {
                                    g0++;
                                    if (gg == g0)
                                    {
                                        GameManager.Instance.Completefile.GameSettings.MapResourcePoint[k, l] = 2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        //放完城市后，开始算数量地图中有多少资源的位置
        int Rx = 0;

        //金矿
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Counts every terrain-2 tile on the map, including ones already marked near a
                // city. The walk below can mark those tiles again with the same value.
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 2)
                {
                    Rx++;
                }
            }
        }
        // Picks GoldMine distinct positions among the Rx counted tiles. Rx must be larger than
        // GoldMine, or RandomArray cannot finish.
        int[] one2 = RandomArray(Rx, GoldMine);
        // Sorting lets one forward walk match positions in the same row-major order in which they
        // were counted.
        System.Array.Sort(one2);
        Rx = 0;
        int cor = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 2)
                {
                    Rx++;
                    // cor stops at the array length, so once every chosen position is placed, the
                    // remaining tiles are only counted.
                    if (cor < one2.Length)
                    {
                        // Rx is 1-based here, after the increment. RandomArray never returns 0, so
                        // the values line up with this count.
                        if (Rx == one2[cor])
                        {
                            GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] = 1;
                            cor++;
                        }
                    }
                }
            }
        }

        //水晶矿
        Rx = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Only terrain-0 tiles not yet holding a resource are counted. The count and the
                // walk below use the same test, so positions refer to the same tiles.
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                }
            }
        }
        // The same pattern repeats for crystal, farm, remains and tribe. Each pass re-counts the
        // free tiles, because the previous pass has just claimed some.
        one2 = RandomArray(Rx, CrystalMine);
        System.Array.Sort(one2);
        Rx = 0;
        int cor2 = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                    if (cor2 < one2.Length)
                    {
                        if (Rx == one2[cor2])
                        {
                            cor2++;
                            GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] = 2;
                        }
                    }
                }
            }
        }

        //农场
        Rx = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                }
            }
        }
        // Farms go only on tiles that crystal and the earlier passes left free.
        one2 = RandomArray(Rx, Farmer);
        System.Array.Sort(one2);
        Rx = 0;
        cor2 = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                    if (cor2 < one2.Length)
                    {
                        if (Rx == one2[cor2])
                        {
                            cor2++;
                            GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] = 3;
                        }
                    }
                }
            }
        }

        //遗骸
        Rx = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                }
            }
        }
        // Remains are placed on terrain-0 tiles still free after gold, crystal and farms.
        one2 = RandomArray(Rx, Remains);
        System.Array.Sort(one2);
        Rx = 0;
        cor2 = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                    if (cor2 < one2.Length)
                    {
                        if (Rx == one2[cor2])
                        {
                            cor2++;
                            GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] = 4;
                        }
                    }
                }
            }
        }

        //蛮族部落
        Rx = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                }
            }
        }
        // Tribes take the last of these passes, drawing from whatever free terrain-0 tiles remain.
        one2 = RandomArray(Rx, Tribe);
        System.Array.Sort(one2);
        Rx = 0;
        cor2 = 0;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0 && GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 0)
                {
                    Rx++;
                    if (cor2 < one2.Length)
                    {
                        if (Rx == one2[cor2])
                        {
                            cor2++;
                            GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] = 5;
                        }
                    }
                }
            }
        }

        // FreeTiles marks where a value-6 point may go: terrain 0, outside each city's 7 × 7
        // square, and not already holding a resource.
        int[,] FreeTiles = new int[width, height];
        //遍历复制地图
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (GameManager.Instance.Completefile.GameSettings.MapMountainsAndWoodlands[i, j] == 0)
                {
                    FreeTiles[i, j] = 1;
                }
                else
                {
                    FreeTiles[i, j] = 0;
                }
            }
        }
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Clears a 7 × 7 square around each city, which is wider than the 7 × 3 window
                // used for resource placement.
                if (GameManager.Instance.Completefile.GameSettings.MapCity[i, j] != 0)
                {
                    //遍历相应的可使用区域
                    for (int z = i - 3; z <= i + 3; z++)
                    {
                        for (int l = j - 3; l <= j + 3; l++)
                        {
                            if (z >= 0 && z < width && l >= 0 && l < height)
                            {

                                FreeTiles[z, l] = 0;
                            }
                        }
                    }
                }

            }
        }
        //剔除中立单位的方位出来
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Any tile already holding a resource point is removed from the candidates.
                if (GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] != 0)
                {
                    FreeTiles[i, j] = 0;
                }
            }
        }
        //放置蛮族部落
        for (int i = 0; i < Castle; i++)
        {
            //判断数量
            Rx = 0;

            for (int j = 0; j < width; j++)
            {
                for (int k = 0; k < height; k++)
                {
                    if (FreeTiles[j, k] == 1)
                    {
                        Rx++;
                    }
                }
            }
            // When no free tile remains, this point is skipped, so fewer than Castle value-6
            // points can be placed.
            if (Rx > 0)
            {
                // cs is 1 to Rx inclusive, so every free tile is equally likely to be chosen.
                int cs = Random.Range(1, Rx + 1);
                Rx = 0;
                for (int j = 0; j < width; j++)
                {
                    for (int k = 0; k < height; k++)
                    {
                        if (FreeTiles[j, k] == 1)
                        {
                            Rx++;
                            if (Rx == cs)
                            {
                                // Clearing the 5 × 5 square around the new point keeps later
                                // value-6 points at least three tiles apart on some axis.
                                GameManager.Instance.Completefile.GameSettings.MapResourcePoint[j, k] = 6;
                                //地图处理
                                for (int z = j - 2; z <= j + 2; z++)
                                {
                                    for (int l = k - 2; l <= k + 2; l++)
                                    {
                                        if (z >= 0 && z < width && l >= 0 && l < height)
                                        {

                                            FreeTiles[z, l] = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Adds to Resource and ResourceS, which start at zero on a first build, and counts
                // value-6 points into City alongside the cities counted earlier.
                if (GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 1 ||
                    GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 2 ||
                    GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 3)
                {
                    Resource++;
                }
                if (GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] != 0)
                {
                    ResourceS++;
                }
                if (GameManager.Instance.Completefile.GameSettings.MapResourcePoint[i, j] == 6)
                {
                    City++;
                }
            }
        }
    }

    /// <summary>
    /// Returns count distinct random integers in the range 1 to length − 1. The array starts filled
    /// with zeros, so drawing 0 always counts as a duplicate.
    /// </summary>
    public int[] RandomArray(int length, int count)
    {
        // With count 0, an empty array is returned and the callers mark nothing.
        int[] Data = new int[count];
        for (int i = 0; i < count; i++)
        {
            int random = UnityEngine.Random.Range(0, length);
            bool isDuplicate = false;
            // Checks against the whole array, including its still-zero tail, which is why 0 is
            // always rejected. For length 5 and count 2, draws of 3, 3 and 1 give [3, 1].
            for (int j = 0; j < Data.Length; j++)
            {
                if (Data[j] == random)
                {
                    isDuplicate = true;
                    break;
                }
            }
            if (!isDuplicate)
            {
                Data[i] = random;
            }
            else
            {
                // Redraws on a duplicate. If count is larger than length − 1, no new value can
                // ever be found and the loop keeps retrying.
                i--; // 如果有重复的值，则减一以确保循环次数的正确性
            }
        }
        return Data;
    }
}
