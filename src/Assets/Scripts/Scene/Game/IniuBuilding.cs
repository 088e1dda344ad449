/// <summary>
/// 一个建筑的价格
/// </summary>
public class IniuBuilding
{
    public int Gold;
}
