using TinyTeam.UI;
using UnityEngine;

public class UIUnitPage : TTUIPage
{
    public UIUnitPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIUnit";
    }
}
