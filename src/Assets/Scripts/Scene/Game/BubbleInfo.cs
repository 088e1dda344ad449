using UnityEngine;

/// <summary>
/// 单位头上的气泡
/// </summary>
public class BubbleInfo : MonoBehaviour
{
    public Tile Unit;
}
