using UnityEngine;

/// <summary>
/// 城市界面中可建造建筑的一项
/// </summary>
public class BuildingInfo : MonoBehaviour
{
    /// <summary>
    /// This class never sets it; it is assigned from outside.
    /// </summary>
    public InitBuilding InitBuilding;
}
