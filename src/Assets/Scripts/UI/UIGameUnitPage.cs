using TinyTeam.UI;
using UnityEngine;

public class UIGameUnitPage : TTUIPage
{
    public UIGameUnitPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameUnit";
    }
}
