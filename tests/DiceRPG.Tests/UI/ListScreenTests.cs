using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using DiceRPG.Tests.Game;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class ListScreenTests
    {
        [Fact]
        public void QuestPopupListsActiveQuestsOrStaysHidden()
        {
            using var ui = new UiScene();
            var container = new GameObject("Quests").transform;
            var prefab = Make<PlayerQuestViewUI>().gameObject;
            var popup = Make<QuestPopupUI>("_questContainer", container, "_questUIPrefab", prefab);
            var fade = popup.gameObject.AddComponent<CanvasGroup>();
            Assert.True(Engine.RunUntil(() => !popup.gameObject.activeSelf));

            popup.Display();
            Assert.False(popup.gameObject.activeSelf);
            Assert.Empty(container);

            var quests = GameFixture.Player.ActiveQuests;
            quests.AddRange(new[] { new PlayerQuest(), new PlayerQuest() });
            popup.Display();
            Assert.True(popup.gameObject.activeSelf);
            Assert.True(Engine.RunUntil(() => popup.DisplayState == UiAnimation.UiAnimationDisplayState.Visible));
            Assert.Equal(1f, fade.alpha);
            Assert.Equal(quests, container.Cast<Transform>().Select(view => view.GetComponent<PlayerQuestViewUI>().Quest));

            // Shown again, the popup lists each quest once.
            popup.Display();
            Engine.RunFrame();
            Assert.Equal(quests, container.Cast<Transform>().Select(view => view.GetComponent<PlayerQuestViewUI>().Quest));
        }

        [Fact]
        public void AchievementPagesFollowTheGridAndCellsShowProgressAndRewards()
        {
            using var ui = new UiScene(false);
            var manager = AchievementsManager.GetManager();
            Assert.True(Engine.RunUntil(() => manager.Loaded));
            PlayerPrefs.SetString("Achievement_2", "12");
            PlayerPrefs.SetString("Achievement_3", "5");

            // 250 high, 10 + 10 padding, 100 cells 10 apart: two rows of one column, so three achievements make two pages.
            var grid = Make<GridLayoutGroup>();
            grid.constraintCount = 1;
            grid.spacing = new Vector2(0, 10);
            grid.padding = new RectOffset(0, 0, 10, 10);
            var parent = Make<RectTransform>();
            parent.rect = new Rect(0, 0, 100, 250);
            var cell = new GameObject("Cell").AddComponent<AchievementViewUI>();
            foreach (var (name, type) in new[] { ("_title", typeof(Text)), ("_description", typeof(Text)), ("_progress", typeof(Slider)), ("_icon", typeof(Image)) })
            {
                var part = new GameObject(name);
                part.transform.SetParent(cell.transform);
                Set(cell, name, part.AddComponent(type));
            }
            Button previous = Make<Button>(), next = Make<Button>();
            var pages = Make<Text>();
            var panel = Make<AchievementDialogPanel>("_grid", grid, "_achievementCell", cell.gameObject, "_parentContainer", parent.gameObject,
                "_previousButton", previous, "_nextButton", next, "_pagesText", pages);
            Assert.Equal((15f, 12), (grid.spacing.y, grid.padding.top));

            panel.Show();
            Assert.Equal(("1 / 2", 2), (pages.text, grid.transform.Cast<Transform>().Count()));
            var first = grid.transform.Cast<Transform>().Select(child => child.GetComponent<AchievementViewUI>()).ToArray();
            next.onClick.Invoke();
            Engine.RunFrame();
            Assert.Equal(("2 / 2", 1), (pages.text, grid.transform.Cast<Transform>().Count()));
            next.onClick.Invoke();
            Assert.Equal("2 / 2", pages.text);
            previous.onClick.Invoke();
            previous.onClick.Invoke();
            Assert.Equal("1 / 2", pages.text);

            // One-step achievement: description alone; 12 of 10: capped counter in the completed colour; the rest in progress.
            Assert.Equal(("First Victory", "Win an encounter."), (Field<Text>(first[0], "_title").text, Field<Text>(first[0], "_description").text));
            Assert.EndsWith("\n<color=#D8B616>10/</color>10", Field<Text>(first[1], "_description").text);
            Assert.Equal((1f, (Color)new Color32(216, 182, 22, 255)), (Field<Slider>(first[1], "_progress").value, Field<Image>(first[1], "_icon").color));
            var third = Object.Instantiate(cell);
            third.Load(manager.Definitions[2]);
            Assert.EndsWith("\n<color=#FDEA6A>5/</color>25", Field<Text>(third, "_description").text);
            Assert.Equal(0.2f, Field<Slider>(third, "_progress").value, 3);

            Assert.Equal(new[] { "50 Gold", "5 Gems", "1 Gem" }, manager.Definitions.Select(definition => definition.RewardText()));
        }

        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
    }
}
