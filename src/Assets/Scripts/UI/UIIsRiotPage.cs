/*
 * Confirmation popup that completes a human player's capture of another camp's city, with the
 * CityInfo as page data. Sure hides the page and runs Riot. Riot sets the city's camp to
 * PreviousCamp during its steps and writes the capturing camp back at the end. Along the way it
 * sets the riot state, takes the city's population from the previous owner unless the city was
 * already rioting, and, without a riot, resets the city tables, trims buildings and lowers the
 * grade. If the previous owner has no city left, the end page opens; the menu info page is shown
 * in every case.
 */
using System.Collections.Generic;
using System.Linq;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 人类玩家夺取别的阵营的城市：确认后如同 Game.Occupy 中电脑玩家的分支完成占领；数据为 CityInfo
/// </summary>
public class UIIsRiotPage : TTUIPage
{
    public UIIsRiotPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIIsRiot";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Text").GetComponent<Text>().text = LocalizationManager.Get("riot_text");
        transform.Find("Sure/Text").GetComponent<Text>().text = LocalizationManager.Get("sure");
        transform.Find("Sure").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Hide();
            // Hide comes first, so the pages Riot opens appear after this popup has closed.
            Riot((CityInfo)data);
        });
    }

    //城市反抗 1 回合（政策 Skil_2[4] 时不反抗、失去建筑并降级）；原阵营失去城市的人口，没有城市时对局结束
    void Riot(CityInfo cityInfo)
    {
        GameData.Completefile file = GameManager.Instance.Completefile;
        // Policies are read from the current player, who confirmed the capture, not from the
        // city's previous owner.
        GameData.SkillTree skill = file.Playeinfo[file.Player].SkillTree;
        // camp holds the city's camp on entry; it is written back near the end, after the steps
        // that run with PreviousCamp.
        int camp = cityInfo.info.Camp;
        int owner = GameManager.Instance.SetCampGetPlayer(cityInfo.info.PreviousCamp);
        // The riot state before this capture. A city that was already rioting loses no population
        // here and keeps its buildings.
        bool isriot = cityInfo.info.Riot;
        cityInfo.info.Camp = cityInfo.info.PreviousCamp;
        if (skill.Skil_2[0])
        {
            // Policy Skil_2[0] gives the capturing camp 1 gold.
            Game.Instance.SetaddGold(1, camp);
        }
        if (skill.Skil_2[4] && camp == 4)
        {
            MapGenerator.Instance.GridMap.Camp_4_Riot(cityInfo.Tile.Position);
        }
        // Without Skil_2[4] the city riots for one turn; with it, RtotTime is 0 and Riot becomes
        // false.
        cityInfo.info.RtotTime = skill.Skil_2[4] ? 0 : 1;
        cityInfo.info.Riot = cityInfo.info.RtotTime > 0;
        //本阵营能建的建筑；不反抗时城中只留其中的 2 号建筑，同 Game.Occupy 电脑玩家的分支
        List<int> kept = cityInfo.info.Riot ? cityInfo.info.Buildings : GameHelper.Instance.CityTybe.CityList.Find(item => item.Camp == camp).Buildinglist.SelectMany(item => item.Building).ToList();
        if (!isriot)
        {
            foreach (int building in cityInfo.info.Buildings.Where(kept.Contains))
            {
                // Each kept building takes its population share from the previous owner: 1 or 2
                // depending on its ID, 0 for other IDs.
                file.Playeinfo[owner].Population -= building == 14 ? 1 : building == 0 || building == 6 || building == 15 ? 2 : 0;
            }
            file.Playeinfo[owner].Population -= Game.Instance.CityGetPopulation(cityInfo);
        }
        if (!cityInfo.info.Riot)
        {
            cityInfo.info.Unlocklevel = new List<int>(GameHelper.Instance.CityTybe.CityList[camp].Unlocklevel);
            cityInfo.info.Buildinglist = new List<Buildinglist>(GameHelper.Instance.CityTybe.CityList[camp].Buildinglist);
            if (!isriot)
            {
                // Keeps a building only if it is ID 2 and in kept: Buildings [0, 2, 5] with 2 in
                // kept leaves [2].
                cityInfo.info.Buildings.RemoveAll(building => building != 2 || !kept.Contains(building));
            }
            cityInfo.DownGrade();
        }
        cityInfo.info.Camp = camp;
        cityInfo.Activation(cityInfo.Tile.Activation);
        // The previous owner has lost its last city, so Game.Camp is set to that player's camp and
        // the end page opens; the rest of Riot still runs.
        if (Game.Instance.List[owner].City.Count == 0)
        {
            Game.Instance.Camp = file.Playeinfo[owner].Camp;
            ShowPage<UIGameEndPage>();
        }
        cityInfo.Init(true);
        Game.Instance.GetCampAt(cityInfo);
        ShowPage<UIGameMenuInfoPage>();
    }
}
