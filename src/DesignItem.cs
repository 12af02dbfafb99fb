/*
 * Shows one store design template as a toggle card, with a preview image downloaded from the
 * theme's url. InitItem stores the theme and starts the download. On success the texture goes to
 * the RawImage and RegistrationEvents is told the load finished; on an error or a null texture, a
 * connection-lost popup is shown and the same url is requested again. OnChooseChanged swaps the
 * label and sprites, tells RegistrationEvents and analytics only while _affectUpdate is set, and
 * asks any DesignTemplatePopup in the scene to Operate. A click is forwarded only by the card that
 * is last among its siblings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;

public class DesignItem : MonoBehaviour
{
    public Toggle chooseToggle;
    public Text toggleLabel;
    public RawImage RawImage;

    public Image foregroundImage;
    public Image backgroundBtnImage;
    public Image checkmarkImage;

    public Sprite violateFrgSpr;
    public Sprite blueFrgSpr;
    public Sprite violateBtnSpr;
    public Sprite blueBtnSpr;
    public Sprite addMarkSpr;
    public Sprite checkMarkSpr;

    private RectTransform _rectTransform;
    private BaseRefBookResponse.ThemesWp _themeWp;
    private bool _isChoosen;
    /// <summary>
    /// False before InitItem runs and while SetChoosen changes the toggle, so those changes skip
    /// the event and analytics calls.
    /// </summary>
    private bool _affectUpdate;
    private float height;
    // Use this for initialization
    void Start()
    {
        _rectTransform = GetComponent<RectTransform>();
    }

    public void InitItem(BaseRefBookResponse.ThemesWp themeWp, float height)
    {
        this.height = height;
        _themeWp = themeWp;
        LoadImageByURL(themeWp.url);
        _affectUpdate = true;
    }

    public void SetChoosen(bool isChoosed)
    {
        // Setting isOn can raise the toggle's value-changed callback during the assignment, so the
        // flag is lowered around it to keep a change made in code from being reported as a user
        // choice.
        _affectUpdate = false;
        chooseToggle.isOn = isChoosed;
        _affectUpdate = true;
    }
    

    public void OnItemClick()
    {
        // Only the item whose transform is the last child of its parent forwards the click, e.g.
        // with 5 siblings only the one at index 4 does; clicks on the others do nothing here.
        if (_rectTransform.GetSiblingIndex() == _rectTransform.parent.childCount - 1)
        {
            RegistrationEvents.Instance.OnDesignItemClick(_themeWp, RawImage.texture, _isChoosen);
        }
    }

    public void OnChooseChanged(bool isChoosen)
    {
        _isChoosen = isChoosen;
        // The label reads as chosen or choose in the current localization, and the three sprites
        // switch between the blue and violet sets.
        toggleLabel.text = isChoosen ? I2.Loc.ScriptLocalization.button_choose_store_template_chosen : I2.Loc.ScriptLocalization.button_choose_store_template_choose;
        foregroundImage.sprite = isChoosen ? blueFrgSpr : violateFrgSpr;
        backgroundBtnImage.sprite = isChoosen ? blueBtnSpr : violateBtnSpr;
        checkmarkImage.sprite = isChoosen ? checkMarkSpr : addMarkSpr;
        checkmarkImage.SetNativeSize();

        if (_affectUpdate)
        {
            RegistrationEvents.Instance.OnDesignItemChoosed(_themeWp, isChoosen);
            SendChooseTemplateAnalytics();
        }
        // Every choice change searches the scene for a DesignTemplatePopup and calls Operate on it
        // if one exists, whatever the state of _affectUpdate.
        DesignTemplatePopup designTemplatePopup = FindObjectOfType<DesignTemplatePopup>();
        if (designTemplatePopup != null)
        {
            designTemplatePopup.Operate();
        }
    }

    private void SendChooseTemplateAnalytics()
    {
        if (_isChoosen)
        {
            AppsFlyerController.Instance.TrackChooseTemplateClick(_themeWp.name);
        }
    }

    public void LoadImageByURL(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(LoadIconImageCoroutine(url));
        }
    }

    public bool IsChoosen()
    {
        return _isChoosen;
    }

    public BaseRefBookResponse.ThemesWp GetTheme()
    {
        return _themeWp;
    }

    private IEnumerator LoadIconImageCoroutine(string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                yield return null; // Skip a frame according to the docs

                if (www.texture != null)
                {
                    // The downloaded texture is shown, and RegistrationEvents raises one
                    // load-finished notification for each successful download.
                    RawImage.texture = www.texture;
                    RegistrationEvents.Instance.OnDesignItemLoadFinish();
                }
                else
                {
                    // A null texture is handled like a request error: the connection popup check
                    // runs, then a new coroutine requests the stored theme url again.
                    CheckNetConnection();
                    LoadImageByURL(_themeWp.url);
                }

                DestroyImmediate(www.texture);
                www.Dispose();

                Resources.UnloadUnusedAssets();
            }
            else
            {
                // On a request error the same url is requested again, so the load keeps retrying
                // while the error persists, rechecking the popup stack each time.
                CheckNetConnection();
                LoadImageByURL(_themeWp.url);
            }
        }
    }

    private void CheckNetConnection()
    {
        // With no popup open, the connection-lost popup is shown directly; otherwise it is shown
        // on top unless the top popup's name already contains ConnectionLostPopup, which keeps
        // repeated retries from stacking copies. The loader is hidden in both cases.
        if (ScreenController.Instance.popupStack.Count == 0)
        {
            ScreenController.Instance.ShowPopup("ConnectionLostPopup");
            ScreenController.Instance.HideLoader();
        }
        else if (!ScreenController.Instance.popupStack.Peek().name.Contains("ConnectionLostPopup"))
        {
            ScreenController.Instance.ShowPopupOnMapOver("ConnectionLostPopup");
            ScreenController.Instance.HideLoader();
        }
    }

    public Texture GetTexture()
    {
        return RawImage.texture;
    }
}
