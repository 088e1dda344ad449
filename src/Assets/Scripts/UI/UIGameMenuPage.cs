using TinyTeam.UI;
using UnityEngine;

public class UIGameMenuPage : TTUIPage
{
    public UIGameMenuPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameMenu";
    }
}
