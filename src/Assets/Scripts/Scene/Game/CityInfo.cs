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

    public void Init(bool activation)
    {
    }

    public void Activation(bool activation)
    {
    }

    public void setGrade(int grade)
    {
    }

    public void DownGrade()
    {
    }

    public void OnReset()
    {
    }
}
