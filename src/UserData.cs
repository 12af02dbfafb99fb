using System.Collections.Generic;

/// <summary>
/// Process-wide store of session data from the server and the device, reached through Instance.
/// </summary>
public class UserData
{
    #region Singleton
    static UserData instance;

    private UserData() { }

    /// <summary>
    /// Created on first access; the private constructor makes this the only way to get one.
    /// </summary>
    public static UserData Instance 
    {
        get
        {
            if(instance == null)
            {
                instance = new UserData();
            }

            return instance;
        }
    }

    #endregion
    //categoryes list on start server
    public CategoryListResponse categoriesServerList { get; set; }
    //all clipart with they names and paths from server
    public List<BaseRefBookResponse.Clipart> refBookClipart { get; set; }
    //all wp with they names and paths from server
    public List<BaseRefBookResponse.ThemesWp> refBookThemesWP { get; set; }
    //iniial shop data initialiseted after choosing category
    public InitialShop initialShopData { get; set; }
    //user logo image sprite;
    public UnityEngine.Sprite userLogoSprite { get; set; }
    //created designTexture when user needs it
    public UnityEngine.Texture designTexture { get; set; }
    //максимальное количество получателей новой рассылки
    public string NewsletterMaxNofRecipients;

    //maximum reciepients sms для новой рассылки
    public string SmsMaxNofRecipients;

    //shop id where we created 
    public string shopId { get; set; }

    //category where we built shop
    public string choosenCategoryName { get; set; }

    //result of register 
    public RegisterByEmailResponse registerByEmailResponse { get; set; }

    //domain name when building is create
    public string domainName { get; set; }

    //Terms and conditions text-html
    public TermsConditionsResponse termsAndConditions { get; set; }

    // device contacts list 
    public List<GetContactsResponse.Contact> DeviceContacts  = new List<GetContactsResponse.Contact>();
	public List<GetContactsResponse.Contact> DeviceContactUnsubscrined = new List<GetContactsResponse.Contact> ();

	public List<GetContactsResponse.Contact> SelectedContacts = new List<GetContactsResponse.Contact>();

    public string NewsletterSmsBuildingType { get; set; }

    /// <summary>
    /// Resets session data. Strings go back to string.Empty, not null. shopId, SelectedContacts,
    /// the recipient limits and NewsletterSmsBuildingType are left as they are.
    /// </summary>
    public void ClearData() {
        categoriesServerList = null;
        refBookClipart = null;
        refBookThemesWP = null;
        initialShopData = null;
        userLogoSprite = null;
        designTexture = null;
        choosenCategoryName = string.Empty;
        registerByEmailResponse = null;
        domainName = string.Empty;
        termsAndConditions = null;
        // Lists are cleared in place, so code holding a reference to them sees them empty too.
        DeviceContacts.Clear();
        DeviceContactUnsubscrined.Clear();
    }
}
