/*
 * Records sounds instead of playing them. The first AudioManager to wake becomes Instance and
 * survives scene loads, and later copies destroy themselves. Each PlayNewSound call first drops
 * finished sounds, then appends a Sound that counts as playing for Length seconds, or for good
 * when looped.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个正在播放的声音
/// </summary>
public class Sound
{
    public string Name;
    public bool Loop;
    public float EndTime;

    public bool Playing { get { return Loop || Time.time < EndTime; } }
}

/// <summary>
/// 音效管理，跨场景保留（声音输出是设备，这里只记录正在播放的声音）
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    //音效时长（秒）
    public float Length = 0.5f;
    public List<Sound> Sounds = new List<Sound>();

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public Sound PlayNewSound(string name, bool loop = false, bool fade = false, Transform emitter = null, GameData.AudioTybe tybe = GameData.AudioTybe.Sound)
    {
        Sounds.RemoveAll(s => !s.Playing);
        var sound = new Sound { Name = name, Loop = loop, EndTime = Time.time + Length };
        Sounds.Add(sound);
        return sound;
    }
}
