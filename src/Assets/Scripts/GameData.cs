/*
 * Plain data types for settings, the saved-game list with rankings, and one match's complete save,
 * plus the enums they use. UIGameCampPage fills an Archive and a Completefile from a
 * UIGameSettings, copying its fields into GameSettings, which extends it. The main-menu and game
 * pages read these values back for display. Index positions carry meaning: Playeinfo and
 * GameSettings.Camps are both in player order, and each SkillTree array holds one flag per policy
 * from 0 to 6.
 */
using System.Collections.Generic;

namespace GameData
{
    public enum GameTybe
    {
        Single,
        HotSeat
    }

    public enum GameMode
    {
        Conquer,
        Dominate
    }

    public enum language
    {
        中文,
        English
    }

    public enum UItybe
    {
        Loading,
        Game
    }

    public enum AudioTybe
    {
        Sound
    }

    public enum Stratification
    {
        Unit,
        IsUnit
    }

    //屏幕类型，0 为全面屏
    public enum IPhone
    {
        Default,
        Non_Full_Screen
    }

    /// <summary>
    /// 设置（保存在 Settings.json）
    /// </summary>
    public class SettingsDate
    {
        public language language = language.English;
        //首次运行时显示新手引导
        public bool NoviceTeaching = true;
        //新手教程条目已删除
        public bool Delet;
        public bool CompleteNewbieGuide;
        public int Wins;
    }

    /// <summary>
    /// 存档列表与排行榜（保存在 GameData.json）
    /// </summary>
    public class GameDate
    {
        /// <summary>
        /// UIGameCampPage adds single-player archives here and hot-seat ones to Archive2.
        /// </summary>
        public List<Archive> Archive1 = new List<Archive>();
        public List<Archive> Archive2 = new List<Archive>();
        public List<Rankings> ConquerAndSingle = new List<Rankings>();
        public List<Rankings> ConquerAndHotSeat = new List<Rankings>();
        public List<Rankings> DominateAndSingle = new List<Rankings>();
        public List<Rankings> DominateAndHotSeat = new List<Rankings>();
        //下一个存档的编号
        public int Player;
    }

    public class Archive
    {
        public string GameName;
        //存档编号，也是存档文件名
        public int Player;
        public int Camp;
        /// <summary>
        /// The match has NumberOfCamps plus two players.
        /// </summary>
        public int NumberOfCamps;
        public GameMode GameMode;
        /// <summary>
        /// Zero-based; it is shown as difficulty label number GameDifficulty plus one.
        /// </summary>
        public int GameDifficulty;
    }

    public class Rankings
    {
        public string Name;
        public string Defficulty;
        public int TheNumberOf;
        public int Rounds;
        public int Score;
    }

    public class UIGameSettings
    {
        public GameTybe GameTybe;
        public string ArchiveName;
        public int NumberOfCamps;
        public int GameDifficulty;
        public GameMode GameMode;
    }

    /// <summary>
    /// Extends the menu choices with the whole match state; UIGameCampPage copies the inherited
    /// fields from a UIGameSettings.
    /// </summary>
    public class GameSettings : UIGameSettings
    {
        public bool Archive;
        public int Player;
        public int Round = 1;
        /// <summary>
        /// Camp of each player, in player order.
        /// </summary>
        public int[] Camps;
        public int[] Order;
        public CityDate[] City;
        public int[,] MapWaterAndland;
        public int[,] MapCity;
        public int[,] MapMountainsAndWoodlands;
        public int[,] MapParcelColor;
        public int[,] MapResourcePoint;
        public UnityEngine.Vector3 CameraPos;
        //进行中的对局：单位与地块占有者
        public List<UnitDate> Units;
        public int[,] MapOwner;
    }

    /// <summary>
    /// 一局游戏的存档
    /// </summary>
    public class Completefile
    {
        public GameSettings GameSettings;
        /// <summary>
        /// One entry per player, in the same order as GameSettings.Camps.
        /// </summary>
        public List<Playeinfo> Playeinfo = new List<Playeinfo>();
        //当前玩家
        public int Player;
    }

    public class Playeinfo
    {
        public string Name;
        public int Camp;
        public bool AI;
        public int Gold;
        public int Crystal;
        public int Population;
        /// <summary>
        /// The info page shows it as ActualPopulation/Population.
        /// </summary>
        public int ActualPopulation;
        public int VictoryPoints;
        public int AnnihilatedUnit;
        public int lossUnit;
        public SkillTree SkillTree = new SkillTree();
    }

    //政策树
    public class SkillTree
    {
        /// <summary>
        /// One flag per policy, 0 to 6; UIPolicyPage decides which ones can be taken.
        /// </summary>
        public bool[] Skil_1 = new bool[7];
        public bool[] Skil_2 = new bool[7];
        public bool[] Skil_3 = new bool[7];
        /// <summary>
        /// Unspent policy points; taking a policy spends one.
        /// </summary>
        public int NotAssigned;
        public int Number;
        public int Ratio;
        public int ResearchNumber;
    }

    /// <summary>
    /// 城市数据
    /// </summary>
    public class CityDate
    {
        public int id;
        public int Camp;
        public int PreviousCamp;
        public int Grade;
        public int Havecity;
        public bool Riot;
        public int RtotTime;
        public bool use;
        public List<int> Buildings = new List<int>();
        public List<int> Unlocklevel = new List<int>();
        public List<Buildinglist> Buildinglist = new List<Buildinglist>();
    }

    public class InitUnit
    {
        public int ID;
        public int Gold;
        public int Crystal;
        public int Population;
        public CityInfo CityInfo;
    }
}
