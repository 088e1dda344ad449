/*
 * Holds camp sprites that other pages read from the main camera's MuenUI, and shows the main page
 * when the scene starts.
 */
using System;
using TinyTeam.UI;
using UnityEngine;

[Serializable]
public class MuenUISprites
{
    //各阵营的头像
    public Sprite[] PlayerCampSprite;
}

/// <summary>
/// 主菜单场景，挂在主摄像机上
/// </summary>
public class MuenUI : MonoBehaviour
{
    public MuenUISprites MuenUISprites;

    void Start()
    {
        TTUIPage.ShowPage<UIMainPage>();
    }
}
