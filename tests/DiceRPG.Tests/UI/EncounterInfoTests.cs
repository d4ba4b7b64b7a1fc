/*
 * Tests the encounter info panel. Show fills the title, wave range, star goals, earned stars, cost
 * and featured quest, pushes the panel as the top UI window and raises DisplayEncounterInfo. The
 * Enter button reports the encounter and a gold cost to EnterEncounter and closes the panel. For a
 * colosseum, Show waits for the server time before the canvas appears. A free entry reports a cost
 * of 0 and records its time under the PlayerPrefs key LastFreeColosseum, so the next showing asks
 * for gold until that time is 25 hours old.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.Tests.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class EncounterInfoTests
    {
        [Fact]
        public void ShowFillsThePanelAndColosseumEntryIsFreeOncePerPeriod()
        {
            using var ui = new UiScene();
            GameFixture.StartFramework();
            ui.Game.Listen("DisplayEncounterInfo");
            Sprite stamina = new Sprite(), noStamina = new Sprite(), gold = new Sprite();
            var canvas = new GameObject("Canvas");
            Text title = Make<Text>(), waves = Make<Text>(), three = Make<Text>(), two = Make<Text>(), one = Make<Text>(), cost = Make<Text>();
            var costContainer = new GameObject("Cost");
            var costImage = Make<Image>();
            var stars = Enumerable.Range(0, 3).Select(i => new GameObject("Star")).ToArray();
            var quest = Make<PlayerQuestViewUI>();
            var info = Make<EncounterInfo>("_staminaSprite", stamina, "_noStaminaSprite", noStamina, "_goldSprite", gold, "_canvas", canvas,
                "_title", title, "_waves", waves, "_threeStarsTurns", three, "_twoStarsTurns", two, "_oneStarsTurns", one,
                "_costContainer", costContainer, "_costImage", costImage, "_cost", cost, "_enterButton", Make<Button>(),
                "_closeButton", Make<Button>(), "_starsPanel", Make<StarsPanel>("_stars", stars), "_questPanel", quest);
            var entered = new List<(MapEncounter, int)>();
            info.EnterEncounter += (encounter, goldCost) => entered.Add((encounter, goldCost));
            Assert.False(canvas.activeSelf);

            var forest = new MapEncounter { ID = "forest_1", Title = "TEXT_ENCOUNTER_FOREST", EncounterType = EncounterType.PVE,
                StaminaCost = 25, WaveCountMin = 2, WaveCountMax = 3, GoldTurns = 4, SilverTurns = 8 };
            // Two stars earned switch on the first two of the three star objects.
            GameFixture.Player.Stars["forest_1"] = 2;
            var featured = new DiceRPG.ServiceModel.Types.Definition.PlayerQuest { EncounterID = "forest_1" };
            GameFixture.Player.ActiveQuests.Add(featured);
            info.Show(forest);
            // The wave text joins WaveCountMin and WaveCountMax; the cost shown is the stamina
            // cost.
            Assert.Equal(("Forest Clearing", "2 - 3", "25"), (title.text, waves.text, cost.text));
            Assert.Equal(("Win in 4 turns or less", "Win in 8 turns or less", "Win in 9 turns or more"), (three.text, two.text, one.text));
            Assert.Equal(new[] { true, true, false }, stars.Select(star => star.activeSelf));
            Assert.Same(noStamina, costImage.sprite);
            Assert.True(canvas.activeSelf && costContainer.activeSelf);
            Assert.True(quest.gameObject.activeSelf);
            // The active quest whose EncounterID matches the encounter is shown in the quest
            // panel.
            Assert.Same(featured, quest.Quest);
            Assert.Same(info.gameObject, UIManager.Instance.PeekUIWindow());
            Assert.Equal(new[] { "DisplayEncounterInfo" }, ui.Game.Events);

            // Enter passes "no gold price" (-1) and closes the panel.
            info.EnterButton.onClick.Invoke();
            // An encounter that is not a colosseum passes -1 as its gold cost.
            Assert.Equal((forest, -1), entered.Single());
            Assert.False(canvas.activeSelf);
            Assert.Null(UIManager.Instance.PeekUIWindow());

            // A colosseum fetches the server time first; the first entry is free and is recorded at the server time.
            var arena = new MapEncounter { ID = "arena", Title = "TEXT_ENCOUNTER_FOREST", EncounterType = EncounterType.PVE,
                Tags = new List<EncounterTags> { EncounterTags.Colosseum }, StaminaCost = 5, GoldCost = 30, WaveCountMin = 1, WaveCountMax = 1 };
            // Showing a colosseum waits for the server time, so each showing steps the engine
            // until the canvas is on before reading the cost.
            Func<string> showArena = () =>
            {
                info.Show(arena);
                Assert.True(Engine.RunUntil(() => canvas.activeSelf));
                return cost.text;
            };
            Assert.Equal("Free", showArena());
            // WaveCountMin and WaveCountMax are both 1, so the wave text is "1", and the cost
            // image switches to the gold sprite.
            Assert.Equal(("1", gold), (waves.text, costImage.sprite));
            info.EnterButton.onClick.Invoke();
            // The free entry reports a gold cost of 0.
            Assert.Equal((arena, 0), entered.Last());
            // The entry time is written to PlayerPrefs after the click rather than during it, so
            // the test waits for the key to be filled.
            Assert.True(Engine.RunUntil(() => PlayerPrefs.GetString("LastFreeColosseum") != ""));
            // Straight after a free entry, the cost shown is GoldCost, 30.
            Assert.Equal("30", showArena());
            info.Hide();
            // An entry time 25 hours in the past makes the next entry free again.
            PlayerPrefs.SetString("LastFreeColosseum", DateTime.UtcNow.AddHours(-25).ToString());
            Assert.Equal("Free", showArena());
            info.Hide();
            Assert.False(canvas.activeSelf);

            // A null encounter logs "invalid map encounter" and leaves the canvas hidden.
            info.Show(null);
            Assert.False(canvas.activeSelf);
            Assert.Contains(ui.Scene.Errors, error => error.Contains("invalid map encounter"));
        }
    }
}
