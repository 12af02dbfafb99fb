using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Analytics events of the registration funnel and the map. The attribution service is not part
/// of this build: each event is logged with its values instead of being sent.
/// </summary>
public class AppsFlyerController : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake; null until one has run, so callers that run earlier get null.
    /// </summary>
    private static AppsFlyerController _instance;
    public static AppsFlyerController Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Logs one line, e.g. "[AppsFlyer] choose_font font=Arial". With null values only the name is
    /// logged.
    /// </summary>
    private void TrackEvent(string eventName, Dictionary<string, string> values = null)
    {
        string text = "[AppsFlyer] " + eventName;
        if (values != null)
        {
            foreach (KeyValuePair<string, string> pair in values)
            {
                // Pairs come in the dictionary's enumeration order, so the key order within a line
                // is not a fixed rule. A null value adds nothing after "=".
                text += " " + pair.Key + "=" + pair.Value;
            }
        }
        Debug.Log(text);
    }

    private void TrackEvent(string eventName, string key, string value)
    {
        // A null key throws from the dictionary initializer before anything is logged.
        TrackEvent(eventName, new Dictionary<string, string> { { key, value } });
    }

    #region Registration

    public void TrackLetsStartClick() { TrackEvent("lets_start_click"); }

    public void TrackLoginClick() { TrackEvent("login_click"); }

    public void TrackCategoryDetailClick(string categoryName) { TrackEvent("category_detail_click", "category", categoryName); }

    public void ScrollStoreCategory(string categoryName) { TrackEvent("scroll_store_category", "category", categoryName); }

    public void TrackChooseCategoryClick(string categoryName) { TrackEvent("choose_category_click", "category", categoryName); }

    public void TrackNameFieldClick() { TrackEvent("name_field_click"); }

    public void TrackUserEnteredName(string shopName) { TrackEvent("user_entered_name", "name", shopName); }

    public void TrackUserConfirmedShopName() { TrackEvent("user_confirmed_shop_name"); }

    public void TrackChooseIcon() { TrackEvent("choose_icon"); }

    public void TrackChooseFont(string fontName) { TrackEvent("choose_font", "font", fontName); }

    public void TrackNextButtonOnLogoScreenClick() { TrackEvent("logo_screen_next_click"); }

    public void TrackChooseProductsClick(string productName) { TrackEvent("choose_products_click", "product", productName); }

    /// <summary>
    /// The count is already text and is logged exactly as given.
    /// </summary>
    public void TrackNumberOfChosenProducts(string count) { TrackEvent("number_of_chosen_products", "count", count); }

    public void TrackChooseTemplateClick(string templateName) { TrackEvent("choose_template_click", "template", templateName); }

    public void TrackTemplateNextClick() { TrackEvent("template_next_click"); }

    public void TrackRegistrationButtonClick(string email, string userName)
    {
        // Both values go into the log line unchanged.
        TrackEvent("registration_button_click", new Dictionary<string, string> { { "email", email }, { "user_name", userName } });
    }

    public void TrackUserRegistered(string userId) { TrackEvent("user_registered", "user_id", userId); }

    #endregion

    #region Map

    public void TrackUserLevelUp() { TrackEvent("user_level_up"); }

    public void TrackBuildingCreated(string buildingType) { TrackEvent("building_created", "building", buildingType); }

    #endregion
}
