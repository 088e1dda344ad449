using UnityEngine;

/// <summary>
/// 游戏界面的操作：建造建筑、训练单位
/// </summary>
public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    void Awake()
    {
        Instance = this;
    }

    public void OnUiinitBuilding(IniuBuilding building)
    {
    }

    public void OnUiInitUnIt(GameData.InitUnit unit)
    {
    }
}
