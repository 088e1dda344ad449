/*
 * Panel for the selected unit. Refresh with data replaces the cached unit, and Refresh without
 * data redraws the same unit; the Occupy handler relies on this after calling Occupy. Back plays a
 * sound and asks the camera to deselect.
 */
using System.Linq;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选中的单位：名字、生命、剩余行动力、能否攻击、技能与状态，以及占领；数据为 UnitInfo（不带数据时刷新上一个单位）
/// </summary>
public class UIGameUnitPage : TTUIPage
{
    /// <summary>
    /// Null until the first Refresh with data, so that call must come before any Refresh without
    /// data or any Occupy tap.
    /// </summary>
    UnitInfo unit;

    public UIGameUnitPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameUnit";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Occupy/Text").GetComponent<Text>().text = LocalizationManager.Get("occupy");
        transform.Find("Back/Text").GetComponent<Text>().text = LocalizationManager.Get("back");
        transform.Find("Occupy").GetComponent<Button>().onClick.AddListener(() =>
        {
            unit.Occupy();
            Refresh();
        });
        transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            CameraController.Instance.Deselect();
        });
    }

    public override void Refresh()
    {
        if (data != null)
        {
            unit = (UnitInfo)data;
        }
        UnitDate date = unit.Unit;
        // The name key is unit_ plus Camp*4+ID; for example, camp 2 unit 1 gives unit_9. The grade
        // label and number follow.
        transform.Find("Name").GetComponent<Text>().text = LocalizationManager.Get("unit_" + (date.Camp * 4 + date.ID)) + " " + LocalizationManager.Get("grade") + " " + date.Grade;
        transform.Find("HP").GetComponent<Text>().text = LocalizationManager.Get("life") + " " + date.HP + "/" + date.life;
        transform.Find("Moves").GetComponent<Text>().text = LocalizationManager.Get("mobile") + " " + date.MovingForc;
        transform.Find("Attack").GetComponent<Text>().text = LocalizationManager.Get("attack") + " " + date.Attack + ", " + LocalizationManager.Get(date.ISAttack ? "attack_done" : "attack_ready");
        // An empty list shows the localized none; otherwise each skill id becomes skill_<id>, and
        // the names are joined with commas.
        transform.Find("Skills").GetComponent<Text>().text = LocalizationManager.Get("skills") + " "
            + (date.SKill.Count == 0 ? LocalizationManager.Get("none") : string.Join(", ", date.SKill.Select(s => LocalizationManager.Get("skill_" + s))));
        // Each status shows status_<Tybe> followed by its remaining Time.
        transform.Find("Status").GetComponent<Text>().text = LocalizationManager.Get("status") + " "
            + (date.Status.Count == 0 ? LocalizationManager.Get("none") : string.Join(", ", date.Status.Select(s => LocalizationManager.Get("status_" + s.Tybe) + " " + s.Time)));
        // Occupy is offered only for a unit of the current camp that CanOccupy allows.
        transform.Find("Occupy").gameObject.SetActive(date.Camp == GameManager.Instance.CurrentCamp() && unit.CanOccupy());
    }
}
