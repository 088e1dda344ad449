/*
 * Keeps one persistent manager across scene loads and does the JSON file input and output under
 * Application.persistentDataPath. Awake reads the settings and the saved-game index, and falls
 * back to new objects when a file is missing. Each archive is stored as game type plus player
 * number. SaveCompletefile first has MapGenerator copy the live board into GameSettings.
 * ReadTheArchive loads an archive, sets its Archive flag and switches to the Loading scene, and
 * the Generate methods read that flag to restore a game instead of creating one.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏管理：设置、存档与排行榜的读写，跨场景保留
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public string Version;
    public GameData.IPhone iPhone = global::GameData.IPhone.Default;
    public GameData.UItybe UItybe;
    public GameData.SettingsDate SettingsDate;
    public GameData.GameDate GameData;
    public GameData.Completefile Completefile;
    public Sound Music;

    void Awake()
    {
        // A second instance destroys itself before it reads or overwrites any data, so the first
        // instance's state survives.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // Read returns default, which is null for these classes, when the file does not exist, so
        // the ?? gives defaults on first run.
        SettingsDate = Read<GameData.SettingsDate>("Settings.json") ?? new GameData.SettingsDate();
        GameData = Read<GameData.GameDate>("GameData.json") ?? new GameData.GameDate();
    }

    static string PathOf(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }

    static string ArchiveFile(GameData.GameTybe GameTybe, int Player)
    {
        // Example: game type Single and player 3 give "Single3.json".
        return GameTybe.ToString() + Player + ".json";
    }

    static T Read<T>(string file)
    {
        return File.Exists(PathOf(file)) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(file))) : default(T);
    }

    static void Write(string file, object value)
    {
        // This creates the folder if it is absent, so the first write does not fail on a missing
        // directory.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(file), JsonConvert.SerializeObject(value));
    }

    public void SaveSettings()
    {
        Write("Settings.json", SettingsDate);
    }

    public void SaveGameData()
    {
        Write("GameData.json", GameData);
    }

    public void SaveCompletefile()
    {
        // The map state is copied into Completefile only while a game scene's MapGenerator exists.
        // Otherwise Completefile is written as it is.
        if (MapGenerator.Instance != null)
        {
            MapGenerator.Instance.Save();
        }
        Write(ArchiveFile(Completefile.GameSettings.GameTybe, Completefile.GameSettings.Player), Completefile);
    }

    public bool IsArchive(GameData.GameTybe GameTybe, int Player)
    {
        return File.Exists(PathOf(ArchiveFile(GameTybe, Player)));
    }

    public void ReadTheArchive(GameData.GameTybe GameTybe, int number)
    {
        // Archive1 lists Single games and Archive2 lists every other type. number is an index into
        // that list, and the file name uses that entry's Player.
        var Archive = GameTybe == global::GameData.GameTybe.Single ? GameData.Archive1 : GameData.Archive2;
        Completefile = Read<GameData.Completefile>(ArchiveFile(GameTybe, Archive[number].Player));
        // This flag makes MapGenerator.Generate and CameraController.Generate restore from the
        // archive instead of building a new game.
        Completefile.GameSettings.Archive = true;
        UItybe = global::GameData.UItybe.Loading;
        SceneManager.LoadScene("Loading");
    }

    public void Remove(GameData.GameTybe GameTybe, int number)
    {
        var Archive = GameTybe == global::GameData.GameTybe.Single ? GameData.Archive1 : GameData.Archive2;
        // The file is deleted first, then the list entry is removed and GameData.json is
        // rewritten, so the index stays in step with the files on disk.
        File.Delete(PathOf(ArchiveFile(GameTybe, Archive[number].Player)));
        Archive.RemoveAt(number);
        SaveGameData();
    }

    public int CurrentPlayer()
    {
        return Completefile.Player;
    }

    public int CurrentCamp()
    {
        return Completefile.Playeinfo[Completefile.Player].Camp;
    }

    //阵营对应的玩家序号
    public int SetCampGetPlayer(int camp)
    {
        // This returns -1 when the camp is not in Camps. AIgo skips such players.
        return System.Array.IndexOf(Completefile.GameSettings.Camps, camp);
    }

    //播放当前界面的音乐
    public void UpMusic()
    {
        // The previous music handle is removed from AudioManager's list before a new sound named
        // after the current UItybe is started and stored.
        AudioManager.Instance.Sounds.Remove(Music);
        Music = AudioManager.Instance.PlayNewSound(UItybe.ToString(), true, false, null, global::GameData.AudioTybe.Sound);
    }
}
