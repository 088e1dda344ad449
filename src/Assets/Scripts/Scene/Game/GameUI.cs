/*
 * Spends resources for building and training in one place, for both human input and GameAI. Each
 * action first finds the owning player from the city's camp and then refuses silently if the city
 * already acted this turn (info.use) or the player cannot pay. Otherwise it deducts the cost,
 * marks the city as used and applies the effect. Only human players get the sound and the return
 * to the city page.
 */
using TinyTeam.UI;
using UnityEngine;

/// <summary>
/// 游戏界面的操作：建造建筑、训练单位（玩家与电脑都通过这里，一座城市每回合行动一次）
/// </summary>
public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    void Awake()
    {
        Instance = this;
    }

    //建造：付金币，加入城市的建筑，计入人口（0、6、15 加 2，14 加 1）
    public void OnUiInitBuilding(InitBuilding building)
    {
        CityInfo city = building.CityInfo;
        GameData.Playeinfo player = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(city.info.Camp)];
        if (city.info.use || player.Gold < building.Gold)
        {
            return;
        }
        Game.Instance.SetNusGold(building.Gold, city.info.Camp);
        city.info.Buildings.Add(building.ID);
        city.info.use = true;
        // Example: building 6 raises population by 2 and building 14 by 1. Other ids do not change
        // it.
        switch (building.ID)
        {
            case 0:
            case 6:
            case 15:
                Game.Instance.SetaddPopulation(2, city.info.Camp);
                break;
            case 14:
                Game.Instance.SetaddPopulation(1, city.info.Camp);
                break;
        }
        if (!player.AI)
        {
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage<UIBuildingPage>();
            TTUIPage.ShowPage<UIGameCityPage>(city);
        }
    }

    //训练：付金币和水晶，需要空闲人口，城市所在格上没有单位；新单位本回合不能移动
    public void OnUiInitUnit(GameData.InitUnit unit)
    {
        CityInfo city = unit.CityInfo;
        GameData.Playeinfo player = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(city.info.Camp)];
        // Free population is Population minus ActualPopulation. Example: 5 - 4 = 1 is less than a
        // unit needing 2, so training is refused. Training is also refused if a unit already
        // stands on the city tile.
        if (city.info.use || player.Gold < unit.Gold || player.Crystal < unit.Crystal
            || player.Population - player.ActualPopulation < unit.Population
            || MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(city.Tile.Position)] != null)
        {
            return;
        }
        Game.Instance.SetNusGold(unit.Gold, city.info.Camp);
        Game.Instance.SetNusCrystal(unit.Crystal, city.info.Camp);
        city.info.use = true;
        // The new unit appears on the city tile, and InitUnit registers it with its owner.
        UnitInfo unitInfo = MapGenerator.Instance.InitUnit(city.info.Camp, unit.ID, city.Tile.Position);
        if (!player.AI)
        {
            unitInfo.Outline(Outline.NoMoving);
            AudioManager.Instance.PlayNewSound("determine", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage<UIUnitPage>();
            TTUIPage.ShowPage<UIGameCityPage>(city);
        }
    }
}
