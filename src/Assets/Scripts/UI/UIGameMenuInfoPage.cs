using TinyTeam.UI;
using UnityEngine;

public class UIGameMenuInfoPage : TTUIPage
{
    public UIGameMenuInfoPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameMenuInfo";
    }
}
