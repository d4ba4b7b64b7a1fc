/*
 * Tests the combat inspect manager and the displays it opens. A Screen hands Make the manager's
 * buttons, canvas groups, overlay camera, sub-displays and die parent. The first test writes the
 * combat state through CombatManager to see in which states the inspect button works. It then runs
 * the open and close animations to their end, checks alphas, the die parent's position and which
 * buttons can be pressed, and shows that Escape waits while a tutorial runs or another window is
 * on top. The second test covers the hero power detail, the player panel opened by an event, the
 * error logged when no hero power is equipped, and a die display that holds one die at a time.
 */
using System.Reflection;
using DiceRPG.ServiceModel.Types;
using DiceRPG.Tests.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class CombatInspectTests
    {
        private sealed class Screen
        {
            public Button Inspect = Make<Button>(), Pause = Make<Button>(), Secondary = Make<Button>(), Hero = Make<Button>(), Ability = Make<Button>();
            public CanvasGroup Blocker = Make<CanvasGroup>(), Bars = Make<CanvasGroup>(), Info = Make<CanvasGroup>(), Status = Make<CanvasGroup>();
            public Camera Overlay = Make<Camera>();
            public Text Name = Make<Text>(), Cost = Make<Text>();
            public Image Icon = Make<Image>();
            public HeroAbilityDisplayManager AbilityDisplay;
            public PlayerInspectDisplayManager PlayerDisplay;
            public Transform Dice = new GameObject("Dice").transform;
            public CombatInspectManager Manager;

            public Screen()
            {
                AbilityDisplay = Make<HeroAbilityDisplayManager>("_name", Name, "_description", Make<Text>(), "_cost", Cost, "_icon", Icon, "_closeButton", Make<Button>());
                PlayerDisplay = Make<PlayerInspectDisplayManager>("_closeButton", Make<Button>());
                // The die parent starts at z = 10 so the zoom can be measured. Opening moves it to
                // 10 - 41 = -31, and closing puts it back at 10.
                Dice.localPosition = new Vector3(0, 0, 10);
                Manager = Make<CombatInspectManager>("_extraDiceOverlayCamera", Overlay, "_light", Make<Light>(), "_inspectButton", Inspect,
                    "_pauseButton", Pause, "_secondaryCombatButton", Secondary, "_heroButton", Hero, "_abilityButton", Ability,
                    "_backgroundBlockerGroup", Blocker, "_heroStatBarsGroup", Bars, "_encounterInfoHeaderGroup", Info,
                    "_encounterStatusHeaderGroup", Status, "_inspectButtonVfx", Make<ParticleSystem>(),
                    "_heroAbilityDisplayManager", AbilityDisplay, "_playerInspectDisplayManager", PlayerDisplay, "_dieParentTransform", Dice);
            }
        }

        /// <summary>
        /// The state is written directly, and the assertions read the buttons right after, with no
        /// frame run in between.
        /// </summary>
        private static void SetState(CombatState state) => CombatManager.Instance.CurrentCombatState.CurrentState = state;

        /// <summary>
        /// A frame follows each key press; the assertions after PressEscape expect its effect to
        /// have happened by then.
        /// </summary>
        private static void PressEscape()
        {
            Input.PressKey(KeyCode.Escape);
            Engine.RunFrame();
        }

        [Fact]
        public void InspectButtonOpensAndClosesInAllowedStatesAndEscapeClosesWhenOnTop()
        {
            using var ui = new UiScene();
            var screen = new Screen();
            var manager = screen.Manager;
            // A die display with a counter child is registered in DiceDisplayedInCollection. This
            // gives opening faces to explode and a counter to fade, and both are checked later.
            var shown = new GameObject("Die").AddComponent<DieDisplay3D>();
            var counter = Child<CanvasGroup>(shown);
            counter.gameObject.AddComponent<DieCounterDisplay>();
            CombatCamera.GetManager().DiceDisplayedInCollection.Add(shown);
            Engine.RunFrame();
            Assert.False(screen.Blocker.gameObject.activeSelf || screen.Overlay.enabled || screen.Hero.interactable);
            // Closing what was never opened leaves the buttons as they are.
            manager.EnsureClosed();
            Assert.True(screen.Ability.interactable);

            // Out of combat the button does nothing, and a state change makes it (and pause) not interactable.
            SetState(CombatState.OutOfCombat);
            Assert.False(screen.Inspect.interactable || screen.Pause.interactable);
            screen.Inspect.onClick.Invoke();
            Assert.Equal(UiAnimation.UiAnimationDisplayState.Hidden, manager.InspectState);

            // Between waves the dice zoom 41 units in, the faces spread and the counters fade; the fades run to their end.
            SetState(CombatState.BetweenWaves);
            Assert.True(screen.Inspect.interactable && screen.Pause.interactable);
            // The first click starts Opening.
            screen.Inspect.onClick.Invoke();
            Assert.Equal(UiAnimation.UiAnimationDisplayState.Opening, manager.InspectState);
            // A second click while the panel is opening does not cancel it: RunUntil still reaches
            // Visible.
            screen.Inspect.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => manager.InspectState == UiAnimation.UiAnimationDisplayState.Visible));
            // When fully open, the blocker is opaque, the stat bars are at 0.1, the info header is
            // at 0.2, and the status header and the die counter are invisible.
            Assert.Equal((1f, 0.1f, 0.2f, 0f, 0f), (screen.Blocker.alpha, screen.Bars.alpha, screen.Info.alpha, screen.Status.alpha, counter.alpha));
            Assert.Equal(new Vector3(0, 0, 10 - 41), screen.Dice.localPosition);
            Assert.True(shown.FacesExploded && screen.Hero.interactable && screen.Overlay.enabled && !screen.Pause.interactable);
            // Opening also turns on inspect mode, with nothing selected yet.
            Assert.Equal(InspectMode.InspectModeStates.EnabledWithNoSelection, InspectMode.InspectModeState);

            // Escape waits while a tutorial runs or another window is on top.
            typeof(TutorialManager).GetProperty("CurrentTutorial").SetValue(TutorialManager.Instance, "intro");
            // No assertion follows this press on its own; the Visible check after the window press
            // covers both waits.
            PressEscape();
            typeof(TutorialManager).GetProperty("CurrentTutorial").SetValue(TutorialManager.Instance, null);
            var window = new GameObject("Window");
            // While the pushed window is on top, Escape leaves the panel Visible; after the pop,
            // Escape starts Closing.
            UIManager.Instance.PushUIWindow(window, true);
            PressEscape();
            Assert.Equal(UiAnimation.UiAnimationDisplayState.Visible, manager.InspectState);
            UIManager.Instance.PopUIWindow(window);
            PressEscape();
            Assert.Equal(UiAnimation.UiAnimationDisplayState.Closing, manager.InspectState);
            Assert.True(Engine.RunUntil(() => manager.InspectState == UiAnimation.UiAnimationDisplayState.Hidden));
            Assert.Equal(new Vector3(0, 0, 10), screen.Dice.localPosition);
            // Closing reverses the open values: blocker 0, stat bars and counter back to 1.
            Assert.Equal((0f, 1f, 1f), (screen.Blocker.alpha, screen.Bars.alpha, counter.alpha));
            Assert.False(screen.Blocker.gameObject.activeSelf || shown.FacesExploded || screen.Hero.interactable);
            Assert.True(screen.Pause.interactable);
            Assert.Equal(InspectMode.InspectModeStates.Disabled, InspectMode.InspectModeState);

            // Closed, Escape does not open it.
            PressEscape();
            Assert.Equal(UiAnimation.UiAnimationDisplayState.Hidden, manager.InspectState);

            // Once destroyed, the manager no longer follows the combat state.
            Object.Destroy(manager.gameObject);
            Engine.RunFrame();
            // Inspect is made non-interactable before the state change. A handler that was still
            // following the combat state would turn it back on, so keeping it false shows the
            // destroyed manager has stopped reacting.
            screen.Inspect.interactable = false;
            SetState(CombatState.BetweenWaves);
            Assert.False(screen.Inspect.interactable);
        }

        [Fact]
        public void DetailsShowTheEquippedHeroPowerAndTheDieDisplayOneDieAtATime()
        {
            using var ui = new UiScene();
            var screen = new Screen();
            // The name, cost and icon come from the player's equipped hero power, Battle Cry with
            // cost 3.
            screen.Manager.DisplayAbilityDetail();
            Assert.Equal(("Battle Cry", "3", "battle_cry"), (screen.Name.text, screen.Cost.text, screen.Icon.sprite.name));
            SetState(CombatState.AttackerDiceSelect);
            // In the AttackerDiceSelect state, the portrait event opens the player panel with the
            // same hero power.
            EventManager.Instance.RaiseEvent("PlayerPanelPortraitButtonPressed", null);
            Assert.Equal("battle_cry", screen.PlayerDisplay.HeroPower.ID);
            Assert.True(screen.PlayerDisplay.gameObject.activeSelf);

            // With no hero power equipped, DisplayGuardianDetail logs an error instead of
            // throwing, and the test goes on.
            GameFixture.Player.EquippedHeroPowerID = null;
            screen.Manager.DisplayGuardianDetail();
            Assert.Contains(ui.Scene.Errors, error => error.Contains("Could not display Guardian Detail"));

            // The die display shows one die at a time; its close button, or Escape when it is on top, lets the next one open.
            Text name = Make<Text>();
            Button close = Make<Button>();
            // The die display is never handed to the manager, yet the calls below reach it. It
            // starts hidden.
            var dieDisplay = Make<DieDisplayManager>("_name", name, "_closeButton", close);
            Assert.False(dieDisplay.gameObject.activeSelf);
            // A null die shows nothing.
            screen.Manager.DisplayDieDetail(null);
            Assert.False(UIManager.Instance.IsDieDisplayShown());
            Die iron = GameFixture.Player.AllDice[0], fire = GameFixture.Player.AllDice[2];
            screen.Manager.DisplayDieDetail(Display(iron));
            // The second call comes while Iron Die is shown and is ignored: the name and
            // DisplayedDie stay on iron.
            screen.Manager.DisplayDieDetail(Display(fire));
            Assert.Equal(("Iron Die", iron), (name.text, UIManager.Instance.DisplayedDie));
            Assert.Same(dieDisplay.gameObject, UIManager.Instance.PeekUIWindow());
            // Close hides the display and takes it off the window stack, so Fire Die can open
            // next.
            close.onClick.Invoke();
            Assert.False(dieDisplay.gameObject.activeSelf || UIManager.Instance.IsDieDisplayShown());
            Assert.Null(UIManager.Instance.PeekUIWindow());
            screen.Manager.DisplayDieDetail(Display(fire));
            Assert.Equal("Fire Die", name.text);
            // Escape closes the die display because it is the top window.
            PressEscape();
            Assert.False(dieDisplay.gameObject.activeSelf || UIManager.Instance.IsDieDisplayShown());
        }

        /// <summary>
        /// Builds a 3D die display holding the given die, used only as an argument to
        /// DisplayDieDetail.
        /// </summary>
        private static DieDisplay3D Display(Die die)
        {
            var display = new GameObject("Die").AddComponent<DieDisplay3D>();
            display.Die = die;
            return display;
        }
    }
}
