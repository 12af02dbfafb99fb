/*
 * Shows two currency balances on the map UI, keeps them current through EconomyEvents handlers
 * attached only while the panel is enabled, and routes taps on them. A tap on the JalviDorMoney
 * widget fetches SM products and opens a purchase popup. A tap on the real-money widget either
 * opens the virtual wallet building recorded by BindButtonToBuilding or, if none has been
 * recorded, passes the building type to an empty-point click. Callers show or hide each widget and
 * can raise the whole panel above its siblings.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using Newtonsoft.Json;

public class CurrencyPanel : MonoBehaviour
{
    [SerializeField]
    private RectTransform thisRt;
    [SerializeField]
    private CurrencyWidget jalviDorMoneyWidget;
    [SerializeField]
    private CurrencyWidget realMoneyWidget;

    /// <summary>
    /// Written only by BindButtonToBuilding for the VIRTUAL_WALLET category and read only by
    /// OnRealMoneyClick, together with the flag below.
    /// </summary>
    private GetGameWorldResponse.Building virtualWalletBuildingData;
    private bool isVirtualWalletBuilt;

    /// <summary>
    /// Each += here has a matching -= in OnDisable, so a disabled panel gets no balance updates and
    /// re-enabling it does not attach the handlers twice.
    /// </summary>
    private void OnEnable()
    {
        EconomyEvents.Instance.JalviDorMoneyUpdateAction += OnJalviDorMoneyUpdate;
        EconomyEvents.Instance.RealMoneyUpdateAction += OnRealMoneyUpdate;
    }

    private void OnDisable()
    {
        EconomyEvents.Instance.JalviDorMoneyUpdateAction -= OnJalviDorMoneyUpdate;
        EconomyEvents.Instance.RealMoneyUpdateAction -= OnRealMoneyUpdate;
    }

    public void Init()
    {

    }

    public void RealMoneyWidgetSetActive(bool isActive)
    {
        realMoneyWidget.gameObject.SetActive(isActive);
    }

    public void JalviDorMoneyWidgetSetActive(bool isActive)
    {
        jalviDorMoneyWidget.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Moving the panel to the last sibling index makes it draw on top of its siblings in the UI
    /// hierarchy; both widget visibilities are set in the same call.
    /// </summary>
    public void SetAsLastSibling(bool jalviDorMoneyActive, bool realMoneyActive)
    {
        thisRt.SetAsLastSibling();
        jalviDorMoneyWidget.gameObject.SetActive(jalviDorMoneyActive);
        realMoneyWidget.gameObject.SetActive(realMoneyActive);
    }

    #region onclick handling

    public void OnJalviDorMoneyClick()
    {
        OpenJalviDorMoneyShop();
    }

    /// <summary>
    /// The over flag only selects which ScreenController popup method is used. The loader is hidden
    /// in both the success and the error callback, so it never stays up after the request ends.
    /// </summary>
    public void OpenJalviDorMoneyShop(bool over = false)
    {
        MapScreen.Instance.TopPanel.CloseCategoriesWidget();

        ScreenController.Instance.ShowLoader();
        RestController.Instance.GetSMProductsRequest()
            .Subscribe(x =>
            {
                ScreenController.Instance.HideLoader();

                var smResponse = JsonConvert.DeserializeObject<GetSMProductsResponse>(x);
                // On a non-OK status the parsed response goes to the shared error handler and no
                // popup opens.
                if (smResponse.IsStatusOk())
                {
                    var bundle = new Bundle("sm_products_response_bundle_key", smResponse);
                    if (over)
                    {
                        ScreenController.Instance.ShowPopupOnMapOver("BuyJalvidorMoneyPopup", bundle);
                    }
                    else
                    {
                        ScreenController.Instance.ShowPopupOnMap("BuyJalvidorMoneyPopup", bundle, true);
                    }

                }
                else
                {
                    RestController.Instance.responseHandler.BaseResponseError(smResponse);
                }
            }, e =>
            {
                ScreenController.Instance.HideLoader();
            });
    }

    public void OnRealMoneyClick()
    {
        MapScreen.Instance.TopPanel.CloseCategoriesWidget();

        // Until BindButtonToBuilding has received a VIRTUAL_WALLET building, this flag is false
        // and the tap goes to the empty-point path with the type name as a string.
        if (isVirtualWalletBuilt)
        {
            Environment.Instance.cityBuildingClickHandler.OnBuildingClicked(BuildingType.VIRTUAL_WALLET, virtualWalletBuildingData);
        }
        else
        {
            Environment.Instance.ClickOnAnyEmptyPoint(BuildingType.VIRTUAL_WALLET.ToString());
        }
    }

    /// <summary>
    /// Only the VIRTUAL_WALLET category is stored and every other category returns unchanged. Once
    /// set, the flag stays true in this class, and later calls for the same category replace the
    /// stored building data.
    /// </summary>
    public void BindButtonToBuilding(BuildingType category, GetGameWorldResponse.Building buildingData, int level)
    {
        if (category == BuildingType.VIRTUAL_WALLET)
        {
            virtualWalletBuildingData = buildingData;
            isVirtualWalletBuilt = true;
        }
        else
        {
            return;
        }
    }

    #endregion

    #region event listeners

    public void OnJalviDorMoneyUpdate(float jalviDorMoney)
    {
        // The "0.00" format rounds to two decimals and always prints both of them, so 12.5 shows
        // as "12.50" and 3 shows as "3.00".
        var amount = string.Format("{0:0.00}", jalviDorMoney);
        jalviDorMoneyWidget.UpdateCurrencyValue(amount);
    }

    public void OnRealMoneyUpdate(float realMoney)
    {
        var amount = string.Format("{0:0.00}", realMoney);
        realMoneyWidget.UpdateCurrencyValue(amount);
    }

    public Transform GetJalvidorMoneyTransform()
    {
        return jalviDorMoneyWidget.transform;
    }

    /// <summary>
    /// Returns the vault image's transform, which is the same RectTransform that
    /// CurrencyWidget.AnimateReward uses as the flight target.
    /// </summary>
    public Transform GetJalvidorMoneyCoinTransform()
    {
        return jalviDorMoneyWidget.GetVaultRt().transform;
    }
    
    #endregion
}
