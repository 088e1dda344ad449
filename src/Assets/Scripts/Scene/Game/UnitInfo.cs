using UnityEngine;

/// <summary>
/// 单位
/// </summary>
public class UnitInfo : MonoBehaviour
{
    public UnitDate Unit;
    public Tile Tile;

    public void Init(bool activation)
    {
    }

    public void GetNaem()
    {
    }

    public void Activation(bool activation)
    {
    }

    public void Outline(Outline outline)
    {
    }

    public void AddHp(int hp)
    {
    }

    public void AddExp(int exp, bool show)
    {
    }
}
