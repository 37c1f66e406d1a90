/*
 * Runs the coin purchase popup. On wake it initializes Google Play billing and queries inventory
 * for every pack script's store ID. While enabled it listens to the billing manager's purchase and
 * consume events. A pack script starts a purchase and sets CurrentStoreID and CurrentAmount; a
 * successful purchase of that ID is consumed, and a successful consume adds the amount to the
 * total score and saves it. Opening and closing raise onShowPopup and onHidePopup for scripts that
 * lock other controls.
 */
using UnityEngine;

public class MainMenu_AddMoneyPopup : MonoBehaviour, IPopupable
{
    public static MainMenu_AddMoneyPopup Instance;

    public MainMenu_Button button;
    public UISprite PurchaseInProgressBG;
    public UILabel PurchaseInProgressText;
    public MainMenu_AddCashMuney[] MoneyScripts;
    public GameObject anchor;
    public MainMenu_Button CloseButton;
    public string DefaultPurchaseInProgressText = "Purchase In Progress...";

    /// <summary>
    /// Only EnableScreen and DisableScreen set this here, and it is exposed through ScreenActive.
    /// </summary>
    private bool screenActive = false;

    public event EventHandler onShowPopup;
    public event EventHandler onHidePopup;

    public bool ScreenActive
    {
        get { return screenActive; }
        set { screenActive = value; }
    }

    /// <summary>
    /// Billing events for any product ID other than this one are ignored.
    /// </summary>
    public string CurrentStoreID { get; set; }

    public int CurrentAmount { get; set; }

    void Awake()
    {
        Instance = this;

        PurchaseInProgressText.text = DefaultPurchaseInProgressText;

        button.onClick += EnableScreen;
        CloseButton.onClick += DisableScreen;

        // Builds one store ID per pack script, in array order, so inventory is queried for all
        // packs at once.
        string[] productIdentifiers = new string[MoneyScripts.Length];
        for (int i = 0; i < productIdentifiers.Length; i++)
        {
            productIdentifiers[i] = MoneyScripts[i].storeID;
            Debug.Log("Added: PID[" + i + "]; store ID: " + productIdentifiers[i]);
        }

        // Enter your public key
        // Replace the argument of this function with the Android key from the developer console
        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(key);
        GoogleIAB.queryInventory(productIdentifiers);

        Debug.Log("productIdentifiers.Length: " + productIdentifiers.Length);
    }

    void OnEnable()
    {
        // Handlers are attached only while the component is enabled, so billing results that
        // arrive while it is disabled go unhandled.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void OnDestroy()
    {
        button.onClick -= EnableScreen;
        CloseButton.onClick -= DisableScreen;
    }

    void Start()
    {
        // The popup starts closed, which also fires onHidePopup once.
        DisableScreen();
    }

    public void EnableScreen()
    {
        // Opening always clears the in-progress overlay, which also re-enables the close button
        // and every pack script.
        anchor.SetActive(true);
        OnShowPopup();

        HidePurchaseInProgress();

        screenActive = true;
    }

    private void DisableScreen()
    {
        OnHidePopup();

        HidePurchaseInProgress();

        screenActive = false;

        anchor.SetActive(false);
    }

    private void OnShowPopup()
    {
        if (onShowPopup != null)
        {
            onShowPopup();
        }
    }

    private void OnHidePopup()
    {
        if (onHidePopup != null)
        {
            onHidePopup();
        }
    }

    /// <summary>
    /// Called when an attempted purchase was succesfull.
    /// </summary>
    /// <param name="purchase">Purchase.</param>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        // A purchase of any other ID is not consumed and leaves the overlay up.
        if (purchase.productId == CurrentStoreID)
        {
            Debug.Log("Google IAB-> consuming: " + purchase.productId);
            GoogleIAB.consumeProduct(purchase.productId);
        }
    }

    /// <summary>
    /// Called when an attempted purchase has failed.
    /// </summary>
    /// <param name="error">Error.</param>
    void purchaseFailedEvent(string error)
    {
        // Log the result for debugging.
        Debug.Log("Google IAB-> purchase failed with error: " + error);

        // Hiding the overlay lets the user close the popup or choose another pack.
        HidePurchaseInProgress();
    }

    /// <summary>
    /// Called when a non-consumeable purchase was succesfully consumed.
    /// </summary>
    /// <param name="purchase">Purchase.</param>
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase.productId == CurrentStoreID)
        {
            Debug.Log("Google IAB-> consumed product: " + purchase.productId);

            // The amount is credited only after consumption succeeds. For example, a 10000 pack
            // adds 10000 to TotalScore, and the new total is saved under total_score.
            MainMenu_Manager.Instance.ChangeTotalScore(CurrentAmount);
            Debug.Log("-=******ADDED POINTS******=--->>> " + CurrentAmount);

            // save game configuration
            PlayerPrefs.SetInt("total_score", MainMenu_Manager.Instance.TotalScore);
            PlayerPrefs.Save();

            HidePurchaseInProgress();
        }
    }

    /// <summary>
    /// Called whtn consume purchase has failed
    /// </summary>
    /// <param name="error">Error.</param>
    void consumePurchaseFailedEvent(string error)
    {
        // Log the result for debugging.
        Debug.Log("Google IAB-> consume failed with error: " + error);

        HidePurchaseInProgress();
    }

    public void ShowPurchaseInProgress()
    {
        PurchaseInProgressBG.enabled = true;
        PurchaseInProgressText.enabled = true;
        PurchaseInProgressText.text = DefaultPurchaseInProgressText;

        // Locking the close button and the pack scripts keeps the popup open and blocks a second
        // purchase while one is pending. Disabling a pack script also removes its click handler
        // through its OnDisable.
        CloseButton.enabled = false;

        foreach (MainMenu_AddCashMuney i in MoneyScripts)
        {
            i.enabled = false;
        }
    }

    public void ShowPurchaseInProgress(string message)
    {
        PurchaseInProgressBG.enabled = true;
        PurchaseInProgressText.enabled = true;
        PurchaseInProgressText.text = message;

        CloseButton.enabled = false;

        foreach (MainMenu_AddCashMuney i in MoneyScripts)
        {
            i.enabled = false;
        }
    }

    /// <summary>
    /// The label text is left as it is; the next Show call sets it again.
    /// </summary>
    public void HidePurchaseInProgress()
    {
        PurchaseInProgressBG.enabled = false;
        PurchaseInProgressText.enabled = false;

        CloseButton.enabled = true;

        foreach (MainMenu_AddCashMuney i in MoneyScripts)
        {
            i.enabled = true;
        }
    }
}
