using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Combat inspect panel showing a hero ability.
/// </summary>
public class HeroAbilityDisplayManager : MonoBehaviour
{
    [SerializeField] private Text _name;
    [SerializeField] private Text _description;
    [SerializeField] private Text _cost;
    [SerializeField] private Image _icon;
    [SerializeField] private Button _closeButton;

    public GameObject CloseButton
    {
        get { return _closeButton.gameObject; }
    }

    private void Awake()
    {
        _closeButton.onClick.AddListener(() => gameObject.SetActive(false));
    }

    public void Show(string name, string description, string cost, Sprite sprite)
    {
        _name.text = name;
        _description.text = description;
        _cost.text = cost;
        _icon.sprite = sprite;
        gameObject.SetActive(true);
    }
}

/// <summary>
/// Combat inspect panel showing the player's guardian with its equipped hero power.
/// </summary>
public class PlayerInspectDisplayManager : MonoBehaviour
{
    [SerializeField] private Button _closeButton;

    public HeroPowerDefinition HeroPower { get; private set; }

    public GameObject CloseButton
    {
        get { return _closeButton.gameObject; }
    }

    private void Awake()
    {
        _closeButton.onClick.AddListener(() => gameObject.SetActive(false));
    }

    public void Show(HeroPowerDefinition heroPower)
    {
        HeroPower = heroPower;
        gameObject.SetActive(true);
    }
}

/// <summary>
/// The die display: a window on UIManager's stack showing a die's name, closed by its close button
/// or by Escape when it is the top window. It registers itself with UIManager when it wakes and
/// starts hidden.
/// </summary>
public class DieDisplayManager : MonoBehaviour
{
    [SerializeField] private Text _name;
    [SerializeField] private Button _closeButton;

    private void Awake()
    {
        UIManager.Instance.DieDisplay = this;
        _closeButton.onClick.AddListener(Hide);
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && UIManager.Instance.PeekUIWindow() == gameObject)
            Hide();
    }

    public void Show(Die die)
    {
        _name.text = die.Definition.DisplayName;
        gameObject.SetActive(true);
        UIManager.Instance.PushUIWindow(gameObject, true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
        UIManager.Instance.PopUIWindow(gameObject);
        UIManager.Instance.HideDieDisplay();
    }
}
