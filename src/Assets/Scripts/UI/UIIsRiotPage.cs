using TinyTeam.UI;
using UnityEngine;

public class UIIsRiotPage : TTUIPage
{
    public UIIsRiotPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIIsRiot";
    }
}
