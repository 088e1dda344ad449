/*
 * Registers the novice popup page by its resource path and logs a marker string after the base
 * hide runs.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class UINovicePage : TTUIPage {
    public UINovicePage() : base(UIType.PopUp, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "Novice/NovicePage"; // 最后不需要 .prefab的扩展名
    }

    public override void Hide()
    {
        base.Hide();
        Debug.Log("cc");
    }
}
