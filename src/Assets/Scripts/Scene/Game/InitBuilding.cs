/// <summary>
/// 一个建筑的价格
/// </summary>
public class InitBuilding
{
    /// <summary>
    /// ID picks the "building_" text key. Gold is the amount OnUiInitBuilding takes.
    /// </summary>
    public int ID;
    public int Gold;
    public CityInfo CityInfo;
}
