/*
 * Wraps one city tile. info holds the saved CityDate, and the methods keep the name, grade text,
 * ring sprite and tile ownership in step with it. Init also writes the city's camp into the map
 * tile under it, so ownership is saved with the map. Grade changes go through setGrade, and
 * DownGrade never goes below 1. OnReset keeps the city id but makes the city neutral.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 城市
/// </summary>
public class CityInfo : MonoBehaviour
{
    public GameData.CityDate info;
    public Tile Tile;
    public Image Round;

    //按城市数据刷新显示，并记下城市所在地块的占有者
    public void Init(bool activation)
    {
        Round = transform.Find("Round").GetComponent<Image>();
        transform.Find("Name").GetComponent<Text>().text = LocalizationManager.Get(info.Camp >= 0 ? "camp_" + info.Camp : "free_city");
        MapGenerator.Instance.GridMap.Map[MapGenerator.Instance.GridMap.Get(Tile.Position)].MapInfo.Camp = info.Camp;
        setGrade(info.Grade);
        Activation(activation);
    }

    public void Activation(bool activation)
    {
        Tile.Activation = activation;
        // The ring sprite uses index 1 while the city is in Riot and index 0 otherwise.
        Round.sprite = GameHelper.Instance.GameSprites.Map.CityRound[info.Riot ? 1 : 0];
    }

    public void setGrade(int grade)
    {
        info.Grade = grade;
        transform.Find("Grade").GetComponent<Text>().text = LocalizationManager.Get("grade") + " " + grade;
    }

    public void DownGrade()
    {
        if (info.Grade > 1)
        {
            setGrade(info.Grade - 1);
        }
    }

    //阵营被消灭后城市变回中立
    public void OnReset()
    {
        // A new CityDate replaces the old one, so buildings and other lists are dropped. The
        // current Activation state is carried into Init.
        info = new GameData.CityDate { id = info.id, Camp = -1, PreviousCamp = -1, Havecity = -1, Grade = 1 };
        Init(Tile.Activation);
    }
}
