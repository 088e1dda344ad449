/*
 * Walks the player through the policy screen in three Click presses, then exposes Button to close
 * the tutorial. Awake closes the game menus, opens UIPolicyPage and binds the first press. Unlock
 * then rebinds Click twice, granting the first skill along the way, and its last handler calls
 * PolicyEnd. Button's handler clears Wait1, hides the page and calls initNextui. For any non-null
 * data, Refresh instead adds a closing button to child 0.
 */
using System;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class UINovicePolicyPage : TTUIPage
{
    public Text text;
    public Button Click;
    public Button Button;
    public UINovicePolicyPage() : base(UIType.PopUp, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "Novice/NovicePolicyPage"; // 最后不需要 .prefab的扩展名
    }

    public override void Awake(GameObject go)
    {
        text = transform.Find("Text/Text").GetComponent<Text>();
        Click = transform.Find("Click").GetComponent<Button>();
        Button = transform.Find("Text/Button").GetComponent<Button>();
        TTUIPage.ClosePage<UIGameMenuInfoPage>();
        TTUIPage.ClosePage<UIGameMenuPage>();
        TTUIPage.ShowPage<UIPolicyPage>();
        text.text = LocalizationManager.Get("guidance_12");
        // The default position is set here and then overwritten below on non-full-screen devices.
        Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 40);
        Click.onClick.AddListener(() =>
        {
            // Unlock replaces this listener, so the policy page is reopened with -1 only once.
            TTUIPage.ShowPage<UIPolicyPage>(-1);
            Unlock();
        });
        Button.onClick.AddListener(() =>
        {
            CameraController.Instance.Wait1 = false;
            Hide();
            CameraController.Instance.initNextui();

        });
        Button.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("Ok_Recover");
        // Button stays hidden until the last Click step in Unlock shows it, so the tutorial cannot
        // be closed from it earlier.
        Button.gameObject.SetActive(false);
        if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
        {
            Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 77);
        }
    }

    public void Unlock()
    {
        text.text = LocalizationManager.Get("guidance_13");
        transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 300);
        if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
        {
            Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-123, 99);
        }
        else
        {
            Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-123, -34);
        }
        Click.onClick.RemoveAllListeners();
        Click.onClick.AddListener(() =>
        {
            // Writes directly into the first player's skill tree, leaving zero unassigned points
            // and setting the first Skil_1 entry to true. The policy page is then shown again with
            // that state.
            GameManager.Instance.Completefile.Playeinfo[0].SkillTree.NotAssigned = 0;
            GameManager.Instance.Completefile.Playeinfo[0].SkillTree.Skil_1[0] = true;
            TTUIPage.ShowPage<UIPolicyPage>();
            transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 52);
            text.text = LocalizationManager.Get("guidance_14");
            if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-271, 720);
            }
            else
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-271, 576);
            }
            Click.onClick.RemoveAllListeners();
            Click.onClick.AddListener(() =>
            {
                TTUIPage.ClosePage<UIPolicyPage>();
                transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 340);
                text.text = LocalizationManager.Get("guidance_15").Replace("\\n", "\n");
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(181, 91);
                Button.gameObject.SetActive(true);
                CameraController.Instance.PolicyEnd();

            });
        });
    }

    public override void Refresh()
    {
        // Any non-null data takes a shortcut. Child 0 gets a button that hides the page and calls
        // initNextui, and raycasts on child 1 and on child 2's children are switched off so they
        // stop catching pointer events.
        if (data != null)
        {
            transform.GetChild(0).GetOrAddComponent<Button>().onClick.AddListener(() =>
            {
                Hide();
                CameraController.Instance.initNextui();
            });
            transform.GetChild(1).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(2).GetChild(0).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(2).GetChild(1).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(2).GetChild(2).GetComponent<Text>().raycastTarget = false;
            transform.GetChild(2).GetChild(3).GetComponent<Image>().raycastTarget = false;
        }
    }
}
