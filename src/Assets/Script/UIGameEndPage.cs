using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 结算界面
/// </summary>
public class UIGameEndPage : TTUIPage
{//胜
    public bool win;
    public GameObject[] gam = new GameObject[3];
    public UIGameEndPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameEnd";
    }
    /// <summary>
    /// 界面打开
    /// </summary>
    public override void Awake(GameObject go)
    {
        for (int a = 0; a < 3; a++)
        {
            gam[a] = transform.GetChild(a).gameObject;
            gam[a].SetActive(false);
        }
    }
    /// <summary>
    /// 根据对局结果显示结算
    /// </summary>
    public override void Refresh()
    {
        Debug.Log("gb");
        gam[2].transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        if (GameManager.Instance.Completefile.GameSettings.GameTybe == GameData.GameTybe.Single)
        {
            if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate && GameManager.Instance.Completefile.GameSettings.Round == Game.Instance.Roundlimit+ 1)
            {
                SingleTimeArrival();
            }
            else if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCmapGetPlayr(Game.Instance.Camp)].AI == false)
            {
                Debug.LogError("支配失败");
                AudioManager.Instance.PlayNewSound("gameg", false, false, null, GameData.AudioTybe.Sound);
                SingleFailure();
            }
            else
            {
                int a = 0;
                for (int b = 0; b < Game.Instance.List.Count; b++)
                {
                    if (Game.Instance.List[b].City.Count > 0)
                    {
                        a++;
                    }
                }
                if (a== 1)
                {
                    transitionAI();
                }
                else
                {
                    AudioManager.Instance.PlayNewSound("cmapdeose", false, false, null, GameData.AudioTybe.Sound);
                    SingAIFailuer();
                }
            }
        }
        else
        {
            if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate && GameManager.Instance.Completefile.GameSettings.Round == Game.Instance.Roundlimit + 1)
            {
                Multi_UserArrivalTimeArrives();
            }
            else if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCmapGetPlayr(Game.Instance.Camp)].AI == false)
            {
                int a = 0;
                for (int b = 0; b < GameManager.Instance.Completefile.Playeinfo.Count; b++)
                {
                    if (GameManager.Instance.Completefile.Playeinfo[b].AI == false && Game.Instance.List[b].City.Count > 0)
                    {
                        a++;
                    }
                }
                if (a >1)
                {
                    AudioManager.Instance.PlayNewSound("cmapdeose", false, false, null, GameData.AudioTybe.Sound);
                    SingAIFailuer();
                }
                else if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate)
                {
                    MultiMOde1Win();
                }
                else
                {
                    MultiMOde0Win();
                }
            }
            else
            {
                int a = 0;
                for (int b = 0; b < Game.Instance.List.Count; b++)
                {
                    if (Game.Instance.List[b].City.Count > 0)
                    {
                        a++;
                    }
                }
                if (a >= 2)
                {
                    SingAIFailuer();
                }
                else if (a == 1) {
                    if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate)
                    {
                        MultiMOde1Win();
                    }
                    else
                    {
                        MultiMOde0Win();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 单人达到回合上限
    /// </summary>
    public void SingleTimeArrival()
    {
        Game.Instance.Ending = true;
        List<int> list = new List<int>();
        int maxPoints = 0;
        win = false;
        int AIname = -1;
        for (int i = 0; i <6; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                list.Add(GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints);
                if (GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints >= maxPoints)
                {
                    maxPoints = GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                }
                gam[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(true);
            }
            else
            {
                gam[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(false);
            }
        }
        list.Sort(delegate (int student1, int student2) {
            return student1 > student2 ? -1 : 1;
        });
        List<int> PAILISE = new List<int>();
        for (int a = 0; a < list.Count; a++)
        {
            for (int b = 0; b < GameManager.Instance.Completefile.Playeinfo.Count; b++)
            {
                if (list[a] == GameManager.Instance.Completefile.Playeinfo[b].VictoryPoints && PAILISE.Contains(b) == false)
                {
                    PAILISE.Add(b);
                    if (GameManager.Instance.Completefile.Playeinfo[b].AI == false)
                    {
                        gam[0].transform.GetChild(3).GetChild(a + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[b].Name + "-----------" + GameManager.Instance.Completefile.Playeinfo[b].VictoryPoints;
                    }
                    else
                    {
                        gam[0].transform.GetChild(3).GetChild(a + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[b].Name + "(" + LocalizationManager.Get("computer") + ")-----------" + GameManager.Instance.Completefile.Playeinfo[b].VictoryPoints;
                    }
                    break;
                }
            }
        }
        list.Clear();
        for (int i = 0; i < 6; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                list.Add(GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints);
            }
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == maxPoints)
            {
                if (GameManager.Instance.Completefile.Playeinfo[i].AI == false)
                {
                    win = true;
                }
                AIname = i;
            }
        }
        if(win == true)
        {
            AudioManager.Instance.PlayNewSound("gamev", false, false, null, GameData.AudioTybe.Sound);
            gam[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
            gam[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
            gam[0].transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("win2");
            gam[0].transform.GetChild(3).GetChild(7).gameObject.SetActive(true);
            gam[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
                                                                                                                         //计算分数
            int Rounds = Game.Instance.Roundlimit;
            int Score = 0;
            int AlWPercent = 0;
            int MWPercent = 0;
            foreach (GameData.Playeinfo a in GameManager.Instance.Completefile.Playeinfo)
            {
                if (a.AI == false)
                {
                    MWPercent = a.VictoryPoints;
                }
                AlWPercent += a.VictoryPoints;
            }
            //胜利得分比例
            AlWPercent = AlWPercent == 0 ? 0 : MWPercent * 50 / AlWPercent;
            Score += AlWPercent;
            gam[0].transform.GetChild(3).GetChild(10).GetComponent<Text>().text = LocalizationManager.Get("victory_score_points") + AlWPercent;//胜利分数
            //战斗比分
            AlWPercent = 0;
            if (GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit != 0)
            {
                if (GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit > 50)
                {
                    AlWPercent = 50;
                }
                else
                {
                    AlWPercent = GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit;
                }
            }
            else
            {
                AlWPercent = 50;
            }
            gam[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;//战斗得分比例
            Score += AlWPercent;
            //难度系数
            AlWPercent = 0;
            switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
            {
                case 0:
                    AlWPercent = 5;
                    break;
                case 1:
                    AlWPercent = 10;
                    break;
                case 2:
                    AlWPercent = 15;
                    break;
                case 3:
                    AlWPercent = 20;
                    break;
                case 4:
                    AlWPercent = 25;
                    break;
            }
            Score += AlWPercent;
            gam[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("difficult_scores") + AlWPercent;
            //最终分数
            gam[0].transform.GetChild(3).GetChild(13).GetComponent<Text>().text = LocalizationManager.Get("total_score") +
                Score;//最终分数

            for (int i = 7; i < 14; i++)
            {
                gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
            }

            GameData.Rankings rd = new GameData.Rankings();
            rd.Name = GameManager.Instance.Completefile.Playeinfo[AIname].Name;
            rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
            rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
            rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
            rd.Score = Score;
            GameManager.Instance.GameData.DominateAndSingle.Add(rd);
        }
        else
        {
            AudioManager.Instance.PlayNewSound("gameg", false, false, null, GameData.AudioTybe.Sound);
            gam[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[1];
            gam[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("failure1");
            gam[0].transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("failure2");
            for (int i = 7; i < 14; i++)
            {
                gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
            }
        }
        gam[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        gam[0].transform.GetChild(3).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("victory_points");//胜利积分
        gam[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        gam[0].gameObject.SetActive(true);
        gam[1].gameObject.SetActive(false);
    }
    /// <summary>
    /// 单玩挑战失败（失败了）
    /// </summary>
    public void SingleFailure()
    {
        Game.Instance.Ending = true;
        gam[1].transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("failure4").ToString().Replace(@"\n","\n");
        gam[1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("continue");
        gam[1].transform.GetChild(1).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.City[Game.Instance.Camp];
        gam[1].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        gam[1].SetActive(true);
    }
    /// <summary>
    /// 单玩胜利版(胜利)
    /// </summary>
    public void SingleMOde0Win()
    {
        AudioManager.Instance.PlayNewSound("gamev", false, false, null, GameData.AudioTybe.Sound);
        Debug.LogError("支配胜利");
        int AIname = 0;
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            if (GameManager.Instance.Completefile.Playeinfo[i].AI == false)
            {
                AIname = i;
            }
        }
        Game.Instance.Ending = true;
        gam[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        gam[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
        gam[0].transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("win2");
        for (int i = 0; i < 7; i++)
        {
            gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
        }
        gam[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
       
        //计算分数
        int Rounds = Game.Instance.Roundlimit;
        int Score = 0;
        int AlWPercent = 0;
        int MWPercent = 0;
        foreach(GameData.Playeinfo a in GameManager.Instance.Completefile.Playeinfo)
        {
            if (a.AI == false)
            {
                MWPercent = a.VictoryPoints;
            }
            AlWPercent += a.VictoryPoints;
        }
        //胜利得分比例
        AlWPercent = AlWPercent == 0 ? 0 : MWPercent * 50 / AlWPercent;
        Score += AlWPercent;
        gam[0].transform.GetChild(3).GetChild(10).GetComponent<Text>().text = LocalizationManager.Get("victory_score_points") + AlWPercent;//胜利分数
        //战斗比分
        AlWPercent = 0;
        if (GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit != 0)
        {
            if(GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        gam[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;//战斗得分比例
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
        {
            case 0:
                AlWPercent = 5;
                break;
            case 1:
                AlWPercent = 10;
                break;
            case 2:
                AlWPercent =15;
                break;
            case 3:
                AlWPercent = 20;
                break;
            case 4:
                AlWPercent = 25;
                break;
        }
        Score += AlWPercent;
        gam[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        gam[0].transform.GetChild(3).GetChild(13).GetComponent<Text>().text= LocalizationManager.Get("total_score")+
            Score;//最终分数

        for (int i = 7; i < 14; i++)
        {
            gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }


        gam[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        gam[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        if (GameManager.Instance.SettingsDate.NoviceTeaching == false)
        {
            GameData.Rankings rd = new GameData.Rankings();
            rd.Name = GameManager.Instance.Completefile.Playeinfo[AIname].Name;
            rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
            rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
            rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
            rd.Score = Score;
            GameManager.Instance.GameData.ConquerAndSingle.Add(rd);
        }
       
        win = true;
        gam[0].gameObject.SetActive(true);
        gam[1].gameObject.SetActive(false);

    }
    /// <summary>
    /// 对战电脑获胜
    /// </summary>
    public void SingAIFailuer()
    {
        GameAI.Instance.up = false;
        gam[2].transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("camp_" + Game.Instance.Camp) + LocalizationManager.Get("failure5");
        gam[2].transform.GetChild(1).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.City[Game.Instance.Camp];
        gam[2].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("continue");
        gam[2].transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        gam[2].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Game.Instance.DestroyPlayer(Game.Instance.Camp);
            GameAI.Instance.up = true;
            Game.Instance.STOP = false;
            gam[2].SetActive(false);
            Hide();
        });
        gam[2].SetActive(true);
      

    }
    /// <summary>
    /// 过渡给ai
    /// </summary>
    public void transitionAI()
    {
        Game.Instance.Ending = true;
        gam[2].transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("camp_" + Game.Instance.Camp) + LocalizationManager.Get("failure5");
        gam[2].transform.GetChild(1).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.City[Game.Instance.Camp];
        gam[2].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("continue");
        gam[2].transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        gam[2].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Game.Instance.DestroyPlayer(Game.Instance.Camp);
            gam[2].SetActive(false);
            SingleMOde0Win();
        });
        gam[2].SetActive(true);
    }
    /// <summary>
    /// 多人达到回合上限
    /// </summary>
    public void Multi_UserArrivalTimeArrives()
    {
        Game.Instance.Ending = true;
        List<int> list = new List<int>();
        int maxPoints = 0;
        int AIname = -1;
        for (int i = 0; i <4; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                list.Add(GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints);
                if (GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints > maxPoints)
                {
                    maxPoints = GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                }
                gam[0].transform.GetChild(3).GetChild(i + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[i].Name + "--------" + GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                gam[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(true);
            }
            else
            {
                gam[0].transform.GetChild(3).GetChild(i+1).gameObject.SetActive(false);
            }
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == maxPoints)
            {
                AIname = i;
            }
        }
        gam[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        gam[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
        gam[0].transform.GetChild(2).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[AIname].Name+ LocalizationManager.Get("win4");
        gam[0].transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
        gam[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
        gam[0].transform.GetChild(3).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("victory_points");//胜利积分
        //计算分数
        int Rounds = Game.Instance.Roundlimit;
        int Score = 0;
        int AlWPercent = 0;
        int MWPercent = 0;
        foreach (GameData.Playeinfo a in GameManager.Instance.Completefile.Playeinfo)
        {
            if (a == GameManager.Instance.Completefile.Playeinfo[AIname])
            {
                MWPercent = a.VictoryPoints;
            }
            AlWPercent += a.VictoryPoints;
        }
        //胜利得分比例
        AlWPercent = AlWPercent == 0 ? 0 : MWPercent * 50 / AlWPercent;
        Score += AlWPercent;
        gam[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("victory_score_points") + AlWPercent;//胜利分数
        //战斗比分
        AlWPercent = 0;
        if (GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit != 0)
        {
            if (GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        gam[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;//战斗得分比例
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
        {
            case 0:
                AlWPercent = 5;
                break;
            case 1:
                AlWPercent = 10;
                break;
            case 2:
                AlWPercent = 15;
                break;
            case 3:
                AlWPercent = 20;
                break;
            case 4:
                AlWPercent = 25;
                break;
        }
        Score += AlWPercent;
        gam[0].transform.GetChild(3).GetChild(7).GetComponent<Text>().text = LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        gam[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("total_score") +
            Score;//最终分数

        for (int i = 5; i < 12; i++)
        {
            gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }

        if (GameManager.Instance.Completefile.Playeinfo[AIname].AI == false)
        {
            GameData.Rankings rd = new GameData.Rankings();
            rd.Name = GameManager.Instance.Completefile.GameSettings.ArchiveName;
            rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
            rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
            rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
            rd.Score = Score;
            win = true;
            GameManager.Instance.GameData.DominateAndHotSeat.Add(rd);
        }
        gam[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        gam[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        gam[0].gameObject.SetActive(true);
    }
    /// <summary>
    /// 支配胜利
    /// </summary>
    public void MultiMOde1Win()
    {
        int AIname = 0;
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            if (GameManager.Instance.Completefile.Playeinfo[i].AI == false && Game.Instance.List[i].City.Count > 0)
            {
                AIname = i;
            }
        }
        Game.Instance.Ending = true;
        gam[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        gam[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
        gam[0].transform.GetChild(2).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[AIname].Name + LocalizationManager.Get("win4");
        gam[0].transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
        gam[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");
        gam[0].transform.GetChild(3).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("victory_points");//胜利积分
        for (int i = 0; i < 4; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                gam[0].transform.GetChild(3).GetChild(i + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[i].Name + "--------" + GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                gam[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(true);
            }
            else
            {
                gam[0].transform.GetChild(3).GetChild(i+1).gameObject.SetActive(false);
            }
        }
        gam[0].transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
        gam[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
       
        //计算分数
        int Rounds = Game.Instance.Roundlimit;
        int Score = 0;
        int findWperce = GameManager.Instance.Completefile.GameSettings.Round;
        if (findWperce * 20 / Rounds > 25)
        {
            findWperce = 25;
        }
        else
        {
            findWperce = findWperce * 20 / Rounds;
        }
        gam[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("rounds") + findWperce;
        Score += findWperce;
        //战斗比分
        int AlWPercent = 0;
        if (GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit != 0)
        {
            if (GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        gam[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("fight_score")  + AlWPercent;
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
        {
            case 0:
                AlWPercent = 5;
                break;
            case 1:
                AlWPercent = 10;
                break;
            case 2:
                AlWPercent = 15;
                break;
            case 3:
                AlWPercent = 20;
                break;
            case 4:
                AlWPercent = 25;
                break;
        }
        Score += AlWPercent;
        gam[0].transform.GetChild(3).GetChild(7).GetComponent<Text>().text =LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        gam[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text =LocalizationManager.Get("total_score") +
            Score;//最终分数
        for (int i = 5; i <12; i++)
        {
            gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }
        gam[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        gam[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("Button", false, false, null, GameData.AudioTybe.Sound);
            Quit();
        });
        gam[0].gameObject.SetActive(true);
        GameData.Rankings rd = new GameData.Rankings();
        rd.Name = GameManager.Instance.Completefile.GameSettings.ArchiveName;
        rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
        rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
        rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
        rd.Score = Score;
        win = true;
        GameManager.Instance.GameData.DominateAndHotSeat.Add(rd);
    }
    /// <summary>
    /// 普通模式胜利
    /// </summary>
    public void MultiMOde0Win()
    {
        int AIname = 0;
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            if (GameManager.Instance.Completefile.Playeinfo[i].AI == false && Game.Instance.List[i].City.Count > 0)
            {
                AIname = i;
            }
        }
        Game.Instance.Ending = true;
        gam[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        gam[0].transform.GetChild(1).GetComponent<Text>().text =LocalizationManager.Get("win");
        gam[0].transform.GetChild(2).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[AIname].Name + LocalizationManager.Get("win4");
        for (int i = 0; i < 5; i++)
        {
            gam[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(false);
        }
        gam[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
       
        //计算分数
        int Rounds = Game.Instance.Roundlimit;
        int Score = 0;
        int findWperce = GameManager.Instance.Completefile.GameSettings.Round;
        if (findWperce * 20 / Rounds > 25)
        {
            findWperce = 25;
        }
        else
        {
            findWperce = findWperce * 20 / Rounds;
        }
        gam[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("rounds") + findWperce;
        Score += findWperce;
        //战斗比分
        int AlWPercent = 0;
        if (GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit != 0)
        {
            if (GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[AIname].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[AIname].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        gam[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        switch (GameManager.Instance.Completefile.GameSettings.GameDifficulty)
        {
            case 0:
                AlWPercent = 5;
                break;
            case 1:
                AlWPercent = 10;
                break;
            case 2:
                AlWPercent = 15;
                break;
            case 3:
                AlWPercent = 20;
                break;
            case 4:
                AlWPercent = 25;
                break;
        }
        Score += AlWPercent;
        gam[0].transform.GetChild(3).GetChild(7).GetComponent<Text>().text =LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        gam[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("total_score") +
            Score;//最终分数
        for (int i = 5; i < 12; i++)
        {
            gam[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }
        gam[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        gam[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("Button", false, false, null, GameData.AudioTybe.Sound);
            Quit();
        });
        gam[0].gameObject.SetActive(true);
        GameData.Rankings rd = new GameData.Rankings();
        rd.Name = GameManager.Instance.Completefile.GameSettings.ArchiveName;
        rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
        rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty  + 1));
        rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
        rd.Score = Score;
        win = true;
        Debug.Log(" ss");
        GameManager.Instance.GameData.ConquerAndHotSeat.Add(rd);
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Quit()
    {
        if (GameManager.Instance.SettingsDate.NoviceTeaching == true)
        {
            GameManager.Instance.SettingsDate.NoviceTeaching = false;
            GameManager.Instance.SettingsDate.Wins--;
            GameManager.Instance.SettingsDate.CompleteNewbieGuide = true;
            GameManager.Instance.SaveSettings();
        }
        if (win == true)
        {
            GameManager.Instance.SettingsDate.Wins++;
        }
        if(GameManager.Instance.Completefile.GameSettings.GameTybe == GameData.GameTybe.Single)
        {
            for(int i =0; i < GameManager.Instance.GameData.Archive1.Count; i++)
            {
                if(GameManager.Instance.GameData.Archive1[i].Player == GameManager.Instance.Completefile.GameSettings.Player)
                {
                    GameManager.Instance.GameData.Archive1.RemoveAt(i);
                }
            }
        }
        else
        {
            for (int i = 0; i < GameManager.Instance.GameData.Archive2.Count; i++)
            {
                if (GameManager.Instance.GameData.Archive2[i].Player == GameManager.Instance.Completefile.GameSettings.Player)
                {
                    GameManager.Instance.GameData.Archive2.RemoveAt(i);
                }
            }
        }
        GameManager.Instance.SaveSettings();
        GameManager.Instance.SaveGameData();
        GameManager.Instance.Completefile = null;
        Destroy(GameObject.Find("<Pooling>").gameObject);
        SceneManager.LoadScene("MuenUI");
    }

}
