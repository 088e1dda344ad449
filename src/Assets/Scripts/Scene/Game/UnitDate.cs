/*
 * Saved state of one unit. UIGameUnitPage builds the unit's name key from Camp*4+ID, shows HP
 * against life, and lists SKill and Status, while UIPolicyPage can add skill 15.
 */
using System.Collections.Generic;

/// <summary>
/// 单位数据
/// </summary>
public class UnitDate
{
    //单位编号（阵营内 0-3）、实例编号
    public int ID;
    public int inteID;
    public int Camp;
    //存档时的位置
    public UnityEngine.Vector3 Position;
    public int Grade;
    public int Exp;
    public int HP;
    public int life;
    public int Attack;
    public int Population;
    public int Mobile;
    public int MovingForc;
    public bool IsMobile;
    public bool ISAttack;
    public bool Counterattack;
    public bool rest;
    public AttackMode AttackMode;
    public Outline Outline;
    public List<int> SKill = new List<int>();
    public List<Status> Status = new List<Status>();
}
