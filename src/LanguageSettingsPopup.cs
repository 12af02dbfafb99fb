/*
 * Builds the language list popup. On start it keeps only the I2 languages that exactly match a
 * fixed allow list of thirteen names, and upper-cases them. It then instantiates one row per
 * language under the content object. Rows are marked as chosen when their name contains the saved
 * language, or the device system language when none is saved. The created rows are destroyed when
 * the popup object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageSettingsPopup : BasePopup
{
    public GameObject languageItem;
    public GameObject content;

    private List<GameObject> listOfLangItems;
    private List<string> languagesList;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        InitLangList();
        InitList();
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

    private void InitLangList()
    {
        listOfLangItems = new List<GameObject>();
        languagesList = new List<string>();

        // HasItemInList uses an exact, case-sensitive comparison, so an I2 language named, for
        // example, "english" or "English (UK)" is left out.
        List<string> permittedLang = new List<string>();
        permittedLang.Add("English");
        permittedLang.Add("German");
        permittedLang.Add("Spanish");
        permittedLang.Add("French");
        permittedLang.Add("Hebrew");
        permittedLang.Add("Arabic");
        permittedLang.Add("Russian");
        permittedLang.Add("Japanese");
        permittedLang.Add("Korean");
        permittedLang.Add("ChineseSimplified");
        permittedLang.Add("ChineseTraditional");
        permittedLang.Add("Malay");
        permittedLang.Add("Hindi");

        var list = I2.Loc.LocalizationManager.GetAllLanguages();

        foreach (var item in list)
        {
            if (HasItemInList(item, permittedLang))
            {
                // The rows follow the order of I2's language list, not the order of this allow
                // list.
                languagesList.Add(item.ToUpper());
            }
        }
    }

    private bool HasItemInList(string item, List<string> permLang)
    {
        foreach (var lang in permLang)
        {
            if(lang.Equals(item))
            {
                return true;
            }
        }
        return false;
    }

    private void InitList()
    {
        var deviceLang = Application.systemLanguage.ToString();
        if (!string.IsNullOrEmpty(PlayerPrefsHelper.GetLanguage()))
        {
            deviceLang = PlayerPrefsHelper.GetLanguage();
        }
        foreach (var item in languagesList)
        {
            GameObject item_go = Instantiate(languageItem, content.GetComponent<RectTransform>());
            bool isChoosed = false;
            // This is a case-insensitive substring test, so more than one row can be marked. For
            // example, a system language of "Chinese" matches both CHINESESIMPLIFIED and
            // CHINESETRADITIONAL.
            if (item.IndexOf(deviceLang, System.StringComparison.OrdinalIgnoreCase) != -1)
            {
                isChoosed = true;
            }
            item_go.GetComponent<LanguageItem>().SetData(item, isChoosed);
     
            listOfLangItems.Add(item_go);
        }
    }

    private void OnDestroy()
    {
        foreach(var item in listOfLangItems)
        {
            Destroy(item);
        }
    }
}
