/*
 * Runs a fixed chain of tutorial steps on one popup page, driven by a single Click button that is
 * moved and rebound after each press. Active binds the first step, and each step's handler calls
 * the next method (training, training1, Next, GameTips). Each of those methods first clears
 * Click's listeners, so one press advances exactly one step. Along the way the chain opens the
 * first city's page, the first unit entry's page and the tips page, then advances the game and
 * hides the page. Refresh separately binds a camera-move step, either on Button or on a temporary
 * button.
 */
using System;
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class UINoviceIntroducePage : TTUIPage{
    public Text text;
    public Button Click;
    public Button Button;
    /// <summary>
    /// Unit data taken from the first UIUnitInfo under NormalRoot; the training and training1
    /// handlers write it and pass it to the unit page and to GameUI.
    /// </summary>
    GameData.InitUnit initUnit;
    public UINoviceIntroducePage() : base(UIType.PopUp, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "Novice/IntroducePage"; // 最后不需要 .prefab的扩展名
    }

    public override void Active()
    {
        // text and Button are also used by Refresh, so Refresh depends on Active having assigned
        // them first.
        text = transform.Find("Text/Text").GetComponent<Text>();
        // Localized strings store line breaks as a backslash followed by n; Replace turns that
        // pair into a real newline.
        text.text = LocalizationManager.Get("guidance_4").Replace("\\n", "\n");
        Click = transform.Find("Click").GetComponent<Button>();
        Button = transform.Find("Text/Button").GetComponent<Button>();
        if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
        {
            transform.Find("Click2").GetComponent<RectTransform>().anchoredPosition = new Vector2(106, 720);
        }
        Click.onClick.AddListener(() =>
        {
            // Clearing listeners first stops a second press from repeating this step before
            // training rebinds Click.
            Click.onClick.RemoveAllListeners();
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            TTUIPage.ClosePage<UIGameMenuPage>();
            // Assumes the first player entry owns at least one city; indexing an empty collection
            // throws here.
            CameraController.Instance.Selected = Game.Instance.List[0].City[0].gameObject;
            TTUIPage.ShowPage<UIGameCityPage>(Game.Instance.List[0].City[0].GetComponent<CityInfo>());
            // Click's anchored position depends on the device layout flag; for example, y is -615
            // on non-full-screen devices and -563 otherwise, and x stays at -280.
            if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-280, -615);
            }
            else
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-280, -563);
            }
            Click.GetComponent<Animation>().CrossFade("Scale2", 0);
            training();
        });
    }

    /// <summary>
    /// With no data, the step is bound to Button. With any data, it moves to a Button added to
    /// child 1, and raycasts on child 3's graphics are switched off so they stop intercepting
    /// pointer events.
    /// </summary>
    public override void Refresh()
    {
        if (data == null)
        {
            Button.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("Ok_Recover");
            Button.onClick.AddListener(() =>
            {
                transform.Find("Click2").gameObject.SetActive(false);
                AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                CameraController.Instance.CameraMobile(2);
                text.text = LocalizationManager.Get("guidance_6");
                transform.Find("Text").GetComponent<Animation>().Play("Moveup");
                // The policy and putup pages clear Wait1 again when their final Button is pressed.
                CameraController.Instance.Wait1 = true;
            });
        }
        else
        {
            transform.GetChild(3).GetChild(0).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(3).GetChild(2).GetComponent<LinkImageText>().raycastTarget = false;
            transform.GetChild(3).GetChild(2).GetChild(0).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(3).GetChild(3).GetComponent<Image>().raycastTarget = false;
            transform.GetChild(1).GetOrAddComponent<Button>().onClick.AddListener(() =>
            {
                // Destroying the added Button and restoring every raycast target returns the
                // children to their pre-Refresh state before the same step as the null branch
                // runs.
                Destroy(transform.GetChild(1).GetComponent<Button>());
                transform.GetChild(3).GetChild(0).GetComponent<Image>().raycastTarget = true;
                transform.GetChild(3).GetChild(2).GetComponent<LinkImageText>().raycastTarget = true;
                transform.GetChild(3).GetChild(2).GetChild(0).GetComponent<Image>().raycastTarget = true;
                transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<Image>().raycastTarget = true;
                transform.GetChild(3).GetChild(3).GetComponent<Image>().raycastTarget = true;
                transform.Find("Click2").gameObject.SetActive(false);
                AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                CameraController.Instance.CameraMobile(2);
                text.text = LocalizationManager.Get("guidance_6");
                transform.Find("Text").GetComponent<Animation>().Play("Moveup");
                CameraController.Instance.Wait1 = true;
            });
        }
    }

    public void training()
    {
        text.text = LocalizationManager.Get("guidance_6").Replace("\\n", "\n");
        Click.onClick.RemoveAllListeners();
        Click.onClick.AddListener(() =>
        {
            Click.GetComponent<Animation>().Play("Scale1");
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            transform.Find("Text").gameObject.SetActive(false);
            // Takes the first UIUnitInfo under the grandparent's NormalRoot child. This throws if
            // NormalRoot is missing or holds none. training1 looks up the same entry again instead
            // of reusing this field.
            initUnit = transform.parent.parent.Find("NormalRoot").GetComponentsInChildren<UIUnitInfo>()[0].InitUnit;
            TTUIPage.ShowPage<UIUnitPage>(initUnit);
            // Click's sprite alternates between index 3 here and index 2 in training1.
            Click.GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[3];
            Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60);
            training1();
        });
    }

    public void training1()
    {
        Click.onClick.RemoveAllListeners();
        Click.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            initUnit = transform.parent.parent.Find("NormalRoot").GetComponentsInChildren<UIUnitInfo>()[0].InitUnit;
            GameUI.Instance.OnUiInitUnit(initUnit);
            Click.GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[2];
            if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(283, -631);
            }
            else
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(283, -550);
            }
            Click.GetComponent<Animation>().CrossFade("Scale2", 0);
            Next();
        });
    }

    public void Next()
    {
        transform.Find("Text").gameObject.SetActive(true);
        text.text = LocalizationManager.Get("guidance_7");
        Click.onClick.RemoveAllListeners();
        Click.onClick.AddListener(() =>
        {
            Click.GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[3];
            text.text = LocalizationManager.Get("guidance_21");
            if (GameManager.Instance.iPhone == GameData.IPhone.Non_Full_Screen)
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-213, -673);
            }
            else
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(-213, -588);
            }
            TTUIPage.ShowPage<UIGameTipsPage>();
            GameTips();
        });
    }

    public void GameTips()
    {
        Click.onClick.RemoveAllListeners();
        Click.onClick.AddListener(() =>
        {
            Click.GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[2];
            transform.Find("Text").gameObject.SetActive(false);
            // Click is deactivated rather than unbound, so its last listener stays attached but
            // can no longer be pressed.
            Click.gameObject.SetActive(false);
            TTUIPage.ClosePage<UIGameTipsPage>();
            // OnNext runs after the tips page closes and before this page hides.
            Game.Instance.OnNext();

            Hide();
        });
    }
}
