// 宿主：代替 Unity 的场景文件，说明 MuenUI、Loading、Game 三个场景各有哪些对象、组件及其检视面板上的值。
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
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
        muenUI.MuenUISprites = new MuenUISprites { PlayerCampSprite = new Sprite[5] };
        for (int i = 0; i < 5; i++)
        {
            muenUI.MuenUISprites.PlayerCampSprite[i] = new Sprite { name = "PlayerCamp" + i };
        }
        new GameObject("GameManager").AddComponent<GameManager>().Version = "1.0.0";
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    static void LoadingScene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var pool = new GameObject("Pool").AddComponent<Util_PoolLoading>();
        var loading = new GameObject("Loading").AddComponent<Loading>();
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
        camera.AddComponent<CameraController>();
        var game = new GameObject("Game");
        game.AddComponent<GameAI>();
        game.AddComponent<Game>();
        new GameObject("MapGenerator").AddComponent<MapGenerator>();
        new GameObject("GameHelper").AddComponent<GameHelper>();
        new GameObject("GameUI").AddComponent<GameUI>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }
}
