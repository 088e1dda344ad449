//单位展示顺序：未行动、行动中、行动结束
public enum UnitDisplay
{
    NoAction,
    InAction,
    EndOfAction
}

//单位描边
public enum Outline
{
    Initial,
    Frozen,
    NoMoving
}

//资源点，数值与地图生成的编码一致（1 金矿，2 水晶矿，3 农田，4 遗迹，5 部落）
public enum ResourcePoint
{
    /// <summary>
    /// As the first member, DoesNotExist takes the value 0, marking a cell with no resource point.
    /// </summary>
    DoesNotExist,
    GoldMine,
    CrystalMine,
    Farm,
    MagicalRelics,
    Tribe
}

public enum Buff
{
    Occupied
}

public enum Bubble
{
    Remains,
    Tribe,
    other
}

public enum AttackMode
{
    A
}
