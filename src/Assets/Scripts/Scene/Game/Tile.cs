/*
 * Component on map objects that holds optional info references. Unity calls OnMouseUpAsButton on a
 * release over the object that was pressed, and the tap goes to CameraController.OnTap.
 */
using UnityEngine;

/// <summary>
/// 地图上的一格（地块、城市、单位、旗帜、气泡都挂这个组件）
/// </summary>
public class Tile : MonoBehaviour
{
    public Vector3 Position;
    public bool Activation;
    public MapInfo MapInfo;
    public CityInfo CityInfo;
    public UnitInfo UnitInfo;
    public BannerInfo BannerInfo;
    public BubbleInfo BubbleInfo;

    //点击地图对象，由 CameraController 按点到的东西处理
    void OnMouseUpAsButton()
    {
        CameraController.Instance.OnTap(this);
    }
}
