/*
 * Relays events in the registration flow. Senders call the methods on Instance, and each method
 * forwards its arguments to the matching public Action field, doing nothing when that field is
 * null. Instance is set in Awake, so it is null until this component wakes, and a later Awake
 * replaces it. These actions are public instance fields, so any code can also invoke them
 * directly, and assigning one with = replaces every handler added before.
 */
using UnityEngine;
using System;

public class RegistrationEvents : MonoBehaviour
{
    private static RegistrationEvents _instance;

    public static RegistrationEvents Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public Action<string> registrationStepsTitleChangedEvent;
    public void OnRegistrationStepsTitleChange(string title)
    {
        if (registrationStepsTitleChangedEvent != null)
        {
            registrationStepsTitleChangedEvent(title);
        }
    }

    /// <summary>
    /// The two flags say whether the back and next controls are enabled, in that order.
    /// </summary>
    public Action<bool, bool> registrationControllChangedEvent;
    public void OnRegistrationControllsChange(bool isBackEnable, bool isNextEnable)
    {
        if (registrationControllChangedEvent != null)
        {
            registrationControllChangedEvent(isBackEnable, isNextEnable);
        }
    }

    public Action<CategoryListResponse.Category, bool> storeProductClickEvent;
    public void OnStoreProductItemClick(CategoryListResponse.Category category, bool isChoosen)
    {
        if (storeProductClickEvent != null)
        {
            storeProductClickEvent(category, isChoosen);
        }
    }

    public Action<CategoryListResponse.Category, bool> storeProductStuffClickEvent;
    public void OnStoreProductStuffItemClick(CategoryListResponse.Category category, bool isChoosen)
    {
        if (storeProductStuffClickEvent != null)
        {
            storeProductStuffClickEvent(category, isChoosen);
        }
    }

    public Action productStuffListCloseEvent;
    public void OnStuffListCloseClick()
    {
        if (productStuffListCloseEvent != null)
        {
            productStuffListCloseEvent();
        }
    }

    /// <summary>
    /// DesignItem raises this with its theme, its preview texture and its chosen state when the
    /// last card in its parent is clicked.
    /// </summary>
    public Action<BaseRefBookResponse.ThemesWp, Texture, bool> designItemClickEvent;
    public void OnDesignItemClick(BaseRefBookResponse.ThemesWp theme, Texture texture, bool isChoosen)
    {
        if (designItemClickEvent != null)
        {
            designItemClickEvent(theme, texture, isChoosen);
        }
    }

    public Action<float> moveTargetEvent;
    public void MoveTargetCarousel(float target)
    {
        if (moveTargetEvent != null)
        {
            moveTargetEvent(target);
        }
    }

    public Action<int> productChoosenItemsEvent;
    public void ProductChoosenItems(int count)
    {
        if (productChoosenItemsEvent != null)
        {
            productChoosenItemsEvent(count);
        }
    }

    /// <summary>
    /// Carries an item number and whether that item is now chosen, as given by the caller.
    /// </summary>
    public Action<int, bool> productItemChoosenEvent;
    public void ProductItemChoosen(int number, bool isChoosen)
    {
        if (productItemChoosenEvent != null)
        {
            productItemChoosenEvent(number, isChoosen);
        }
    }

    /// <summary>
    /// DesignItem raises this only for toggle changes made while its _affectUpdate flag is set, so
    /// changes made through SetChoosen are not reported.
    /// </summary>
    public Action<BaseRefBookResponse.ThemesWp, bool> designItemChoosedEvent;
    public void OnDesignItemChoosed(BaseRefBookResponse.ThemesWp theme, bool isSelected)
    {
        if (designItemChoosedEvent != null)
        {
            designItemChoosedEvent(theme, isSelected);
        }
    }

    /// <summary>
    /// Raised by DesignItem once for each preview image that downloads with a texture.
    /// </summary>
    public Action designItemLoadFinishEvent;
    public void OnDesignItemLoadFinish()
    {
        if (designItemLoadFinishEvent != null)
        {
            designItemLoadFinishEvent();
        }
    }

    public Action<bool> termsAcceptAction;
    public void OnTermsAndConditionAccept(bool isTermsAccepted)
    {
        if(termsAcceptAction != null)
        {
            termsAcceptAction(isTermsAccepted);
        }
    }
}
