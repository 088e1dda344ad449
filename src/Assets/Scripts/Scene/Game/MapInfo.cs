/// <summary>
/// 地块信息：Camp 为占有者阵营（-1 无人），Terrain 为 0 平原、1 森林、2 山地
/// </summary>
public class MapInfo
{
    /// <summary>
    /// Generate and Occupy overwrite this. -1 means nobody.
    /// </summary>
    public int Camp = -1;
    public bool City;
    public bool Water;
    public int Terrain;
    /// <summary>
    /// Generate sets DoesNotExist for every point value outside 1-5.
    /// </summary>
    public ResourcePoint ResourcePoint;
}
