/*
 * Builds the end-of-match screen. Awake takes the root's first three children as panels and hides
 * them. Refresh then reads the game type, the mode, the round and how many camps still hold
 * cities, and picks one routine. The score-sheet routines fill panels[0] with victory points and a
 * score of three parts, set the shared win flag and add a ranking entry to GameManager's game
 * data. SingleFailure uses panels[1]; SingleAIFailure and transitionAI use panels[2], whose button
 * either resumes play or leads on to SingleMode0Win. The exit buttons of panels[0] and panels[1]
 * call Quit, which settles the win count, drops the finished save, stores data and loads the menu
 * scene.
 */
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
    /// <summary>
    /// Set true by the score-sheet routines when a human is counted as the winner; Quit reads it to
    /// add one to the settings' Wins count, so it must be set before the Quit button is clicked.
    /// </summary>
    public bool win;
    /// <summary>
    /// Filled in Awake from the root's first three children: index 0 is the score sheet, 1 the
    /// failure panel, and 2 the panel shown when one camp is knocked out.
    /// </summary>
    public GameObject[] panels = new GameObject[3];
    /// <summary>
    /// Passes the PopUp, DoNothing and None options to the TTUIPage base and sets uiPath to this
    /// page's view path.
    /// </summary>
    public UIGameEndPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameEnd";
    }
    /// <summary>
    /// 界面打开
    /// </summary>
    public override void Awake(GameObject go)
    {
        // The view must have at least three children in this order; all start hidden so that only
        // the panel chosen in Refresh becomes visible.
        for (int a = 0; a < 3; a++)
        {
            panels[a] = transform.GetChild(a).gameObject;
            panels[a].SetActive(false);
        }
    }
    /// <summary>
    /// 根据对局结果显示结算
    /// </summary>
    public override void Refresh()
    {
        Debug.Log("gb");
        // Clears the knock-out panel's button before any branch runs, so a Continue handler left
        // from an earlier call does not fire again alongside the new one.
        panels[2].transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        // Single games take this branch; every other game type takes the multi-human branch below,
        // whose rankings go into the HotSeat lists.
        if (GameManager.Instance.Completefile.GameSettings.GameTybe == GameData.GameTybe.Single)
        {
            // A Dominate game counts as timed out when Round has passed Roundlimit by one; with a
            // limit of 50, round 51 ends the match on points.
            if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate && GameManager.Instance.Completefile.GameSettings.Round == Game.Instance.Roundlimit+ 1)
            {
                SingleTimeArrival();
            }
            else if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(Game.Instance.Camp)].AI == false)
            {
                Debug.LogError("支配失败");
                AudioManager.Instance.PlayNewSound("gameg", false, false, null, GameData.AudioTybe.Sound);
                SingleFailure();
            }
            else
            {
                // Reached when the current camp belongs to an AI: a counts the camps that still
                // own at least one city.
                int a = 0;
                for (int b = 0; b < Game.Instance.List.Count; b++)
                {
                    if (Game.Instance.List[b].City.Count > 0)
                    {
                        a++;
                    }
                }
                // One camp left with cities means the match is decided, so the knock-out panel
                // leads on to the win screen; otherwise only the AI camp is removed and play goes
                // on.
                if (a== 1)
                {
                    transitionAI();
                }
                else
                {
                    AudioManager.Instance.PlayNewSound("cmapdeose", false, false, null, GameData.AudioTybe.Sound);
                    SingleAIFailure();
                }
            }
        }
        else
        {
            // Same round-limit test as in the single branch, but the points sheet comes from the
            // multi-human routine with four player rows.
            if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate && GameManager.Instance.Completefile.GameSettings.Round == Game.Instance.Roundlimit + 1)
            {
                Multi_UserArrivalTimeArrives();
            }
            else if (GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(Game.Instance.Camp)].AI == false)
            {
                // Counts humans who still hold cities; b indexes both Playeinfo and
                // Game.Instance.List, so both lists must keep players in the same order.
                int a = 0;
                for (int b = 0; b < GameManager.Instance.Completefile.Playeinfo.Count; b++)
                {
                    if (GameManager.Instance.Completefile.Playeinfo[b].AI == false && Game.Instance.List[b].City.Count > 0)
                    {
                        a++;
                    }
                }
                // With more than one human still holding cities the match goes on and only the
                // current camp is knocked out; with one or none left, the game mode picks the win
                // screen.
                if (a >1)
                {
                    AudioManager.Instance.PlayNewSound("cmapdeose", false, false, null, GameData.AudioTybe.Sound);
                    SingleAIFailure();
                }
                else if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate)
                {
                    MultiMode1Win();
                }
                else
                {
                    MultiMode0Win();
                }
            }
            else
            {
                // The current camp is an AI here, so every camp with cities is counted, human or
                // not.
                int a = 0;
                for (int b = 0; b < Game.Instance.List.Count; b++)
                {
                    if (Game.Instance.List[b].City.Count > 0)
                    {
                        a++;
                    }
                }
                // Two or more survivors knock out the current camp without a sound; exactly one
                // opens a win screen; zero leaves every panel hidden.
                if (a >= 2)
                {
                    SingleAIFailure();
                }
                else if (a == 1) {
                    if (GameManager.Instance.Completefile.GameSettings.GameMode == GameData.GameMode.Dominate)
                    {
                        MultiMode1Win();
                    }
                    else
                    {
                        MultiMode0Win();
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
        // Ending is set before the panels are filled, and the button only calls Quit.
        Game.Instance.Ending = true;
        List<int> list = new List<int>();
        int maxPoints = 0;
        win = false;
        int winner = -1;
        // This layout has six player rows, 1 to 6, under child 3; rows past the player count are
        // hidden.
        for (int i = 0; i <6; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                list.Add(GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints);
                // maxPoints starts at 0 and only grows, so it ends as the highest score whenever
                // any score is zero or more.
                if (GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints >= maxPoints)
                {
                    maxPoints = GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                }
                panels[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(true);
            }
            else
            {
                panels[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(false);
            }
        }
        // The comparer never returns 0 and orders larger values first; points 5, 9, 5 sort to 9,
        // 5, 5.
        list.Sort(delegate (int points1, int points2) {
            return points1 > points2 ? -1 : 1;
        });
        List<int> ranked = new List<int>();
        // For each rank a, the first player b whose points match and who is not yet in ranked
        // fills row a+1, so tied players are printed once each and in index order; points [5, 9,
        // 5] put player 1 on row 1, player 0 on row 2 and player 2 on row 3.
        for (int a = 0; a < list.Count; a++)
        {
            for (int b = 0; b < GameManager.Instance.Completefile.Playeinfo.Count; b++)
            {
                if (list[a] == GameManager.Instance.Completefile.Playeinfo[b].VictoryPoints && ranked.Contains(b) == false)
                {
                    ranked.Add(b);
                    if (GameManager.Instance.Completefile.Playeinfo[b].AI == false)
                    {
                        panels[0].transform.GetChild(3).GetChild(a + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[b].Name + "-----------" + GameManager.Instance.Completefile.Playeinfo[b].VictoryPoints;
                    }
                    else
                    {
                        // AI players get the localized "computer" label in brackets after their
                        // name.
                        panels[0].transform.GetChild(3).GetChild(a + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[b].Name + "(" + LocalizationManager.Get("computer") + ")-----------" + GameManager.Instance.Completefile.Playeinfo[b].VictoryPoints;
                    }
                    break;
                }
            }
        }
        // list is rebuilt in player order so its positions match Playeinfo indices again.
        list.Clear();
        for (int i = 0; i < 6; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                list.Add(GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints);
            }
        }
        // Walking from the last index down, winner ends as the lowest index holding maxPoints,
        // while win turns true if any human shares that top score; points [7, 7] with player 1
        // human give winner 0 and win true.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == maxPoints)
            {
                if (GameManager.Instance.Completefile.Playeinfo[i].AI == false)
                {
                    win = true;
                }
                winner = i;
            }
        }
        if(win == true)
        {
            AudioManager.Instance.PlayNewSound("gamev", false, false, null, GameData.AudioTybe.Sound);
            // END[0] is the victory picture and END[1] the defeat picture used in the else branch.
            panels[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
            panels[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
            panels[0].transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("win2");
            panels[0].transform.GetChild(3).GetChild(7).gameObject.SetActive(true);
            panels[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
                                                                                                                         //计算分数
            int Score = 0;
            int AlWPercent = 0;
            int MWPercent = 0;
            // MWPercent keeps the points of the last human in Playeinfo; AlWPercent sums every
            // player's points.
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
            // The victory share above is human points × 50 / all points in integer math, 0 when
            // the total is 0; 30 of 70 points gives 1500 / 70 = 21.
            Score += AlWPercent;
            panels[0].transform.GetChild(3).GetChild(10).GetComponent<Text>().text = LocalizationManager.Get("victory_score_points") + AlWPercent;//胜利分数
            //战斗比分
            AlWPercent = 0;
            // Fight share is kills × 10 / losses, capped at 50, and a full 50 when no unit was
            // lost; 12 kills and 4 losses give 30, 30 kills and 4 losses give 75, capped to 50. It
            // reads winner, the lowest-index top scorer, whose index can differ from the human
            // whose points made the victory share.
            if (GameManager.Instance.Completefile.Playeinfo[winner].lossUnit != 0)
            {
                if (GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit > 50)
                {
                    AlWPercent = 50;
                }
                else
                {
                    AlWPercent = GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit;
                }
            }
            else
            {
                AlWPercent = 50;
            }
            panels[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;//战斗得分比例
            Score += AlWPercent;
            //难度系数
            AlWPercent = 0;
            // Difficulty 0 to 4 adds 5 to 25 in steps of 5 and any other value adds 0, so the
            // total is at most 50 + 50 + 25 = 125.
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
            panels[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("difficult_scores") + AlWPercent;
            //最终分数
            panels[0].transform.GetChild(3).GetChild(13).GetComponent<Text>().text = LocalizationManager.Get("total_score") +
                Score;//最终分数

            // Rows 7 to 13 hold the score breakdown in this layout: 8 heading, 9 difficulty, 10
            // victory share, 11 fight, 13 total.
            for (int i = 7; i < 14; i++)
            {
                panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
            }

            // The label comes from key "difficulty" plus difficulty + 1, so difficulty 0 reads
            // difficulty1; the entry is only added to the list here and is written out in Quit.
            GameData.Rankings rd = new GameData.Rankings();
            rd.Name = GameManager.Instance.Completefile.Playeinfo[winner].Name;
            rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
            rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
            rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
            rd.Score = Score;
            GameManager.Instance.GameData.DominateAndSingle.Add(rd);
        }
        else
        {
            AudioManager.Instance.PlayNewSound("gameg", false, false, null, GameData.AudioTybe.Sound);
            panels[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[1];
            panels[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("failure1");
            panels[0].transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("failure2");
            // On a loss the breakdown rows are hidden while the player rows filled above stay
            // visible.
            for (int i = 7; i < 14; i++)
            {
                panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
            }
        }
        // Shared tail for both outcomes: button and heading labels, the Quit handler, then
        // panels[0] shown and panels[1] hidden.
        panels[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        panels[0].transform.GetChild(3).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("victory_points");//胜利积分
        panels[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        panels[0].SetActive(true);
        panels[1].SetActive(false);
    }
    /// <summary>
    /// 单玩挑战失败（失败了）
    /// </summary>
    public void SingleFailure()
    {
        Game.Instance.Ending = true;
        // The localized text stores line breaks as a backslash followed by n; Replace turns them
        // into real newlines.
        panels[1].transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("failure4").Replace(@"\n","\n");
        panels[1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("continue");
        // The City sprite is picked by camp number, so City needs an entry for every camp.
        panels[1].transform.GetChild(1).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.City[Game.Instance.Camp];
        panels[1].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        // Ending is set above; the only way out of this panel is Quit.
        panels[1].SetActive(true);
    }
    /// <summary>
    /// 单玩胜利版(胜利)
    /// </summary>
    public void SingleMode0Win()
    {
        AudioManager.Instance.PlayNewSound("gamev", false, false, null, GameData.AudioTybe.Sound);
        Debug.LogError("支配胜利");
        // winner ends as the last human index in Playeinfo, or 0 when there is none.
        int winner = 0;
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            if (GameManager.Instance.Completefile.Playeinfo[i].AI == false)
            {
                winner = i;
            }
        }
        Game.Instance.Ending = true;
        panels[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        panels[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
        panels[0].transform.GetChild(2).GetComponent<Text>().text = LocalizationManager.Get("win2");
        // Rows 0 to 6, the heading and six player rows, are hidden; this sheet shows only the
        // score breakdown.
        for (int i = 0; i < 7; i++)
        {
            panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
        }
        panels[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
       
        //计算分数
        int Score = 0;
        int AlWPercent = 0;
        int MWPercent = 0;
        // Same victory share as in SingleTimeArrival: the last human's points × 50 / all points.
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
        panels[0].transform.GetChild(3).GetChild(10).GetComponent<Text>().text = LocalizationManager.Get("victory_score_points") + AlWPercent;//胜利分数
        //战斗比分
        AlWPercent = 0;
        // Fight share for winner, capped at 50, and 50 when no unit was lost.
        if (GameManager.Instance.Completefile.Playeinfo[winner].lossUnit != 0)
        {
            if(GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        panels[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;//战斗得分比例
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        // Difficulty table 0 to 4 giving 5 to 25, 0 for any other value.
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
        panels[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        panels[0].transform.GetChild(3).GetChild(13).GetComponent<Text>().text= LocalizationManager.Get("total_score")+
            Score;//最终分数

        for (int i = 7; i < 14; i++)
        {
            panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }


        panels[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        panels[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        // Entries go to ConquerAndSingle only outside the tutorial, so a tutorial win is not
        // ranked.
        if (GameManager.Instance.SettingsDate.NoviceTeaching == false)
        {
            GameData.Rankings rd = new GameData.Rankings();
            rd.Name = GameManager.Instance.Completefile.Playeinfo[winner].Name;
            rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
            rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
            rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
            rd.Score = Score;
            GameManager.Instance.GameData.ConquerAndSingle.Add(rd);
        }
       
        // win is set here, so Quit counts this game; in the tutorial Quit's decrement cancels that
        // out.
        win = true;
        panels[0].SetActive(true);
        panels[1].SetActive(false);

    }
    /// <summary>
    /// 对战电脑获胜
    /// </summary>
    public void SingleAIFailure()
    {
        // up stays false while the panel is open; the Continue handler sets it back to true.
        GameAI.Instance.up = false;
        // The title joins the camp's name key, "camp_" plus the camp number, with the failure5
        // text.
        panels[2].transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("camp_" + Game.Instance.Camp) + LocalizationManager.Get("failure5");
        panels[2].transform.GetChild(1).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.City[Game.Instance.Camp];
        panels[2].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("continue");
        panels[2].transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        // On Continue: remove the current camp from the game, restore up and clear STOP so play
        // resumes, then hide the panel and the page; Ending is never set on this path.
        panels[2].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Game.Instance.DestroyPlayer(Game.Instance.Camp);
            GameAI.Instance.up = true;
            Game.Instance.STOP = false;
            panels[2].SetActive(false);
            Hide();
        });
        panels[2].SetActive(true);
      

    }
    /// <summary>
    /// 过渡给ai
    /// </summary>
    public void transitionAI()
    {
        // Unlike SingleAIFailure, Ending is set and GameAI's up is left unchanged, since the match
        // is over.
        Game.Instance.Ending = true;
        panels[2].transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("camp_" + Game.Instance.Camp) + LocalizationManager.Get("failure5");
        panels[2].transform.GetChild(1).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.City[Game.Instance.Camp];
        panels[2].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("continue");
        panels[2].transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        // Continue removes the beaten camp and then opens the win screen through SingleMode0Win,
        // which fills panels[0].
        panels[2].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            Game.Instance.DestroyPlayer(Game.Instance.Camp);
            panels[2].SetActive(false);
            SingleMode0Win();
        });
        panels[2].SetActive(true);
    }
    /// <summary>
    /// 多人达到回合上限
    /// </summary>
    public void Multi_UserArrivalTimeArrives()
    {
        Game.Instance.Ending = true;
        List<int> list = new List<int>();
        int maxPoints = 0;
        int winner = -1;
        // This layout has four player rows, 1 to 4, filled in player order and not sorted.
        for (int i = 0; i <4; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                list.Add(GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints);
                // Strict > from a start of 0; with the downward loop below, winner is the lowest
                // index with the top score, so points [4, 9, 9] give winner 1.
                if (GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints > maxPoints)
                {
                    maxPoints = GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                }
                panels[0].transform.GetChild(3).GetChild(i + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[i].Name + "--------" + GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                panels[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(true);
            }
            else
            {
                panels[0].transform.GetChild(3).GetChild(i+1).gameObject.SetActive(false);
            }
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == maxPoints)
            {
                winner = i;
            }
        }
        panels[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        panels[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
        // The subtitle names the winner, human or AI, followed by the win4 text.
        panels[0].transform.GetChild(2).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[winner].Name+ LocalizationManager.Get("win4");
        panels[0].transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
        panels[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
        panels[0].transform.GetChild(3).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("victory_points");//胜利积分
        //计算分数
        int Score = 0;
        int AlWPercent = 0;
        int MWPercent = 0;
        // The victory share uses the winner's own points, found by comparing each entry with
        // Playeinfo[winner]; a winner with 9 of 22 points gets 450 / 22 = 20.
        foreach (GameData.Playeinfo a in GameManager.Instance.Completefile.Playeinfo)
        {
            if (a == GameManager.Instance.Completefile.Playeinfo[winner])
            {
                MWPercent = a.VictoryPoints;
            }
            AlWPercent += a.VictoryPoints;
        }
        //胜利得分比例
        AlWPercent = AlWPercent == 0 ? 0 : MWPercent * 50 / AlWPercent;
        Score += AlWPercent;
        panels[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("victory_score_points") + AlWPercent;//胜利分数
        //战斗比分
        AlWPercent = 0;
        // Fight share for winner: kills × 10 / losses, capped at 50, and 50 when no unit was lost.
        if (GameManager.Instance.Completefile.Playeinfo[winner].lossUnit != 0)
        {
            if (GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        panels[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;//战斗得分比例
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        // Difficulty 0 to 4 gives 5 to 25; other values give 0.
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
        panels[0].transform.GetChild(3).GetChild(7).GetComponent<Text>().text = LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        panels[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("total_score") +
            Score;//最终分数

        // Rows 5 to 11 in this layout: 6 heading, 7 difficulty, 8 victory share, 9 fight, 11
        // total.
        for (int i = 5; i < 12; i++)
        {
            panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }

        // Only a human winner records a ranking and sets win; an AI winner still gets the sheet,
        // but Quit adds no win.
        if (GameManager.Instance.Completefile.Playeinfo[winner].AI == false)
        {
            GameData.Rankings rd = new GameData.Rankings();
            // The ranking name is the save's ArchiveName, not a player name.
            rd.Name = GameManager.Instance.Completefile.GameSettings.ArchiveName;
            rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
            rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty + 1));
            rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
            rd.Score = Score;
            win = true;
            GameManager.Instance.GameData.DominateAndHotSeat.Add(rd);
        }
        panels[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        panels[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Quit();
        });
        panels[0].SetActive(true);
    }
    /// <summary>
    /// 支配胜利
    /// </summary>
    public void MultiMode1Win()
    {
        // winner is the last human in Playeinfo that still holds cities, looked up in
        // Game.Instance.List at the same index, or 0 when none does.
        int winner = 0;
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            if (GameManager.Instance.Completefile.Playeinfo[i].AI == false && Game.Instance.List[i].City.Count > 0)
            {
                winner = i;
            }
        }
        Game.Instance.Ending = true;
        panels[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        panels[0].transform.GetChild(1).GetComponent<Text>().text = LocalizationManager.Get("win1");
        panels[0].transform.GetChild(2).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[winner].Name + LocalizationManager.Get("win4");
        panels[0].transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
        panels[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");
        panels[0].transform.GetChild(3).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("victory_points");//胜利积分
        // Player rows 1 to 4 show name and victory points in player order; unused rows are hidden.
        for (int i = 0; i < 4; i++)
        {
            if (i <= GameManager.Instance.Completefile.Playeinfo.Count - 1)
            {
                panels[0].transform.GetChild(3).GetChild(i + 1).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[i].Name + "--------" + GameManager.Instance.Completefile.Playeinfo[i].VictoryPoints;
                panels[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(true);
            }
            else
            {
                panels[0].transform.GetChild(3).GetChild(i+1).gameObject.SetActive(false);
            }
        }
        panels[0].transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
        panels[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
       
        //计算分数
        int Rounds = Game.Instance.Roundlimit;
        int Score = 0;
        int findWperce = GameManager.Instance.Completefile.GameSettings.Round;
        // In this routine a round share takes the place of the victory share: Round × 20 /
        // Roundlimit, capped at 25, so Roundlimit must not be 0; round 15 of 40 gives 300 / 40 =
        // 7, and round 60 of 40 gives 30, capped to 25.
        if (findWperce * 20 / Rounds > 25)
        {
            findWperce = 25;
        }
        else
        {
            findWperce = findWperce * 20 / Rounds;
        }
        // Row 8 shows the round share in the slot that the points routine uses for the victory
        // share.
        panels[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("rounds") + findWperce;
        Score += findWperce;
        //战斗比分
        int AlWPercent = 0;
        // Fight share for winner: kills × 10 / losses, capped at 50, and 50 when no unit was lost.
        if (GameManager.Instance.Completefile.Playeinfo[winner].lossUnit != 0)
        {
            if (GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        panels[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("fight_score")  + AlWPercent;
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        // Difficulty 0 to 4 gives 5 to 25; other values give 0.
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
        panels[0].transform.GetChild(3).GetChild(7).GetComponent<Text>().text =LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        panels[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text =LocalizationManager.Get("total_score") +
            Score;//最终分数
        for (int i = 5; i <12; i++)
        {
            panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }
        panels[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        // This button also plays the Button sound before Quit.
        panels[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("Button", false, false, null, GameData.AudioTybe.Sound);
            Quit();
        });
        panels[0].SetActive(true);
        // The ranking goes into DominateAndHotSeat and win is set whoever winner is.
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
    public void MultiMode0Win()
    {
        // Same winner choice as MultiMode1Win: the last human that still holds cities, or 0.
        int winner = 0;
        for (int i = 0; i < GameManager.Instance.Completefile.Playeinfo.Count; i++)
        {
            if (GameManager.Instance.Completefile.Playeinfo[i].AI == false && Game.Instance.List[i].City.Count > 0)
            {
                winner = i;
            }
        }
        Game.Instance.Ending = true;
        panels[0].transform.GetChild(0).GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[0];
        // Uses the key "win" for the title where the other sheets use "win1".
        panels[0].transform.GetChild(1).GetComponent<Text>().text =LocalizationManager.Get("win");
        panels[0].transform.GetChild(2).GetComponent<Text>().text = GameManager.Instance.Completefile.Playeinfo[winner].Name + LocalizationManager.Get("win4");
        // Hides rows 1 to 5; the loop further down turns row 5 back on, so only the four player
        // rows stay hidden.
        for (int i = 0; i < 5; i++)
        {
            panels[0].transform.GetChild(3).GetChild(i + 1).gameObject.SetActive(false);
        }
        panels[0].transform.GetChild(3).GetChild(6).GetComponent<Text>().text = LocalizationManager.Get("victory_score");//胜利分数
       
        //计算分数
        int Rounds = Game.Instance.Roundlimit;
        int Score = 0;
        int findWperce = GameManager.Instance.Completefile.GameSettings.Round;
        // Round share: Round × 20 / Roundlimit, capped at 25; round 20 of 50 gives 400 / 50 = 8.
        if (findWperce * 20 / Rounds > 25)
        {
            findWperce = 25;
        }
        else
        {
            findWperce = findWperce * 20 / Rounds;
        }
        panels[0].transform.GetChild(3).GetChild(8).GetComponent<Text>().text = LocalizationManager.Get("rounds") + findWperce;
        Score += findWperce;
        //战斗比分
        int AlWPercent = 0;
        // Fight share for winner: kills × 10 / losses, capped at 50, and 50 when no unit was lost.
        if (GameManager.Instance.Completefile.Playeinfo[winner].lossUnit != 0)
        {
            if (GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit > 50)
            {
                AlWPercent = 50;
            }
            else
            {
                AlWPercent = GameManager.Instance.Completefile.Playeinfo[winner].AnnihilatedUnit * 10 / GameManager.Instance.Completefile.Playeinfo[winner].lossUnit;
            }
        }
        else
        {
            AlWPercent = 50;
        }
        panels[0].transform.GetChild(3).GetChild(9).GetComponent<Text>().text = LocalizationManager.Get("fight_score") + AlWPercent;
        Score += AlWPercent;
        //难度系数
        AlWPercent = 0;
        // Difficulty 0 to 4 gives 5 to 25; other values give 0.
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
        panels[0].transform.GetChild(3).GetChild(7).GetComponent<Text>().text =LocalizationManager.Get("difficult_scores") + AlWPercent;
        //最终分数
        panels[0].transform.GetChild(3).GetChild(11).GetComponent<Text>().text = LocalizationManager.Get("total_score") +
            Score;//最终分数
        for (int i = 5; i < 12; i++)
        {
            panels[0].transform.GetChild(3).GetChild(i).gameObject.SetActive(true);
        }
        panels[0].transform.GetChild(4).GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("main_menu");
        panels[0].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.PlayNewSound("Button", false, false, null, GameData.AudioTybe.Sound);
            Quit();
        });
        panels[0].SetActive(true);
        GameData.Rankings rd = new GameData.Rankings();
        rd.Name = GameManager.Instance.Completefile.GameSettings.ArchiveName;
        rd.Rounds = GameManager.Instance.Completefile.GameSettings.Round;
        rd.Defficulty = LocalizationManager.Get("difficulty" + (GameManager.Instance.Completefile.GameSettings.GameDifficulty  + 1));
        rd.TheNumberOf = GameManager.Instance.Completefile.GameSettings.NumberOfCamps;
        rd.Score = Score;
        win = true;
        Debug.Log(" ss");
        // This mode's rankings go to ConquerAndHotSeat, the Dominate routines' to
        // DominateAndHotSeat.
        GameManager.Instance.GameData.ConquerAndHotSeat.Add(rd);
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Quit()
    {
        // A tutorial game clears the tutorial flag, marks the guide complete and takes one off
        // Wins; if win is set, the next step adds it back, so Wins 3 stays 3 after a tutorial win
        // and drops to 2 after a tutorial loss.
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
        // The finished game's save is removed from Archive1 for single games or Archive2
        // otherwise, matched on GameSettings.Player; this reads Completefile, which is cleared
        // further down.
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
        // Settings and game data are saved after the archive removal and the ranking entries, so
        // both reach storage before Completefile is set to null.
        GameManager.Instance.SaveSettings();
        GameManager.Instance.SaveGameData();
        GameManager.Instance.Completefile = null;
        // GameObject.Find must return the "<Pooling>" object, since .gameObject is read on the
        // result before it is destroyed; then the MuenUI scene is loaded.
        Destroy(GameObject.Find("<Pooling>").gameObject);
        SceneManager.LoadScene("MuenUI");
    }

}
