/// <summary>
/// 地块信息
/// </summary>
public class MapInfo
{
    public int Cmap;
    public bool City;
    public ResourcePoint ResourcePoint;
}
