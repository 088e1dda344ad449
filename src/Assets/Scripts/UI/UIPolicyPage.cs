using TinyTeam.UI;
using UnityEngine;

public class UIPolicyPage : TTUIPage
{
    public UIPolicyPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIPolicy";
    }
}
