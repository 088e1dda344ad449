using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位：子对象 0 名字、1 生命、2 描边、3 等级、4 动画（Anim）
/// </summary>
public class UnitInfo : MonoBehaviour
{
    public UnitDate Unit;
    public Tile Tile;

    public void Init(bool activation)
    {
        Tile = GetComponent<Tile>();
        Tile.UnitInfo = this;
        GetNaem();
        AddHp(0);
        AddExp(0, false);
        Outline(Unit.Outline);
        Activation(activation);
    }

    public void GetNaem()
    {
        transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("unit_" + (Unit.Camp * 4 + Unit.ID));
    }

    public void Activation(bool activation)
    {
        Tile.Activation = activation;
    }

    public void Outline(Outline outline)
    {
        Unit.Outline = outline;
        transform.GetChild(2).GetComponent<Text>().text = outline.ToString();
    }

    public void AddHp(int hp)
    {
        Unit.HP = Mathf.Clamp(Unit.HP + hp, 0, Unit.life);
        transform.GetChild(1).GetComponent<Text>().text = Unit.HP + "/" + Unit.life;
    }

    //每 3 点经验升一级
    public void AddExp(int exp, bool show)
    {
        Unit.Exp += exp;
        Unit.Grade = 1 + Unit.Exp / 3;
        transform.GetChild(3).GetComponent<Text>().text = LocalizationManager.Get("grade") + " " + Unit.Grade;
    }
}
