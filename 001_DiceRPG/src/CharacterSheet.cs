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
            EventManager.Instance.RaiseEvent("InventoryClosed", this, null);
        }
        gameObject.SetActive(false);
    }

    public void ShowItemInventory(Item highlightItem)
    {
        OpenInventory();
    }

    public void ShowHeroPowerInventory(HeroPowerDefinition highlightHeroPower)
    {
        OpenInventory();
    }

    private void OpenInventory()
    {
        _inventory.SetActive(true);
        EventManager.Instance.RaiseEvent("InventoryOpened", this, null);
    }
}
