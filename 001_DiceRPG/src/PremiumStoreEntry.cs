/*
 * Fills one store row from either a purchase record or a stamina offer, and forwards clicks on
 * either of its two buttons to a callback supplied by the caller. Display and
 * DisplayStaminaPurchase both overwrite the shared PurchaseInfo and callback, so the row reflects
 * whichever of them ran last. Purchase then hands that PurchaseInfo to the callback. Button
 * listeners are added once in OnAwake and removed in OnDestroy, so a row can be redisplayed any
 * number of times without registering them again.
 */
using System;
using I2.Loc;
using Soldalio.Framework;
using Soldalio.Framework.GameVariablesSystem;
using Soldalio.Framework.PurchasesSystem;
using UnityEngine;
using UnityEngine.UI;

public class PremiumStoreEntry : PFBehaviour
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Sprite _gemIcon;

    [SerializeField]
    private Sprite _goldIcon;

    [SerializeField]
    private Sprite _reviveTokenIcon;

    [SerializeField]
    private Sprite _staminaIcon;

    [SerializeField]
    private Text _priceText;

    [SerializeField]
    private Image _gemPrice;

    [SerializeField]
    private Text _description;

    [SerializeField]
    private Text _bonusDescription;

    [SerializeField]
    private Button _purchaseButton;

    [SerializeField]
    private Button _saleButton;

    [SerializeField]
    private GameObject _saleDisplay;

    /// <summary>
    /// Set by both display methods; while it is null, clicks do nothing.
    /// </summary>
    private Action<IPurchaseInfo> _purchaseAction;

    public IPurchaseInfo PurchaseInfo { get; private set; }

    protected override void OnAwake()
    {
        base.OnAwake();

        _saleButton.onClick.AddListener(Purchase);
        _purchaseButton.onClick.AddListener(Purchase);
    }

    private void OnDestroy()
    {
        _saleButton.onClick.RemoveListener(Purchase);
        _purchaseButton.onClick.RemoveListener(Purchase);
    }

    /// <summary>
    /// isGemPurchase switches the price from the formatted store price to a whole gem count and
    /// turns the gem price image on.
    /// </summary>
    public void Display(IPurchaseInfo purchaseInfo, Action<IPurchaseInfo> purchaseAction, bool isGemPurchase = false)
    {
        PurchaseInfo = purchaseInfo;
        _purchaseAction = purchaseAction;

        _title.text = PurchaseInfo.AwardCount.ToString();

        if (!isGemPurchase)
        {
            _priceText.text = PurchaseInfo.GetFormattedPrice();
        }
        else
        {
            // The cast truncates, so a Price of 49.9 shows as 49.
            _priceText.text = ((int) PurchaseInfo.Price).ToString();
        }

        _description.text = PurchaseInfo.Description;

        var purchaseType = PremiumStore.GetPurchaseType(PurchaseInfo);

        // Purchase types without a case here keep whatever sprite the row had from its previous
        // display.
        switch (purchaseType)
        {
        case PremiumStore.PurchaseType.Gems:
            _icon.sprite = _gemIcon;
            break;
        case PremiumStore.PurchaseType.Gold:
            _icon.sprite = _goldIcon;
            break;
        case PremiumStore.PurchaseType.ReviveTokens:
            _icon.sprite = _reviveTokenIcon;
            break;
        }

        // Only a null SaleText hides the sale banner and sale button; an empty string still shows
        // them.
        var showSale = PurchaseInfo.SaleText != null;
        _saleDisplay.SetActive(showSale);
        _saleButton.gameObject.SetActive(showSale);

        _bonusDescription.text = LocalizationManager.GetTermTranslation(PurchaseInfo.BonusText);
        // Visibility follows the translated text, so a term that translates to nothing hides the
        // bonus line.
        var showBonus = !string.IsNullOrEmpty(_bonusDescription.text);
        _bonusDescription.gameObject.SetActive(showBonus);
        _gemPrice.gameObject.SetActive(isGemPurchase);
    }

    /// <summary>
    /// An amount of zero or less, including the default -1, displays a full refill; a positive
    /// amount such as 3 shows "3 " followed by the small-refill text.
    /// </summary>
    public void DisplayStaminaPurchase(PremiumStore.StaminaPurchaseType purchaseType, Action<IPurchaseInfo> purchaseAction,
        int amount = -1)
    {
        // Cleared, so a click on a stamina row passes null to the callback.
        PurchaseInfo = null;
        _purchaseAction = purchaseAction;

        if (amount <= 0)
        {
            _title.text = ScriptLocalization.TEXT_NAME_STAMINA_FULL;
            _description.text = ScriptLocalization.TEXT_NAME_STAMINA_FULL;
        }
        else
        {
            _title.text = ScriptLocalization.TEXT_NAME_STAMINA_SMALL_REFILL_TITLE;
            _description.text = amount + " " + ScriptLocalization.TEXT_NAME_STAMINA_SMALL_REFILL;
        }

        _icon.sprite = _staminaIcon;

        // Stamina types without a case here leave the previous price text and gem image unchanged.
        switch (purchaseType)
        {
        case PremiumStore.StaminaPurchaseType.Gems:
            // Reads the gem cost from a game variable, falling back to 5 when none is set.
            int cost = GameVariables.GetValueOrDefault<int>(37, 5);
            _priceText.text = cost.ToString();
            _gemPrice.gameObject.SetActive(true);
            break;
        case PremiumStore.StaminaPurchaseType.Advertisement:
            _priceText.text = ScriptLocalization.TEXT_NAME_STAMINA_WATCH_AD;
            _gemPrice.gameObject.SetActive(false);
            break;
        }

        // Stamina offers never show sale or bonus elements, whatever an earlier Display call had
        // turned on.
        _saleDisplay.SetActive(false);
        _saleButton.gameObject.SetActive(false);
        _bonusDescription.gameObject.SetActive(false);
    }

    private void Purchase()
    {
        if (_purchaseAction != null)
        {
            _purchaseAction(PurchaseInfo);
        }
    }
}
