using TinyTeam.UI;
using UnityEngine;

public class UIDominatePromptPage : TTUIPage
{
    public UIDominatePromptPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIDominatePrompt";
    }
}
