using DiceRPG.ServiceModel.Types;
using UnityEngine;

/// <summary>
/// The dice inventory page; the die to highlight is kept until the page is hidden with reset.
/// </summary>
public class DiceInventoryManager : MonoBehaviour
{
    public Die HighlightDie { get; private set; }

    public void Show(Die highlightDie, bool equipDie, bool refresh)
    {
        HighlightDie = highlightDie;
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
/// The premium shop page.
/// </summary>
public class PremiumShopManager : MonoBehaviour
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
