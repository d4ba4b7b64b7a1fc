/*
 * Runs the combat "inspect" view, where the dice zoom toward the camera, the background darkens
 * and the HUD fades, and a second tap reverses it. The static InspectMode holds a global sub-state
 * that other code can read. CombatInspectManager drives the tweens and tracks its own Hidden →
 * Opening → Visible → Closing → Hidden cycle in _displayState. A tap, or Escape while inspect is
 * active, goes to OnInspectTapped, which calls Reset then EnableInspectMode to open, or
 * PrepareForExit to close. The background fade's completion callback then calls ExitInspectMode,
 * which puts the UI back at rest and clears the global state.
 */
using System;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework;
using UI.Combat;
using UI.Common;
using UI.Common.Textures;
using UnityEngine;
using UnityEngine.UI;

public static class InspectMode {
    public enum InspectModeStates {
        Disabled,
        EnabledWithNoSelection,
        Guardian,
        GuardianAbility,
        Enemy,
        PlayerInfo,
        Die
    }

    /// <summary>
    /// Starts as Disabled, the enum's first value, until EnableInspectMode is called.
    /// </summary>
    private static InspectModeStates _inspectModeState;

    /// <summary>
    /// Gate for the setter below. It is true only between EnableInspectMode and the next assignment
    /// of Disabled.
    /// </summary>
    private static bool _inspectModeEnabled;

    public static InspectModeStates InspectModeState {
        get { return _inspectModeState; }
        // Assignments are ignored while inspect mode is off. Assigning Disabled also clears the
        // gate, so later assignments are ignored until EnableInspectMode opens it again; a second
        // Disabled is a no-op.
        set {
            if (!_inspectModeEnabled) return;
            _inspectModeState = value;
            _inspectModeEnabled = value != InspectModeStates.Disabled;
        }
    }

    /// <summary>
    /// The flag must be set before the assignment, or the setter would ignore it.
    /// </summary>
    public static void EnableInspectMode() {
        _inspectModeEnabled = true;
        InspectModeState = InspectModeStates.EnabledWithNoSelection;
    }
}

public class CombatInspectManager : PFBehaviour {
    /// <summary>
    /// Raised with true at the end of EnableInspectMode and with false from every ExitInspectMode,
    /// including the one in OnAwake.
    /// </summary>
    public Action<bool> InspectModeEnabled;

    private UiAnimation.UiAnimationDisplayState _displayState = UiAnimation.UiAnimationDisplayState.Hidden;

    [Header("Misc")]
    [SerializeField] private Camera _extraDiceOverlayCamera;

    [SerializeField] private Light _light;

    // Cached State
    private bool _cachedHeroButtonInteractableState;
    /// <summary>
    /// Captured in Reset before EnableInspectMode forces both buttons on, and written back in
    /// PrepareForExit.
    /// </summary>
    private bool _cachedAbilityButtonInteractableState;

    /// <summary>
    /// Local position captured once in OnAwake; PrepareForExit tweens back to it no matter where
    /// the zoom left the dice.
    /// </summary>
    private Vector3 _dieParentTransformOriginalLocalPosition;
    private float _originalLightShadowStrength;

    [Header("Buttons")]
    [SerializeField] private Button _inspectButton;

    [SerializeField] private Button _pauseButton;
    [SerializeField] private Button _secondaryCombatButton;

    [SerializeField] private Button _heroButton;
    [SerializeField] private Button _abilityButton;

    [Header("Canvas Groups")]
    [SerializeField] private CanvasGroup _backgroundBlockerGroup;

    [SerializeField] private CanvasGroup _heroStatBarsGroup;
    [SerializeField] private CanvasGroup _encounterInfoHeaderGroup;
    [SerializeField] private CanvasGroup _encounterStatusHeaderGroup;

    [SerializeField] private CanvasGroup _statusEffectsGroup;

    [Header("VFX")]
    [SerializeField] private ParticleSystem _inspectButtonVfx;

    [Header("Managers")]
    [SerializeField] private CharacterManager _characterManager;

    [SerializeField] private HeroAbilityDisplayManager _heroAbilityDisplayManager;
    [SerializeField] private PlayerInspectDisplayManager _playerInspectDisplayManager;

    [Header("Dice")]
    [SerializeField] private Transform _dieParentTransform;

    public UiAnimation.UiAnimationDisplayState InspectState {
        get { return this._displayState; }
        // The button particle effect plays while the view is at rest (Hidden or Visible) and stops
        // during the Opening and Closing transitions.
        set {
            this._displayState = value;

            if (this._displayState == UiAnimation.UiAnimationDisplayState.Hidden || this._displayState == UiAnimation.UiAnimationDisplayState.Visible) {
                this._inspectButtonVfx.Play();
            } else {
                this._inspectButtonVfx.Stop();
            }
        }
    }

    private readonly CombatState[] _inspectAllowedCombatStates = new[] {
        CombatState.BetweenWaves, CombatState.BetweenRounds, CombatState.AttackerDiceSelect, CombatState.AttackerRerollSelect
    };

    /// <summary>
    /// True only when the current combat state is one of the four states listed above; the inspect
    /// button, the pause button and portrait clicks all follow it.
    /// </summary>
    public bool InspectAllowed {
        get { return Array.Exists(this._inspectAllowedCombatStates, s => s == CombatManager.Instance.CurrentCombatState.CurrentState); }
    }

    public bool InspectButtonInteractable {
        get { return this._inspectButton.interactable; }
        set {
            // Skips the write when the value is unchanged.
            if (this._inspectButton.interactable == value) {
                return;
            }

            this._inspectButton.interactable = value;
        }
    }

    public GameObject InspectButton {
        get { return this._inspectButton.gameObject; }
    }

    public GameObject HeroPowerInspectCloseButton {
        get { return this._heroAbilityDisplayManager.CloseButton; }
    }

    public GameObject PlayerInspectCloseButton {
        get { return this._playerInspectDisplayManager.CloseButton; }
    }

    private CombatState CombatState {
        get { return CombatManager.Instance.CurrentCombatState.CurrentState; }
    }

    /// <summary>
    /// Registers the tap and event handlers, which OnDestroy removes in the same pairs, and
    /// captures the rest positions before anything moves. ExitInspectMode then starts the UI in its
    /// resting state: Hidden, blocker inactive, overlay camera off.
    /// </summary>
    protected override void OnAwake() {
        base.OnAwake();
        this._inspectButton.onClick.AddListener(OnInspectTapped);
        EventManager.Instance.Subscribe("CombatStateChanged", this.OnCombatStateChanged);
        EventManager.Instance.Subscribe("PlayerPanelPortraitButtonPressed", this.OnPlayerPortraitClicked);

        this._heroButton.interactable = false;

        this._dieParentTransformOriginalLocalPosition = this._dieParentTransform.localPosition;
        this._originalLightShadowStrength = this._light.shadowStrength;

        this.ExitInspectMode();
    }

    private void Update() {
        // Escape acts only when no tutorial is running, no UI window is on the stack and inspect
        // mode is active, so it can close the view but never open it.
        if (!Input.GetKeyDown(KeyCode.Escape)) {
            return;
        }

        if (TutorialManager.Instance.CurrentTutorial != null) {
            return;
        }

        var activeUiWindow = UIManager.Instance.PeekUIWindow();
        if (activeUiWindow != null) {
            return;
        }

        if (InspectMode.InspectModeState == InspectMode.InspectModeStates.Disabled) {
            return;
        }

        this.OnInspectTapped();
    }

    private void OnDestroy() {
        this._inspectButton.onClick.RemoveListener(OnInspectTapped);
        EventManager.Instance.Unsubscribe("CombatStateChanged", this.OnCombatStateChanged);
        EventManager.Instance.Unsubscribe("PlayerPanelPortraitButtonPressed", this.OnPlayerPortraitClicked);
    }

    /// <summary>
    /// Prepares the view for opening and must run before EnableInspectMode: the blocker is
    /// activated at alpha 0 so it can fade in, and the button states are cached while they still
    /// hold their pre-inspect values.
    /// </summary>
    private void Reset() {
        this.InspectState = UiAnimation.UiAnimationDisplayState.Opening;

        this._heroStatBarsGroup.alpha = 1.0f;
        this._pauseButton.interactable = false;
        this._secondaryCombatButton.interactable = false;
        this._backgroundBlockerGroup.alpha = 0.0f;
        this._backgroundBlockerGroup.gameObject.SetActive(true);

        this._extraDiceOverlayCamera.enabled = true;

        this._cachedHeroButtonInteractableState = this._heroButton.interactable;
        this._cachedAbilityButtonInteractableState = this._abilityButton.interactable;
    }

    /// <summary>
    /// Returns early unless the global state is Disabled, so a second call while open starts no new
    /// tweens.
    /// </summary>
    private void EnableInspectMode() {
        if (InspectMode.InspectModeState != InspectMode.InspectModeStates.Disabled) {
            return;
        }

        InspectMode.EnableInspectMode();
        // World position at the moment of opening; both zoom targets are offsets from it.
        var dieParentStartPosition = this._dieParentTransform.position;

        this.InspectState = UiAnimation.UiAnimationDisplayState.Opening;

        // buttons are clickable
        this._heroButton.interactable = true;
        this._abilityButton.interactable = true;

        // dice will zoom in to fill the screen.
        this._dieParentTransform.DOMove(dieParentStartPosition + Vector3.back * 35.0f, 0.25f).SetEase(Ease.OutExpo);
        this._light.DOShadowStrength(0.0f, 0.25f);

        // guardian dice / enemy dice will zoom at different distances
        if (this.CombatState == CombatState.BetweenWaves) {
            this._dieParentTransform.DOMove(dieParentStartPosition + Vector3.back * 41.0f, 0.25f).SetEase(Ease.OutExpo);
            var dieList = CombatCamera.GetManager().DiceDisplayedInCollection;
            foreach (var die in dieList) {
                die.ExplodeFaces(0.5f, 0.7f, 0.5f, true, false);
                this.FadeDieCounter(die, true, 0.25f);
            }
        } else {
            var dieList = CombatCamera.GetManager().DiceDisplayedInCollection;
            foreach (var die in dieList) {
                die.ExplodeFaces(0.6f, 0.6f, 0.6f, true, true);
                this.FadeDieCounter(die, true, 0.25f);
            }
        }

        // background darkens to make probability statics more readable
        this._backgroundBlockerGroup.DOFade(1.0f, 1.0f).SetEase(Ease.OutQuart).OnComplete(() => {
            this.DisplayIntroFinished();
            this.InspectState = UiAnimation.UiAnimationDisplayState.Visible;
        });
        // hero hp / energy bar fades out
        this._heroStatBarsGroup.DOFade(0.1f, 0.5f).SetEase(Ease.OutQuart);

        // encounter header goes away (bad guys hp, wave /round info, etc.)
        this._encounterStatusHeaderGroup.DOFade(0.0f, 0.5f).SetEase(Ease.OutQuart);
        this._encounterInfoHeaderGroup.DOFade(0.2f, 0.5f).SetEase(Ease.OutQuart);

        if (this.InspectModeEnabled != null) {
            this.InspectModeEnabled(true);
        }
    }

    private void DisplayIntroFinished() {

    }

    private void PrepareForExit() {
        // The inspect button path sets Closing first and gets a 0.25 s exit; EnsureClosed does
        // not, so everything runs over 1.0 s.
        var duration = this._displayState == UiAnimation.UiAnimationDisplayState.Closing ? 0.25f : 1.0f;

        // dice return to normal
        this._dieParentTransform.DOLocalMove(this._dieParentTransformOriginalLocalPosition, duration).SetEase(Ease.InOutExpo);
        this._light.DOShadowStrength(this._originalLightShadowStrength, duration).SetEase(Ease.InSine);
        var dieList = CombatCamera.GetManager().DiceDisplayedInCollection;
        foreach (var die in dieList) {
            die.CollapseFaces(false);
            this.FadeDieCounter(die, false, duration);
        }
        // background is no longer darkened and probability statics go back to normal
        this._backgroundBlockerGroup.DOFade(0.0f, duration).SetEase(Ease.OutQuart).OnComplete(() => {
            this.ExitInspectMode();
        });
        // hero hp / energy bar returns!
        this._heroStatBarsGroup.DOFade(1.0f, duration).SetEase(Ease.OutQuart);

        // all good guys info returns
        this._encounterInfoHeaderGroup.DOFade(1.0f, duration).SetEase(Ease.OutQuart);

        // encounter header grows back (bad guys hp, wave /round info, etc.)
        this._encounterStatusHeaderGroup.DOFade(1.0f, duration).SetEase(Ease.OutQuart);

        // buttons return to the interactable state they had before inspecting
        this._heroButton.interactable = this._cachedHeroButtonInteractableState;
        this._abilityButton.interactable = this._cachedAbilityButtonInteractableState;
    }

    /// <summary>
    /// Final step of both the first setup and every close. Alpha values are set directly to finish
    /// any header fade and the blocker is deactivated so it stops covering the screen.
    /// </summary>
    private void ExitInspectMode() {
        InspectMode.InspectModeState = InspectMode.InspectModeStates.Disabled;

        this.InspectState = UiAnimation.UiAnimationDisplayState.Hidden;
        this._heroStatBarsGroup.alpha = 1.0f;
        this._encounterInfoHeaderGroup.alpha = 1.0f;
        this._encounterStatusHeaderGroup.alpha = 1.0f;
        this._pauseButton.interactable = true;
        this._secondaryCombatButton.interactable = true;
        this._backgroundBlockerGroup.gameObject.SetActive(false);

        // The extra overlay camera renders only between Reset and the end of the exit.
        this._extraDiceOverlayCamera.enabled = false;

        if (this.InspectModeEnabled != null) {
            this.InspectModeEnabled(false);
        }
    }

    /// <summary>
    /// Fades the counter and durability overlays on a die: to 0 when fadeOut is true, back to 1
    /// otherwise. Each overlay is skipped if the die has no such child component or the child has
    /// no CanvasGroup.
    /// </summary>
    private void FadeDieCounter(DieDisplay3D die, bool fadeOut, float fadeDuration) {
        var dieCounter = die.GetComponentInChildren<DieCounterDisplay>();
        if (dieCounter != null) {
            var dieCounterCanvasGroup = dieCounter.GetComponent<CanvasGroup>();
            if (dieCounterCanvasGroup != null) {
                dieCounterCanvasGroup.DOFade(fadeOut ? 0.0f : 1.0f, fadeDuration).SetEase(Ease.OutQuart);
            }
        }

        var dieDurability = die.GetComponentInChildren<DieDurabilityDisplay>();
        if (dieDurability != null) {
            var dieDurabilityCanvasGroup = dieDurability.GetComponent<CanvasGroup>();
            if (dieDurabilityCanvasGroup != null) {
                dieDurabilityCanvasGroup.DOFade(fadeOut ? 0.0f : 1.0f, fadeDuration).SetEase(Ease.OutQuart);
            }
        }
    }

    /// <summary>
    /// Runs the exit tweens without setting Closing, so they use the 1 s duration. Hidden, there is
    /// nothing to close and no cached button state to restore.
    /// </summary>
    public void EnsureClosed() {
        if (this._displayState == UiAnimation.UiAnimationDisplayState.Hidden) {
            return;
        }

        this.PrepareForExit();
    }

    public void DisplayGuardianDetail() {
        // A null result here means the player has no equipped power id, or the lookup returned
        // nothing.
        var powerDef = FetchEquippedHeroPowerDefinition();
        if (powerDef == null) {
            this.LogError("Power Definition could not be fetched! Could not display Guardian Detail!");
            return;
        }

        this._playerInspectDisplayManager.Show(powerDef);
    }

    public void DisplayAbilityDetail() {
        var powerDef = FetchEquippedHeroPowerDefinition();
        if (powerDef == null) {
            return;
        }

        this._heroAbilityDisplayManager.Show(
            powerDef.DisplayName,
            powerDef.Description,
            powerDef.ManaCost.ToString(),
            AtlasManager.GetSprite(powerDef.Sprite));
    }

    /// <summary>
    /// Returns null without calling the lookup when the equipped id is null or empty.
    /// </summary>
    private HeroPowerDefinition FetchEquippedHeroPowerDefinition() {
        HeroPowerDefinition result = null;
        var powerId = PlayerController.Instance.Player.EquippedHeroPowerID;
        if (!string.IsNullOrEmpty(powerId)) {
            result = HeroPowerManager.GetDefinition(powerId);
        }
        return result;
    }

    public void DisplayEnemyDetail() {

    }

    public void DisplayDieDetail(DieDisplay3D clickedDieDisplay) {
        // Does nothing for a null die, or when a die display is already open, so repeated clicks
        // do not stack displays.
        if (clickedDieDisplay != null && !UIManager.Instance.IsDieDisplayShown()) {
            UIManager.Instance.ShowDieDisplay(clickedDieDisplay.Die, false, true);
        }
    }

    /// <summary>
    /// Runs on every combat state change and keeps the inspect and pause buttons in step with
    /// InspectAllowed. ExitInspectMode later re-enables pause without this check.
    /// </summary>
    private void OnCombatStateChanged(object sender, Dictionary<string, object> args) {
        this._inspectButton.interactable = this.InspectAllowed;
        this._pauseButton.interactable = this.InspectAllowed;
    }

    /// <summary>
    /// Portrait clicks open the guardian detail only in combat states where inspecting is allowed.
    /// </summary>
    private void OnPlayerPortraitClicked(object sender, Dictionary<string, object> args) {
        if (this.InspectAllowed) {
            this.DisplayGuardianDetail();
        }
    }

    private void OnInspectTapped() {
        if (!this.InspectAllowed) {
            return;
        }

        // Hidden opens the view and Visible closes it. Taps during Opening or Closing are only
        // logged, so a transition cannot be reversed partway through.
        switch (this._displayState) {
            case UiAnimation.UiAnimationDisplayState.Hidden:
                this.Reset();
                this.EnableInspectMode();
                break;
            case UiAnimation.UiAnimationDisplayState.Visible:
                this.InspectState = UiAnimation.UiAnimationDisplayState.Closing;
                this.PrepareForExit();
                break;
            case UiAnimation.UiAnimationDisplayState.Opening:
                this.LogInfo("Combat Inspector is currently opening! Cannot process additional input currently!");
                break;
            case UiAnimation.UiAnimationDisplayState.Closing:
                this.LogInfo("Combat Inspector is currently closing! Cannot process additional input currently!");
                break;
        }
    }
}
