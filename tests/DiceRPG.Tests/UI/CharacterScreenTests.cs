using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.Tests.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class CharacterScreenTests
    {
        [Fact]
        public void TabsShowTheirPagesAndTheInventorySwapsBackAndClose()
        {
            using var ui = new UiScene();
            ui.Game.Listen("CharacterScreenOpened", "CharacterScreenClosed");
            var (active, inactive) = (new Sprite(), new Sprite());
            Button characterTab = Tab(), diceTab = Tab(), forgeTab = Tab(), shopTab = Tab(), close = Make<Button>(), back = Make<Button>();
            var inventory = new GameObject("Inventory");
            var sheet = Make<CharacterSheet>("_inventory", inventory);
            var dice = Make<DiceInventoryManager>();
            var forge = Make<DiceForgeDisplayManager>();
            var shop = Make<PremiumShopManager>();
            var header = Make<Text>();
            var screen = Make<CharacterManager>("_activeTabSprite", active, "_inactiveTabSprite", inactive, "_characterTab", characterTab,
                "_diceInventoryTab", diceTab, "_diceForgeTab", forgeTab, "_premiumShopTab", shopTab, "_headerText", header,
                "_closeButton", close, "_backButton", back, "_characterSheetManager", sheet, "_diceInventoryManager", dice,
                "_diceForgeManager", forge, "_premiumVendor", shop, "_tabsContainer", new GameObject("Tabs"));
            Assert.False(screen.gameObject.activeSelf);
            var tabs = new[] { characterTab, diceTab, forgeTab, shopTab };
            var pages = new Component[] { sheet, dice, forge, shop };
            foreach (var page in pages.Append(inventory.transform))
                page.gameObject.SetActive(false);
            var tutorial = GameFixture.Player.TutorialState;

            // Each tab shows its page and header and takes the active sprite; the shop opens after the tutorial map.
            tutorial.TutorialMapProgress = 1;
            var expected = new[] { "Profile", "Dice Inventory", "Dice Forge", "Shop" };
            for (int i = 0; i < tabs.Length; i++)
            {
                if (i == 3)
                    tutorial.TutorialMapComplete = true;
                tabs[i].onClick.Invoke();
                Assert.Equal(expected[i], header.text);
                Assert.Equal(tabs.Select(tab => tab == tabs[i] ? active : inactive), tabs.Select(tab => tab.GetComponent<Image>().sprite));
                Assert.Equal(pages.Select(page => page == pages[i]), pages.Select(page => page.gameObject.activeSelf));
                Assert.Equal(i == 3, shopTab.interactable);
            }
            Assert.True(screen.gameObject.activeSelf);
            Assert.False(UIManager.Instance.ActiveMapShown);

            // A highlighted die is shown once; the next plain visit has none.
            var die = GameFixture.Player.AllDice[0];
            screen.ShowDiceInventory(die);
            Assert.Same(die, dice.HighlightDie);
            screen.ShowDiceInventory(null, true);
            Assert.Null(dice.HighlightDie);

            // The sheet's inventory swaps close for back; Back returns to the sheet with close again.
            screen.ShowItemInventory(null);
            Assert.True(inventory.activeSelf && back.gameObject.activeSelf);
            Assert.False(close.gameObject.activeSelf);
            back.onClick.Invoke();
            Assert.False(inventory.activeSelf || back.gameObject.activeSelf);
            Assert.True(close.gameObject.activeSelf && sheet.gameObject.activeSelf);
            Assert.Equal("Profile", header.text);

            close.onClick.Invoke();
            Assert.False(screen.gameObject.activeSelf || sheet.gameObject.activeSelf);
            Assert.True(UIManager.Instance.ActiveMapShown);
            Assert.Equal("CharacterScreenClosed", ui.Game.Events.Last());
            Assert.Equal(8, ui.Game.Events.Count(name => name == "CharacterScreenOpened"));
        }
    }
}
