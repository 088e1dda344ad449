using TinyTeam.UI;
using UnityEngine;

public class UIRecoveryPage : TTUIPage
{
    public UIRecoveryPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIRecovery";
    }
}
