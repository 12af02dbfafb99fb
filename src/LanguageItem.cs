/*
 * One row in the language list. SetData stores the language name and whether it is the current
 * choice, and shows the display name. It uses green sprites and the selected marker for the
 * current language, and grey sprites without the marker for the others. Clicking a row that is not
 * current opens the change confirmation popup on the map, with the language name in the bundle.
 * Clicking the current row does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour
{
    [SerializeField]
    private Button mainBtn;
    [SerializeField]
    private Text langText;
    [SerializeField]
    private Image selectedImg;

    [SerializeField]
    private Sprite greenMain;
    [SerializeField]
    private Sprite greenPress;

    [SerializeField]
    private Sprite greyMain;
    [SerializeField]
    private Sprite greyPress;

    private bool isChoosed;
    private string language;

    public void SetData(string language, bool isChoosed)
    {
        this.language = language;
        this.isChoosed = isChoosed;

        // The name is upper-cased before the display adjustment.
        langText.text = LocalizationController.Instance.AdjustLangugeName(language.ToUpper());

        // A new SpriteState sets only the pressed sprite, so the button's other state sprites are
        // replaced with empty ones.
        SpriteState spriteChange = new SpriteState();
        if(isChoosed)
        {
            this.selectedImg.gameObject.SetActive(true);
            spriteChange.pressedSprite = greenPress;
            mainBtn.spriteState = spriteChange;
            this.mainBtn.GetComponent<Image>().sprite = greenMain;
        }
        else
        {
            this.selectedImg.gameObject.SetActive(false);
            spriteChange.pressedSprite = greyPress;
            mainBtn.spriteState = spriteChange;
            this.mainBtn.GetComponent<Image>().sprite = greyMain;
        }
    }

    public void OnItemClick()
    {
        if (!isChoosed)
        {
            Bundle bundle = new Bundle();
            Debug.Log("language: " + language);
            bundle.AddKey("change_language_name_key", language);
            ScreenController.Instance.ShowPopupOnMapOver("ConfirmLanguageChangePopup", bundle);
        }
    }
}
