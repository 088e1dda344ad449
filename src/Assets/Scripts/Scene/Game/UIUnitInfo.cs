using UnityEngine;

/// <summary>
/// 城市界面中可训练单位的一项
/// </summary>
public class UIUnitInfo : MonoBehaviour
{
    public GameData.InitUnit InitUnit;
}
