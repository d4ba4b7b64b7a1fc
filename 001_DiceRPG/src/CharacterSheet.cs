using System.Collections.Generic;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using UnityEngine;

/// <summary>
/// The character page; its inventory opens over it and raises InventoryOpened / InventoryClosed.
/// </summary>
public class CharacterSheet : MonoBehaviour
{
    [SerializeField]
    private GameObject _inventory;

    public object HighlightedEntry { get; private set; }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes an open inventory first, so listeners see it close with the page.
    /// </summary>
    public void Hide()
    {
        if (_inventory.activeSelf)
        {
            _inventory.SetActive(false);
            HighlightedEntry = null;
            EventManager.Instance.RaiseEvent("InventoryClosed", this, null);
        }
        gameObject.SetActive(false);
    }

    public void ShowItemInventory(Item highlightItem)
    {
        OpenInventory(highlightItem);
    }

    public void ShowHeroPowerInventory(HeroPowerDefinition highlightHeroPower)
    {
        OpenInventory(highlightHeroPower);
    }

    private void OpenInventory(object highlight)
    {
        HighlightedEntry = highlight;
        _inventory.SetActive(true);
        EventManager.Instance.RaiseEvent("InventoryOpened", this, new Dictionary<string, object> { { "Highlight", highlight } });
    }
}
