/*
 * A country drop-down. Init creates one CountryScrollItem per named country under the background
 * panel and then hides the panel, and OpenOrClose toggles that panel. Picking an item shows the
 * country name as the selected label, passes the country to the callback given to Init, and closes
 * the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountriesScroll : MonoBehaviour
{
    [SerializeField]
    private Image background;
    [SerializeField]
    private Image arrowDown;
    [SerializeField]
    private Image arrowUp;
    [SerializeField]
    private Button selectedCategory;
    [SerializeField]
    private Button tapToCloseZoneButton;
    [SerializeField]
    private CountryScrollItem countryWidgetPrefab;
    [SerializeField]
    private VerticalLayoutGroup verticalLayoutGroup;
    [SerializeField]
    private Text selectedCategoryText;
    [SerializeField]
    private RectTransform thisRt;

    private IList<CountryScrollItem> widgets;
    private Action<GetCountriesResponse.Country> action;

    public void Init(IList<GetCountriesResponse.Country> countries, Action<GetCountriesResponse.Country> action)
    {
        this.action = action;
        widgets = new List<CountryScrollItem>();

        
        foreach (var currentCountry in countries)
        {
            // Countries with a null or empty name get no entry.
            if (string.IsNullOrEmpty(currentCountry.name))
                continue;

            var widget = Instantiate(countryWidgetPrefab);
            widget.Init(currentCountry, GetClick);
            var widgetRt = widget.GetRectTransform();
            widgetRt.SetParent(background.rectTransform);                    
            widgetRt.localScale = Vector2.one;
            // x and y are taken from the widget's world position, and z is zeroed so the widget
            // stays in the canvas plane.
            widgetRt.anchoredPosition3D = new Vector3(widgetRt.position.x, widgetRt.position.y, 0);
            widgets.Add(widget);
        }

        // The panel starts closed. Its active state is what OpenOrClose reads to decide between
        // Open and Close.
        background.gameObject.SetActive(false);
    }

    public void OpenOrClose()
    {
        if (background.gameObject.activeSelf)
            Close();
        else
            Open();
    }

    private void GetClick(GetCountriesResponse.Country country)
    {
        selectedCategoryText.text = country.name;
        // The label changes before the callback runs, and the list closes after the callback
        // returns.
        action(country);
        Close();
    }

    public void Open()
    {
        background.gameObject.SetActive(true);
    }

    public void Close()
    {
        background.gameObject.SetActive(false);
    }
}
