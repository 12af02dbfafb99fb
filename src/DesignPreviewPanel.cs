/*
 * Shows one template preview with a toggle to choose it, restyles the toggle to match its state,
 * and broadcasts choice changes through RegistrationEvents. Two flags keep changes made by
 * ShowDetail from being handled as user actions by the next OnChooseChanged call.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DesignPreviewPanel : MonoBehaviour
{
    public Toggle toggleBtn;
    public Text lbl;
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

    private BaseRefBookResponse.ThemesWp _themeWp;
    private bool _isProgrammaticallyClick = false;

    private bool isChoosenChangeFromStart = false;

    public void ShowDetail(BaseRefBookResponse.ThemesWp themeWp, Texture sprite, bool isChoosen)
    {
        // Set when the toggle is on but the shown theme is not chosen. The next OnChooseChanged
        // then only restyles, skipping the broadcast and the analytics.
        if(isChoosen != toggleBtn.isOn && isChoosen == false)
        {
            isChoosenChangeFromStart = true;
        }
        _themeWp = themeWp;

        RawImage.texture = sprite;

        if (isChoosen)
        {
            // Marks a turn-on as made by code, so SendChooseTemplateAnalytics does not count it as
            // a click.
            _isProgrammaticallyClick = true;
        }
        
        toggleBtn.isOn = isChoosen;
        lbl.text = isChoosen ? ScriptLocalization.button_choose_store_template_chosen : ScriptLocalization.button_choose_store_template_choose;

    }

    public void OnChooseChanged(bool isChoosen)
    {
        lbl.text = isChoosen ? ScriptLocalization.button_choose_store_template_chosen : ScriptLocalization.button_choose_store_template_choose;

        foregroundImage.sprite = isChoosen ? blueFrgSpr : violateFrgSpr;
        backgroundBtnImage.sprite = isChoosen ? blueBtnSpr : violateBtnSpr;
        checkmarkImage.sprite = isChoosen ? checkMarkSpr : addMarkSpr;
        
        // Resizes the checkmark image to the sprite just assigned.
        checkmarkImage.SetNativeSize();

        if(isChoosenChangeFromStart)
        {
            isChoosenChangeFromStart = false;
        } else
        {
            RegistrationEvents.Instance.OnDesignItemChoosed(_themeWp, isChoosen);
            SendChooseTemplateAnalytics(isChoosen);
        }
    }
    
    private void SendChooseTemplateAnalytics(bool buttonState)
    {
        // Only a turn-on not marked by ShowDetail is tracked. The flag is cleared on every call
        // either way.
        if (buttonState && !_isProgrammaticallyClick)
        {
            AppsFlyerController.Instance.TrackChooseTemplateClick(_themeWp.name);
        }

        _isProgrammaticallyClick = false;
    }
}
