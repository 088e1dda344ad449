using TinyTeam.UI;
using UnityEngine;

public class UIGameTipsPage : TTUIPage
{
    public UIGameTipsPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIGameTips";
    }
}
