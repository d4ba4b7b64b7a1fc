/*
 * Two tests on scenes built with UiScene(false). The first checks that the battle trail manager
 * takes a trail from the pool for the requested type, places it relative to the combat canvas,
 * moves it to its target and then hides it, and logs an error for a type with no pool. The second
 * checks the nav point label format, switching language with an unknown name ignored, and sprite
 * lookups in atlases together with the errors logged for lookups that fail.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class EffectsAndTermsTests
    {
        [Fact]
        public void TrailsFlyFromTheirPoolToTheTargetAndHideAfter()
        {
            using var ui = new UiScene(false);
            GameObject attack = new GameObject("Attack"), mana = new GameObject("Mana");
            var canvas = Make<RectTransform>();
            // The canvas sits at x = 10. Trail positions are checked in its local space, so the
            // source at (11, 2, 0) gives a start of (1, 2, 0).
            canvas.position = new Vector3(10, 0, 0);
            var manaTarget = new GameObject("ManaBar").transform;
            manaTarget.localPosition = new Vector3(0, 50, 0);
            var trails = Make<BattleTrailEffectManager>("_combatCanvasRectTransform", canvas, "_combatCanvasCamera", Make<Camera>(),
                "_diceCamera", Make<Camera>(), "_attackTrails", new[] { attack }, "_aoeTrails", new GameObject[0],
                "_manaGainedTrails", new[] { mana }, "_manaGainedTarget", manaTarget);
            Assert.False(attack.activeSelf || mana.activeSelf);
            Transform source = new GameObject("Die").transform, target = new GameObject("Enemy").transform;
            source.position = new Vector3(11, 2, 0);
            target.position = new Vector3(30, 40, 0);

            trails.PerformTrailEffect(BattleTrailEffectManager.TrailType.Attack, 0.05f, source, target);
            Assert.True(attack.activeSelf);
            Assert.Equal(new Vector3(1, 2, 0), attack.transform.localPosition);
            // No pool is given for Fire, so the request logs "trail were null" and shows nothing.
            trails.PerformTrailEffect(BattleTrailEffectManager.TrailType.Fire, 0.05f, source, target);
            Assert.Contains(ui.Scene.Errors, error => error.Contains("trail were null"));
            // With a null target, the mana trail flies to _manaGainedTarget and ends at its local
            // (0, 50, 0).
            trails.PerformTrailEffect(BattleTrailEffectManager.TrailType.ManaGained, 0.05f, source, null);
            Assert.True(Engine.RunUntil(() => !attack.activeSelf && !mana.activeSelf));
            // The attack trail ends at the target, (30, 40, 0) minus the canvas's (10, 0, 0),
            // which is (20, 40, 0).
            Assert.Equal(new Vector3(20, 40, 0), attack.transform.localPosition);
            Assert.Equal(new Vector3(0, 50, 0), mana.transform.localPosition);
        }

        [Fact]
        public void NavPointLabelLanguagesTermsAndAtlasSprites()
        {
            using var ui = new UiScene(false);
            var navPoint = Make<ToolNavPoint>();
            var label = Child<Text>(navPoint);
            Engine.RunFrame();
            // The label is Name followed by the index in brackets. With no name and index -1 it
            // reads "(-1)", and it updates on the next frame.
            Assert.Equal("(-1)", label.text);
            (navPoint.Name, navPoint.NavPointIndex) = ("Cave", 3);
            Engine.RunFrame();
            Assert.Equal("Cave(3)", label.text);

            var setLanguage = Make<SetLanguage>();
            try
            {
                Assert.Equal("Shop", ScriptLocalization.TEXT_SHOP);
                // Klingon is not a known language, so applying it leaves Spanish in place and the
                // same assertion holds on both passes.
                foreach (string language in new[] { "Spanish", "Klingon" })
                {
                    setLanguage._Language = language;
                    setLanguage.ApplyLanguage();
                    Assert.Equal(("Spanish", "Tienda"), (LocalizationManager.CurrentLanguage, ScriptLocalization.TEXT_SHOP));
                }
            }
            finally
            {
                // The current language is static and outlives the scene, so English is restored
                // even if an assertion fails.
                LocalizationManager.CurrentLanguage = "English";
            }

            Assert.Equal("battle_cry", AtlasManager.GetSprite("HeroPowers/battle_cry").name);
            // The sprite path is looked up case-insensitively at least for the folder part:
            // "heropowers/second_wind" finds the sprite listed under "HeroPowers/second_wind".
            Assert.Equal("second_wind", AtlasManager.GetSpriteFromAtlas("HeroPowers", "heropowers/second_wind").name);
            Assert.True(Atlas.Load("HeroPowers").ContainsSprite("HeroPowers/second_wind"));
            Assert.Null(AtlasManager.GetSprite("HeroPowers/unknown"));
            Assert.Null(AtlasManager.GetSpriteFromAtlas("HeroPowers", "unknown"));
            Assert.Null(AtlasManager.GetSpriteFromAtlas("Missing", "unknown"));
            // Each of the three null lookups above logs exactly one of these atlas errors.
            Assert.Equal(3, ui.Scene.Errors.FindAll(error => error.Contains("No atlas mapping") || error.Contains("not found in Atlas")
                || error.Contains("Atlas not found")).Count);
        }
    }
}
