using DiceRPG.ServiceModel.Types;
using Soldalio.Framework;
using Soldalio.Framework.PurchasesSystem;
using UnityEngine;

/// <summary>
/// The dice inventory page; the die to highlight is kept until the page is hidden with reset, and
/// equipped when the caller asks for it.
/// </summary>
public class DiceInventoryManager : MonoBehaviour
{
    public Die HighlightDie { get; private set; }

    public void Show(Die highlightDie, bool equipDie, bool refresh)
    {
        HighlightDie = highlightDie;
        if (equipDie && highlightDie != null)
            PlayerController.Instance.Player.EquipDie(highlightDie);
        gameObject.SetActive(true);
    }

    public void Hide(bool reset)
    {
        if (reset) HighlightDie = null;
        gameObject.SetActive(false);
    }
}

/// <summary>
/// The dice forge page.
/// </summary>
public class DiceForgeDisplayManager : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// The premium shop page: one row per offer of the purchase service, made from the row prefab.
/// </summary>
public class PremiumShopManager : MonoBehaviour
{
    [SerializeField]
    private PremiumStoreEntry _entryPrefab;

    [SerializeField]
    private Transform _entryContainer;

    public void Show()
    {
        // Rows from an earlier showing are replaced.
        foreach (Transform row in _entryContainer)
            Destroy(row.gameObject);

        IPurchaseService purchases = SoldalioUnityFramework.GetFramework().Purchases;
        foreach (IPurchaseInfo purchaseInfo in purchases.AvailablePurchases)
        {
            PremiumStoreEntry entry = Instantiate(_entryPrefab);
            entry.transform.SetParent(_entryContainer, false);
            entry.Display(purchaseInfo, purchases.InitiatePurchase);
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
