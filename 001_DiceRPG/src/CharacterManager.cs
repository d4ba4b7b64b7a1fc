/*
 * Runs a tabbed character screen that moves between a character sheet, a dice inventory, a dice
 * forge and a premium shop panel. The tab, back and close buttons all lead into Show or Hide. Show
 * hides the open panel, turns the screen on, shows the requested panel, sets the header, raises
 * "CharacterScreenOpened" and repaints the tabs. _currentLocation is the shared state: HideCurrent
 * resets it to None, and inventory open and close events switch it between CharacterSheet and
 * CharacterInventory. That value decides what Back does and which panel HideCurrent closes. Hide
 * turns the screen off, shows the map again and raises "CharacterScreenClosed".
 */
using System.Collections.Generic;

using I2.Loc;

using UnityEngine;
using UnityEngine.UI;

using Soldalio.Framework;

using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;

public class CharacterManager : PFBehaviour {
    /// <summary>
    /// Setting this repaints the tabs at once, so changing it while the screen is open shows or
    /// hides the tab strip immediately.
    /// </summary>
    public bool ShowTabs {
        get { return _showTabs; }
        set {
            _showTabs = value;

            UpdateTabs();
        }
    }

    public GameObject CloseButton {
        get { return _closeButton.gameObject; }
    }

    public Button BackButton {
        get { return _backButton; }
    }

    /// <summary>
    /// None means no panel is open, and HideCurrent always leaves it there. This class never passes
    /// CharacterInventory to Show; it is reached only through OnInventoryOpened.
    /// </summary>
    public enum CharacterViewLocation {
        None,
        CharacterSheet,
        CharacterInventory,
        DiceInventory,
        DiceForge,
        Premium
    }

    /// <summary>
    /// Starts as None, the enum's default, so the first Show call for any real location passes the
    /// change check.
    /// </summary>
    private CharacterViewLocation _currentLocation;
    private Image _characterTabImage;
    private Image _diceInventoryTabImage;
    private Image _diceForgeTabImage;
    private Image _shopTabImage;

    /// <summary>
    /// Holds the inventory event handlers only while the character sheet is up; HideCurrent and
    /// OnDestroy clear them.
    /// </summary>
    private EventSubscriptions _subscriptions;
    /// <summary>
    /// A one-time highlight for the next dice inventory display; the DiceInventory case in Show
    /// sets it back to null after use.
    /// </summary>
    private Die _inventoryHighlightDie;
    private bool _equipDie;

    [SerializeField]
    private Sprite _activeTabSprite;
    [SerializeField]
    private Sprite _inactiveTabSprite;

    [SerializeField]
    private Button _characterTab;
    [SerializeField]
    private Button _diceInventoryTab;
    [SerializeField]
    private Button _diceForgeTab;
    [SerializeField]
    private Button _premiumShopTab;

    [SerializeField]
    private Text _headerText;
    [SerializeField]
    private Button _closeButton;
    [SerializeField]
    private Button _backButton;

    [SerializeField]
    private CharacterSheet _characterSheetManager;
    [SerializeField]
    private DiceInventoryManager _diceInventoryManager;
    [SerializeField]
    private DiceForgeDisplayManager _diceForgeManager;
    [SerializeField]
    private PremiumShopManager _premiumVendor;
    [SerializeField]
    private GameObject _tabsContainer;

    private bool _showTabs;

    /// <summary>
    /// Listeners are added once here. The screen starts inactive, and nothing is visible until Show
    /// is called.
    /// </summary>
    protected override void OnAwake() {
        base.OnAwake();

        _characterTabImage = _characterTab.GetComponent<Image>();
        _characterTab.onClick.AddListener(ShowCharacterSheet);

        _diceInventoryTabImage = _diceInventoryTab.GetComponent<Image>();
        _diceInventoryTab.onClick.AddListener(ShowDiceInventory);

        _diceForgeTabImage = _diceForgeTab.GetComponent<Image>();
        _diceForgeTab.onClick.AddListener(ShowDiceForge);

        _shopTabImage = _premiumShopTab.GetComponent<Image>();
        _premiumShopTab.onClick.AddListener(ShowDiePurchase);

        _backButton.onClick.AddListener(Back);
        _closeButton.onClick.AddListener(Hide);

        _subscriptions = new EventSubscriptions();

        gameObject.SetActive(false);

        // Assigned to the field rather than the property so UpdateTabs does not run before any
        // location is set.
        _showTabs = true;
    }

    /// <summary>
    /// Each reference is null-checked because Unity's overloaded == treats destroyed objects as
    /// null during teardown.
    /// </summary>
    private void OnDestroy() {
        if(_characterTab != null) {
            _characterTab.onClick.RemoveListener(ShowCharacterSheet);
        }
        if(_diceInventoryTab != null) {
            _diceInventoryTab.onClick.RemoveListener(ShowDiceInventory);
        }
        if(_diceForgeTab != null) {
            _diceForgeTab.onClick.RemoveListener(ShowDiceForge);
        }
        if(_premiumShopTab != null) {
            _premiumShopTab.onClick.RemoveListener(ShowDiePurchase);
        }

        if(_closeButton != null) {
            _closeButton.onClick.RemoveListener(Hide);
        }
        if(_backButton != null) {
            _backButton.onClick.RemoveListener(Back);
        }

        _subscriptions.UnsubscribeAll();
    }

    /// <summary>
    /// Back only acts from CharacterInventory; from any other location it does nothing. Going
    /// through Show hides the sheet and shows it again, which subscribes to InventoryOpened anew.
    /// </summary>
    public void Back() {
        switch(_currentLocation) {
            case CharacterViewLocation.CharacterInventory: {
                Show(CharacterViewLocation.CharacterSheet);
                break;
            }
        }
    }

    public void ShowCharacterSheet() {
        Show(CharacterViewLocation.CharacterSheet);
    }

    public void ShowItemInventory(Item highlightItem) {
        ShowCharacterSheet();
        _characterSheetManager.ShowItemInventory(highlightItem);
    }

    public void ShowHeroPowerInventory(HeroPowerDefinition highlightHeroPower = null) {
        ShowCharacterSheet();
        _characterSheetManager.ShowHeroPowerInventory(highlightHeroPower);
    }

    public void ShowDiceInventory() {
        ShowDiceInventory(null, false, false);
    }

    /// <summary>
    /// The die and the equip flag go into fields because Show reads them in its DiceInventory case,
    /// not from parameters.
    /// </summary>
    public void ShowDiceInventory(Die highlightDie, bool forceRefresh = false, bool equipDie = false) {
        _inventoryHighlightDie = highlightDie;
        _equipDie = equipDie;
        Show(CharacterViewLocation.DiceInventory, forceRefresh);
    }

    public void ShowDiceForge() {
        ShowDiceForge(false);
    }

    public void ShowDiceForge(bool forceRefresh) {
        Show(CharacterViewLocation.DiceForge, forceRefresh);
    }

    public void ShowDiePurchase() {
        Show(CharacterViewLocation.Premium);
    }

    /// <summary>
    /// Does nothing if the location is already current, unless forceRefresh is true, so clicking
    /// the active tab again does not reload its panel. HideCurrent must run before _currentLocation
    /// is assigned, because it closes the panel for the old location and then resets it to None.
    /// </summary>
    public void Show(CharacterViewLocation location, bool forceRefresh = false) {
        if(_currentLocation != location || forceRefresh) {
            UIManager.Instance.SetActiveMapShown(false);

            HideCurrent();
            gameObject.SetActive(true);

            // The shop tab can be clicked only once the tutorial map is complete or its progress
            // is 2 or more.
            _premiumShopTab.interactable = PlayerController.Instance.Player.TutorialState.TutorialMapComplete || PlayerController.Instance.Player.TutorialState.TutorialMapProgress > 1;

            _currentLocation = location;

            switch(location) {
                case CharacterViewLocation.CharacterSheet: {
					InspectMode.InspectModeState = InspectMode.InspectModeStates.Guardian;
					_headerText.text = ScriptLocalization.TEXT_CHAR_PROFILE;
                    _characterSheetManager.Show();

                    // This subscription comes after HideCurrent has cleared all subscriptions, so
                    // the sheet starts with exactly one inventory handler.
                    _subscriptions.Subscribe("InventoryOpened", OnInventoryOpened);
                    break;
                }
                case CharacterViewLocation.DiceForge: {
                    _headerText.text = ScriptLocalization.TEXT_DICE_FORGE;
                    _diceForgeManager.Show();
                    break;
                }
                case CharacterViewLocation.DiceInventory: {
                    _headerText.text = ScriptLocalization.TEXT_DICE_INVENTORY;
                    _diceInventoryManager.Show(_inventoryHighlightDie, _equipDie, true);
                    // Cleared so that a later refresh of the dice inventory does not highlight the
                    // same die again.
                    _inventoryHighlightDie = null;
                    break;
                }
                case CharacterViewLocation.Premium: {
                    _headerText.text = ScriptLocalization.TEXT_SHOP;
                    _premiumVendor.Show();
                    break;
                }
            }

            // Listeners get the new location under the "Location" key.
            var args = new Dictionary<string, object>();
            args.Add("Location", location);
            EventManager.Instance.RaiseEvent("CharacterScreenOpened", this, args);

            // Runs after _currentLocation is updated, so the active sprite lands on the tab that
            // was just opened.
            UpdateTabs();
        }
    }

    private void UpdateTabs() {
        // The container is toggled before the early return, so hiding the tabs also hides the
        // whole strip.
        _tabsContainer.SetActive(ShowTabs);

        if(!ShowTabs) {
            return;
        }

        // CharacterInventory uses the character tab. For None, no case matches and the sprites are
        // left unchanged.
        switch(_currentLocation) {
            case CharacterViewLocation.CharacterSheet:
            case CharacterViewLocation.CharacterInventory: {
                _characterTabImage.sprite = _activeTabSprite;
                _diceInventoryTabImage.sprite = _inactiveTabSprite;
                _diceForgeTabImage.sprite = _inactiveTabSprite;
                _shopTabImage.sprite = _inactiveTabSprite;
                break;
            }
            case CharacterViewLocation.DiceInventory: {
                _characterTabImage.sprite = _inactiveTabSprite;
                _diceInventoryTabImage.sprite = _activeTabSprite;
                _diceForgeTabImage.sprite = _inactiveTabSprite;
                _shopTabImage.sprite = _inactiveTabSprite;
                break;
            }
            case CharacterViewLocation.DiceForge: {
                _characterTabImage.sprite = _inactiveTabSprite;
                _diceInventoryTabImage.sprite = _inactiveTabSprite;
                _diceForgeTabImage.sprite = _activeTabSprite;
                _shopTabImage.sprite = _inactiveTabSprite;
                break;
            }
            case CharacterViewLocation.Premium: {
                _characterTabImage.sprite = _inactiveTabSprite;
                _diceInventoryTabImage.sprite = _inactiveTabSprite;
                _diceForgeTabImage.sprite = _inactiveTabSprite;
                _shopTabImage.sprite = _activeTabSprite;
                break;
            }
        }
    }

    /// <summary>
    /// Only the dice inventory receives the reset flag; the other panels hide the same way either
    /// way.
    /// </summary>
    private void HideCurrent(bool reset = true) {
        switch(_currentLocation) {
            case CharacterViewLocation.CharacterSheet:
            case CharacterViewLocation.CharacterInventory: {
                _characterSheetManager.Hide();
                break;
            }
            case CharacterViewLocation.DiceInventory: {
                _diceInventoryManager.Hide(reset);
                break;
            }
            case CharacterViewLocation.DiceForge: {
                _diceForgeManager.Hide();
                break;
            }
            case CharacterViewLocation.Premium: {
                _premiumVendor.Hide();
                break;
            }
        }

        // Drops the InventoryOpened or InventoryClosed handler so it cannot change
        // _currentLocation while another panel is shown or the screen is closed.
        _subscriptions.UnsubscribeAll();

        _backButton.gameObject.SetActive(false);

        _currentLocation = CharacterViewLocation.None;
    }

    public void Hide() {
        Hide(true);
    }

    /// <summary>
    /// ShowTabs is set back to true so the next opening shows the tabs. Because the location is
    /// already None at that point, UpdateTabs only turns the container on.
    /// </summary>
    public void Hide(bool reset) {
        HideCurrent(reset);
        ShowTabs = true;

        gameObject.SetActive(false);

        UIManager.Instance.SetActiveMapShown(true);

        EventManager.Instance.RaiseEvent("CharacterScreenClosed", this, null);

		// Returns inspect mode to no selection, undoing the Guardian state set when the character
		// sheet is shown.
		InspectMode.InspectModeState = InspectMode.InspectModeStates.EnabledWithNoSelection;
    }

    /// <summary>
    /// Reacts only while on the sheet. It swaps the InventoryOpened subscription for
    /// InventoryClosed, so open and close events are handled in turn and a repeated open event is
    /// ignored.
    /// </summary>
    private void OnInventoryOpened(object sender, Dictionary<string, object> eventArgs) {
        if(_currentLocation == CharacterViewLocation.CharacterSheet) {
            _backButton.gameObject.SetActive(true);
            _closeButton.gameObject.SetActive(false);

            _subscriptions.Unsubscribe("InventoryOpened");
            _subscriptions.Subscribe("InventoryClosed", OnInventoryClosed);

            _currentLocation = CharacterViewLocation.CharacterInventory;
        }
    }

    /// <summary>
    /// Undoes OnInventoryOpened: it brings back the close button, resubscribes to InventoryOpened
    /// and returns the location to CharacterSheet.
    /// </summary>
    private void OnInventoryClosed(object sender, Dictionary<string, object> eventArgs) {
        if(_currentLocation == CharacterViewLocation.CharacterInventory) {
            _backButton.gameObject.SetActive(false);
            _closeButton.gameObject.SetActive(true);

            _subscriptions.Unsubscribe("InventoryClosed");
            _subscriptions.Subscribe("InventoryOpened", OnInventoryOpened);

            _currentLocation = CharacterViewLocation.CharacterSheet;
        }
    }
}
