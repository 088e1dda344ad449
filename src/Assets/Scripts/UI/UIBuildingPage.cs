using TinyTeam.UI;
using UnityEngine;

public class UIBuildingPage : TTUIPage
{
    public UIBuildingPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIBuilding";
    }
}
