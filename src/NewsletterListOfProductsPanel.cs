using System.Collections.Generic;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Content of NewsletterListOfProductsPopup: the products of the collection the popup was opened
/// for (its CategoryBundle), shown in pages of 200 as NewsletterProductItem rows; products the
/// player disabled in the store are left out. The popup is shown once the first page is in.
/// </summary>
public class NewsletterListOfProductsPanel : MonoBehaviour
{
    [SerializeField]
    private LoopVerticalScrollRect _loopVerticalScrollRect;

    [SerializeField]
    private Text _categoryNameText;

    private const int PAGE_SIZE = 200;

    private List<GetProductPreviewResponse.ProductStuff> _listOfProducts = new List<GetProductPreviewResponse.ProductStuff>();

    private string _categoryId;

    // Products the server sent so far, disabled ones included; the next page starts there.
    private int _loadedCount;

    private bool _isLoading;

    private bool _isLastPage;

    private static NewsletterListOfProductsPanel _instance;

    public static NewsletterListOfProductsPanel Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Start runs after the popup's OnStartPopup, so the bundle is there.
    /// </summary>
    private void Start()
    {
        Bundle bundle = NewsletterListOfProductsPopup.Instance.CategoryBundle;
        _categoryId = bundle.GetValueInt("newsletter_product_category_id_bundle_key").ToString();
        _categoryNameText.text = bundle.GetValueStr("newsletter_product_category_name_bundle_key");
        LoadPage();
    }

    public List<GetProductPreviewResponse.ProductStuff> GetListOfProducts()
    {
        return _listOfProducts;
    }

    public void LoadMore()
    {
        if (!_isLastPage)
        {
            LoadPage();
        }
    }

    private void LoadPage()
    {
        if (_isLoading)
        {
            return;
        }
        _isLoading = true;
        ObservableWWW.Get(URLHelper.GetProductPreviewURL(_categoryId, _loadedCount, PAGE_SIZE, "-"), URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(OnProductsLoaded, ex =>
            {
                _isLoading = false;
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
            });
    }

    private void OnProductsLoaded(string response)
    {
        _isLoading = false;
        GetProductPreviewResponse result = JsonConvert.DeserializeObject<GetProductPreviewResponse>(response);
        if (!result.IsStatusOk())
        {
            RestController.Instance.responseHandler.BaseResponseError(result);
            return;
        }

        result = RestController.Instance.responseHandler.ExtractProductPreviewResponse(result);
        int count = 0;
        if (result.data != null && result.data.values != null)
        {
            foreach (KeyValuePair<string, GetProductPreviewResponse.ProductStuff> item in result.data.values)
            {
                count++;
                if (item.Value.is_disabled == 0)
                {
                    _listOfProducts.Add(item.Value);
                }
            }
        }
        _loadedCount += count;
        _isLastPage = count < PAGE_SIZE;

        _loopVerticalScrollRect.totalCount = _listOfProducts.Count;
        _loopVerticalScrollRect.RefreshCells();
        NewsletterListOfProductsPopup.Instance.ShowPopup();
    }
}
