// 宿主：代替 Unity 的场景文件，说明 MuenUI、Loading、Game 三个场景各有哪些对象、组件及其检视面板上的值。
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds its objects, so the console player can build
    /// a scene when that name is loaded.
    /// </summary>
    public static void Register()
    {
        ConsolePlayer.Register("MuenUI", MuenUIScene);
        ConsolePlayer.Register("Loading", LoadingScene);
        ConsolePlayer.Register("Game", GameScene);
    }

    static void MuenUIScene()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var muenUI = camera.AddComponent<MuenUI>();
        // Five camp sprites, PlayerCamp0 to PlayerCamp4; main-menu pages index this array by camp
        // number, so camp numbers must stay below five.
        muenUI.MuenUISprites = new MuenUISprites { PlayerCampSprite = new Sprite[5] };
        for (int i = 0; i < 5; i++)
        {
            muenUI.MuenUISprites.PlayerCampSprite[i] = new Sprite { name = "PlayerCamp" + i };
        }
        new GameObject("GameManager").AddComponent<GameManager>().Version = "1.0.0";
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    /// <summary>
    /// Returns count new sprites named name plus index; for example Sprites("City", 5) gives City0
    /// through City4.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name + i };
        }
        return sprites;
    }

    static void LoadingScene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var pool = new GameObject("Pool").AddComponent<Util_PoolLoading>();
        var loading = new GameObject("Loading").AddComponent<Loading>();
        // Text and Slider become children of Loading, but only the Tips text and the pool are
        // wired into Loading's fields.
        new GameObject("Text").AddComponent<Text>().transform.SetParent(loading.transform);
        new GameObject("Slider").AddComponent<Slider>().transform.SetParent(loading.transform);
        var tips = new GameObject("Tips").AddComponent<Text>();
        tips.transform.SetParent(loading.transform);
        loading.Text = tips;
        loading.Util_PoolLoading = pool;
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    static void GameScene()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var controller = camera.AddComponent<CameraController>();
        // Camera bounds: x from -12 to 12 and y up to 12; no minimum y is set here.
        controller.minx = -12;
        controller.maxx = 12;
        controller.maxy = 12;
        var game = new GameObject("Game");
        game.AddComponent<GameAI>();
        game.AddComponent<Game>();
        var map = new GameObject("Map");
        map.AddComponent<GridMap>();
        map.AddComponent<MapGenerator>();
        var helper = new GameObject("GameHelper").AddComponent<GameHelper>();
        helper.GameSprites = new GameSprites();
        helper.GameSprites.Map.CityRound = Sprites("CityRound", 2);
        // Twenty slots, each filled with the same Game/UnitAnim prefab loaded from Resources.
        helper.GameSprites.Map.UnitAINM = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            helper.GameSprites.Map.UnitAINM[i] = Resources.Load<GameObject>("Game/UnitAnim");
        }
        // The UI gets five City sprites and four END sprites, named by the Sprites helper.
        helper.GameSprites.UI.City = Sprites("City", 5);
        helper.GameSprites.UI.END = Sprites("END", 4);
        new GameObject("GameUI").AddComponent<GameUI>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }
}
