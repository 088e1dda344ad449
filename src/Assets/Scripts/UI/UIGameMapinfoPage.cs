using TinyTeam.UI;
using UnityEngine;

public class UIGameMapinfoPage : TTUIPage
{
    public UIGameMapinfoPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameMapinfo";
    }
}
