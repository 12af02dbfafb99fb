using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows screens and pop-ups by key. Each key names a prefab under Resources/Screens or
/// Resources/Popups whose root holds the BaseScreen or BasePopup of the same name. Screens stack:
/// ShowScreen replaces them all, ShowScreenOver opens one on top. Pop-ups stack the same way;
/// the "OnMap" ones live under the map's UI panel once MapScreen has set it.
/// </summary>
public class ScreenController : MonoBehaviour
{
    public static ScreenController Instance { get; private set; }

    public Transform screensLayer;
    public Transform popupsLayer;
    public GameObject loader;
    public Toast toast;

    public Stack<BasePopup> popupStack = new Stack<BasePopup>();
    Stack<BaseScreen> screenStack = new Stack<BaseScreen>();
    Transform mapPanel;

    void Awake()
    {
        Instance = this;
        HideLoader();
    }

    void Start()
    {
        ShowScreen(ScreenKeys.LoadingScreen);
    }

    #region Screens
    public void ShowScreen(string key, Bundle bundle = null)
    {
        CloseAllPopups();
        while (screenStack.Count > 0)
        {
            CloseScreen(screenStack.Pop());
        }
        OpenScreen(key, bundle);
    }

    /// <summary>
    /// The screen below is switched off until the one over it is hidden, so only the top screen
    /// handles events.
    /// </summary>
    public void ShowScreenOver(string key, Bundle bundle = null)
    {
        if (screenStack.Count > 0)
        {
            screenStack.Peek().gameObject.SetActive(false);
        }
        OpenScreen(key, bundle);
    }

    public void HideCurrentScreen()
    {
        if (screenStack.Count == 0)
        {
            return;
        }
        CloseScreen(screenStack.Pop());
        if (screenStack.Count > 0)
        {
            screenStack.Peek().gameObject.SetActive(true);
            screenStack.Peek().OnResumeScreen();
        }
    }

    void OpenScreen(string key, Bundle bundle)
    {
        var screen = Instantiate(Resources.Load<GameObject>("Screens/" + key), screensLayer).GetComponent<BaseScreen>();
        screenStack.Push(screen);
        screen.OnStartScreen(bundle);
    }

    void CloseScreen(BaseScreen screen)
    {
        screen.OnHideScreen();
        Destroy(screen.gameObject);
    }
    #endregion

    #region Popups
    public void ShowPopup(string key, Bundle bundle = null)
    {
        OpenPopup(key, bundle, popupsLayer);
    }

    public void ShowPopupOver(string key, Bundle bundle = null)
    {
        OpenPopup(key, bundle, popupsLayer);
    }

    /// <summary>
    /// Replaces the top pop-up, or with closeOpened every open one, by a pop-up on the map.
    /// </summary>
    public void ShowPopupOnMap(string key, Bundle bundle = null, bool closeOpened = false)
    {
        if (closeOpened)
        {
            CloseAllPopups();
        }
        else
        {
            HideCurrentPopup();
        }
        OpenPopup(key, bundle, MapLayer());
    }

    public void ShowPopupOnMap(string key, bool closeOpened)
    {
        ShowPopupOnMap(key, null, closeOpened);
    }

    public void ShowPopupOnMapOver(string key, Bundle bundle = null)
    {
        OpenPopup(key, bundle, MapLayer());
    }

    public BasePopup ShowPopupOnMapOverAndGetInstance(string key, Bundle bundle = null)
    {
        return OpenPopup(key, bundle, MapLayer());
    }

    /// <summary>
    /// Animated pop-ups (level up, trophy) open over the others; onAnimationEnd runs when their own
    /// animation ends, and the zoom in and out can be turned off.
    /// </summary>
    public void ShowAnimatedPopupOnMap(string key, Bundle bundle, Action onAnimationEnd = null, bool isZoomInAvailable = true, bool isZoomOutAvailable = true)
    {
        var popup = Create(key, MapLayer());
        popup.SetInOutZoomAnimationAvailability(isZoomInAvailable && isZoomOutAvailable);
        var animationPopup = popup as BaseAnimationPopup;
        if (animationPopup != null && onAnimationEnd != null)
        {
            animationPopup.SetActionOnAnimationEnd(onAnimationEnd);
        }
        Push(popup, bundle);
    }

    public void HideCurrentPopup(bool isAnimated = false)
    {
        if (popupStack.Count == 0)
        {
            return;
        }
        var popup = popupStack.Pop();
        popup.OnHidePopup();
        if (isAnimated && popup.IsInOutZoomAnimationAvailable())
        {
            popup.AnimateClose().OnComplete(() => Destroy(popup.gameObject));
        }
        else
        {
            Destroy(popup.gameObject);
        }
        if (popupStack.Count > 0)
        {
            popupStack.Peek().OnResumePopup();
        }
    }

    public void CloseAllPopups()
    {
        while (popupStack.Count > 0)
        {
            var popup = popupStack.Pop();
            popup.OnHidePopup();
            Destroy(popup.gameObject);
        }
    }

    public string GetCurrentPopupName()
    {
        return popupStack.Count > 0 ? popupStack.Peek().name : string.Empty;
    }

    public void SetParentMapPanel(GameObject panel)
    {
        mapPanel = panel.transform;
    }

    Transform MapLayer()
    {
        return mapPanel != null ? mapPanel : popupsLayer;
    }

    BasePopup OpenPopup(string key, Bundle bundle, Transform layer)
    {
        return Push(Create(key, layer), bundle);
    }

    BasePopup Create(string key, Transform layer)
    {
        var popup = Instantiate(Resources.Load<GameObject>("Popups/" + key), layer).GetComponent<BasePopup>();
        popup.SetScreenName(key);
        popup.SetUIPanelSettings(TopPanelVisibilityBindings.GetTopPanelSettingsForPopup(key));
        return popup;
    }

    BasePopup Push(BasePopup popup, Bundle bundle)
    {
        if (popupStack.Count > 0)
        {
            popupStack.Peek().OnHidePopup();
        }
        popupStack.Push(popup);
        popup.OnStartPopup(bundle);
        return popup;
    }
    #endregion

    public void ShowLoader()
    {
        loader.SetActive(true);
    }

    public void HideLoader()
    {
        loader.SetActive(false);
    }
}
