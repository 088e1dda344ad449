/*
 * Guides the player through selecting the unit at (5, 6), opening the city on that tile and
 * starting a building, then exposes Button to close the tutorial. Awake shows the game menu and
 * binds Click's first press. Click2 rebinds Click three more times, nesting each next step inside
 * the previous handler, and also binds Button. The building data captured on the third press is
 * reused on the fourth, where NoviceEnd runs. When data is boxed true, Refresh adds a closing
 * button to child 0.
 */
using System;
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class UINoviceputupPage : TTUIPage {
    public Text text;
    public Button Click;
    public Button Button;
    public UINoviceputupPage() : base(UIType.PopUp, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = "Novice/NoviceputupPage"; // 最后不需要 .prefab的扩展名
    }

    public override void Awake(GameObject go)
    {
        text = transform.Find("Text/Text").GetComponent<Text>();
        text.text = LocalizationManager.Get("guidance_16").Replace("\\n", "\n");
        Click = transform.Find("Click").GetComponent<Button>();
        Button = transform.Find("Text/Button").GetComponent<Button>();
        TTUIPage.ShowPage<UIGameMenuPage>();
        TTUIPage.ClosePage<UIGameCityPage>();
        Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(181, 82);
        Click.onClick.AddListener(() =>
        {
            text.text = LocalizationManager.Get("guidance_17");
            CameraController.Instance.stratification = GameData.Stratification.Unit;
            TTUIPage.ClosePage<UIGameMenuPage>();
            TTUIPage.ClosePage<UIGameMapinfoPage>();
            TTUIPage.ClosePage<UIGameCityPage>();
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            // Only a tile at x 5, y 6 opens the unit page and becomes selected. If none matches,
            // nothing is shown, yet Click2 still runs. Every tile position is also logged.
            foreach (Tile tile in Game.Instance.List[0].Unit)
            {
                Debug.Log(tile.Position);
                if (tile.Position.x == 5)
                {
                    if (tile.Position.y == 6)
                    {
                        TTUIPage.ShowPage<UIGameUnitPage>(tile.UnitInfo);
                        CameraController.Instance.Selected = tile.gameObject;
                    }
                }
            }

            Click2();
        });
        Button.gameObject.SetActive(false);
    }

    public void Click2()
    {
        Click.onClick.RemoveAllListeners();
        Click.onClick.AddListener(() =>
        {
            // Scans every city of the first player for the one at (5, 6, 0), the same coordinates
            // as the unit chosen on the previous press.
            for (int i = 0; i < Game.Instance.List[0].City.Count; i++)
            {
                if (Game.Instance.List[0].City[i].Position == new Vector3(5, 6, 0))
                {
                    TTUIPage.ShowPage<UIGameCityPage>(Game.Instance.List[0].City[i].GetComponent<CityInfo>());
                    TTUIPage.ClosePage<UIGameUnitPage>();
                    TTUIPage.ClosePage<UIGameMenuPage>();
                    AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                    TTUIPage.ShowPage<UIGameCityPage>(Game.Instance.List[0].City[i].GetComponent<CityInfo>());
                    CameraController.Instance.Selected = Game.Instance.List[0].City[i].gameObject;
                    // stratification moves from Unit, set on the previous press, to IsUnit once
                    // the city is selected.
                    CameraController.Instance.stratification = GameData.Stratification.IsUnit;
                }
            }
            text.text = LocalizationManager.Get("guidance_18").Replace("\\n", "\n");
            Click.GetComponent<Animation>().CrossFade("Scale2", 0);
            // This step tests for the Default layout rather than Non_Full_Screen, so every
            // non-Default device gets (94, -609).
            if (GameManager.Instance.iPhone == GameData.IPhone.Default)
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(90, -567);
            }
            else
            {
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(94, -609);
            }
            Click.onClick.RemoveAllListeners();
            Click.onClick.AddListener(() =>
            {
                Click.GetComponent<Animation>().CrossFade("Scale1", 0);
                text.text = LocalizationManager.Get("guidance_19").Replace("\\n", "\n");
                // Ini is captured by both nested handlers, so the building page here and
                // OnUiInitBuilding on the next press use the same first BuildingInfo entry. The
                // lookup throws if NormalRoot holds none.
                var Ini = transform.parent.parent.Find("NormalRoot").GetComponentsInChildren<BuildingInfo>()[0].InitBuilding;
                TTUIPage.ShowPage<UIBuildingPage>(Ini);
                Click.GetComponent<Image>().sprite = GameHelper.Instance.GameSprites.UI.END[3];
                Click.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
                transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -476);
                Click.onClick.RemoveAllListeners();
                Click.onClick.AddListener(() =>
                {
                    text.text = LocalizationManager.Get("guidance_20").Replace("\\n", "\n");
                    // Hiding Click and clearing its listeners ends the Click chain; only Button is
                    // left to close the page.
                    Click.gameObject.SetActive(false);

                    Click.onClick.RemoveAllListeners();
                    GameUI.Instance.OnUiInitBuilding(Ini);

                    transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 340);
                    Button.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("Ok_Recover");
                    Button.gameObject.SetActive(true);
                    CameraController.Instance.NoviceEnd();

                });

            });
            // Button's listener is added on the second press while Button is still hidden, and it
            // becomes usable once the final step shows it.
            Button.onClick.AddListener(() =>
            {
                CameraController.Instance.Wait1 = false;
                Hide();
            });

        });
    }

    public override void Refresh()
    {
        if (data != null)
        {
            // When data is not null it must be a boxed bool, otherwise the cast throws; false
            // leaves the page unchanged.
            if ((bool)data == true)
            {
                transform.GetChild(2).GetChild(0).GetComponent<Image>().raycastTarget = false;
                transform.GetChild(2).GetChild(1).GetComponent<Image>().raycastTarget = false;
                transform.GetChild(2).GetChild(2).GetComponent<Text>().raycastTarget = false;
                transform.GetChild(2).GetChild(3).GetComponent<Image>().raycastTarget = false;
                transform.GetChild(0).GetOrAddComponent<Button>().onClick.AddListener(() =>
                {
                    Hide();
                });
            }
        }
    }
}
