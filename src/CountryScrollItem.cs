/*
 * Shows one country name in a scroll list and, when its button is pressed, passes that country to
 * the callback given in Init. Init must run before a press so the action and country are set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountryScrollItem : MonoBehaviour
{
    [SerializeField] RectTransform thisRt;

    [SerializeField] Text title;
    [SerializeField] Button button;

    private Action<GetCountriesResponse.Country> action;

    private GetCountriesResponse.Country country;

    public void Init(GetCountriesResponse.Country country, Action<GetCountriesResponse.Country> action)
    {
        this.action = action;
        this.country = country;

        title.text = country.name;
    }

    public void OnCategoryButtonPress()
    {
        action(country);
    }

    /// <summary>
    /// Returns the serialized RectTransform so a caller can size or position this item.
    /// </summary>
    public RectTransform GetRectTransform()
    {
        return thisRt;
    }
}
