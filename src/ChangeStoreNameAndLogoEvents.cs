/*
 * Static hub for the name-and-logo flow: the name widget and logo preview raise these actions, and
 * the popup subscribes while enabled. Each raise method checks for null first, so raising with no
 * subscribers does nothing.
 */
using System;

public class ChangeStoreNameAndLogoEvents
{
    public static Action<GetShopResponse> OnChangeNameComplete;
    public static Action OnChangeNameError;
    public static Action OnChangeNameReady;
    public static Action OnLogoReady;

    public static void ChangeNameComplete(GetShopResponse response)
    {
        if (OnChangeNameComplete != null)
        {
            OnChangeNameComplete(response);
        }
    }

    public static void ChangeNameError()
    {
        if (OnChangeNameError != null)
        {
            OnChangeNameError();
        }
    }

    public static void ChangeNameReady()
    {
        if (OnChangeNameReady != null)
        {
            OnChangeNameReady();
        }
    }

    public static void LogoReady()
    {
        if (OnLogoReady != null)
        {
            OnLogoReady();
        }
    }
}
