using TinyTeam.UI;
using UnityEngine;

public class UIGameoverPage : TTUIPage
{
    public UIGameoverPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameover";
    }
}
