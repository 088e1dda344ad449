using TinyTeam.UI;
using UnityEngine;

public class UIGameCityPage : TTUIPage
{
    public UIGameCityPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameCity";
    }
}
