/*
 * Tests the character screen's manager in a scene assembled by hand. Each test builds a Screen,
 * handing Make the component type plus pairs of field names and values, then drives the manager
 * through button clicks and public calls and asserts on visibility, sprites, header text and named
 * events. GameFixture supplies the player, and StartFramework runs in the tests that read
 * framework events or purchases. The tests cover three areas in turn: the tabs with the back and
 * close swap, equipping a die through the inventory, and the store rows with one purchase, which
 * fails with the error "unpaid".
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiceRPG.ServiceModel.Types;
using DiceRPG.Tests.Game;
using Soldalio.Framework;
using Soldalio.Framework.PurchasesSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class CharacterScreenTests
    {
        /// <summary>The character screen with its tabs and pages, as the scene holds it; the pages start hidden.</summary>
        private sealed class Screen
        {
            /// <summary>
            /// Active and Inactive are separate objects, so the tab assertions can tell by
            /// reference which tab holds the active sprite.
            /// </summary>
            public Sprite Active = new Sprite(), Inactive = new Sprite();
            public Button CharacterTab = Tab(), DiceTab = Tab(), ForgeTab = Tab(), ShopTab = Tab(), Close = Make<Button>(), Back = Make<Button>();
            public GameObject Inventory = new GameObject("Inventory");
            public CharacterSheet Sheet;
            public DiceInventoryManager Dice = Make<DiceInventoryManager>();
            public DiceForgeDisplayManager Forge = Make<DiceForgeDisplayManager>();
            public Transform Rows = new GameObject("Rows").transform;
            public PremiumShopManager Shop;
            public Text Header = Make<Text>();
            public CharacterManager Manager;

            /// <summary>
            /// Sheet, Shop and Manager are built here rather than in initializers because C# field
            /// initializers cannot read other instance fields such as Inventory, Rows or the tabs.
            /// </summary>
            public Screen()
            {
                Sheet = Make<CharacterSheet>("_inventory", Inventory);
                Shop = Make<PremiumShopManager>("_entryPrefab", RowPrefab(), "_entryContainer", Rows);
                Manager = Make<CharacterManager>("_activeTabSprite", Active, "_inactiveTabSprite", Inactive, "_characterTab", CharacterTab,
                    "_diceInventoryTab", DiceTab, "_diceForgeTab", ForgeTab, "_premiumShopTab", ShopTab, "_headerText", Header,
                    "_closeButton", Close, "_backButton", Back, "_characterSheetManager", Sheet, "_diceInventoryManager", Dice,
                    "_diceForgeManager", Forge, "_premiumVendor", Shop, "_tabsContainer", new GameObject("Tabs"));
                // Every page is hidden after the manager exists, so each test starts with nothing
                // shown. Inventory is a plain GameObject and is listed through its transform to
                // fit the Component array.
                foreach (var page in new Component[] { Sheet, Dice, Forge, Shop, Inventory.transform })
                    page.gameObject.SetActive(false);
            }
        }

        // A store row prefab: the entry with its texts, images and buttons as its children.
        private static PremiumStoreEntry RowPrefab()
        {
            // The row stays inactive while its children and fields are set and is switched on just
            // before it is returned as the prefab.
            var row = new GameObject("Row");
            row.SetActive(false);
            var entry = row.AddComponent<PremiumStoreEntry>();
            foreach (string text in new[] { "_title", "_priceText", "_description", "_bonusDescription" })
                Set(entry, text, Child<Text>(entry));
            Set(entry, "_icon", Child<Image>(entry));
            Set(entry, "_gemPrice", Child<Image>(entry));
            Set(entry, "_purchaseButton", Child<Button>(entry));
            Set(entry, "_saleButton", Child<Button>(entry));
            // _saleDisplay holds a GameObject, so the child Transform is turned into its
            // gameObject.
            Set(entry, "_saleDisplay", Child<Transform>(entry).gameObject);
            row.SetActive(true);
            return entry;
        }

        /// <summary>
        /// Reads a non-public instance field by name. GetField returns null for a name that does
        /// not exist, so a misspelled name makes GetValue throw NullReferenceException.
        /// </summary>
        private static object Get(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        [Fact]
        public void TabsShowTheirPagesAndTheInventorySwapsBackAndClose()
        {
            using var ui = new UiScene();
            GameFixture.StartFramework();
            ui.Game.Listen("CharacterScreenOpened", "CharacterScreenClosed");
            var screen = new Screen();
            // The manager's object starts inactive; the check after the loop shows that clicking
            // the tabs turns it on.
            Assert.False(screen.Manager.gameObject.activeSelf);
            var tabs = new[] { screen.CharacterTab, screen.DiceTab, screen.ForgeTab, screen.ShopTab };
            var pages = new Component[] { screen.Sheet, screen.Dice, screen.Forge, screen.Shop };
            var tutorial = GameFixture.Player.TutorialState;

            // Each tab shows its page and header and takes the active sprite; the shop opens after the tutorial map.
            tutorial.TutorialMapProgress = 1;
            // TutorialMapComplete is set only just before the fourth click. ShopTab.interactable
            // therefore reads false after the first three clicks and true after the shop tab,
            // which is what i == 3 expects.
            var expected = new[] { "Profile", "Dice Inventory", "Dice Forge", "Shop" };
            for (int i = 0; i < tabs.Length; i++)
            {
                if (i == 3)
                    tutorial.TutorialMapComplete = true;
                tabs[i].onClick.Invoke();
                Assert.Equal(expected[i], screen.Header.text);
                // For i = 1 the expected sprites are Inactive, Active, Inactive, Inactive,
                // compared by reference.
                Assert.Equal(tabs.Select(tab => tab == tabs[i] ? screen.Active : screen.Inactive), tabs.Select(tab => tab.GetComponent<Image>().sprite));
                // The comparison with pages[i] is true only at index i, so exactly one page may be
                // active after each click.
                Assert.Equal(pages.Select(page => page == pages[i]), pages.Select(page => page.gameObject.activeSelf));
                Assert.Equal(i == 3, screen.ShopTab.interactable);
            }
            Assert.True(screen.Manager.gameObject.activeSelf);
            // The active map stays hidden while the screen is open; Close shows it again below.
            Assert.False(UIManager.Instance.ActiveMapShown);

            // A highlighted die is shown once; the next plain visit has none.
            var die = GameFixture.Player.AllDice[0];
            // Passing a die sets HighlightDie. The call with null and true then clears it.
            screen.Manager.ShowDiceInventory(die);
            Assert.Same(die, screen.Dice.HighlightDie);
            screen.Manager.ShowDiceInventory(null, true);
            Assert.Null(screen.Dice.HighlightDie);

            // The sheet's inventory swaps close for back; Back returns to the sheet with close again.
            screen.Manager.ShowItemInventory(null);
            // The item inventory and the Back button are shown together while Close is hidden.
            Assert.True(screen.Inventory.activeSelf && screen.Back.gameObject.activeSelf);
            Assert.False(screen.Close.gameObject.activeSelf);
            screen.Back.onClick.Invoke();
            Assert.False(screen.Inventory.activeSelf || screen.Back.gameObject.activeSelf);
            Assert.True(screen.Close.gameObject.activeSelf && screen.Sheet.gameObject.activeSelf);
            Assert.Equal("Profile", screen.Header.text);

            screen.Close.onClick.Invoke();
            Assert.False(screen.Manager.gameObject.activeSelf || screen.Sheet.gameObject.activeSelf);
            Assert.True(UIManager.Instance.ActiveMapShown);
            Assert.Equal("CharacterScreenClosed", ui.Game.Events.Last());
            // Eight is the number of navigations made before Close: four tab clicks, two
            // ShowDiceInventory calls, ShowItemInventory and Back.
            Assert.Equal(8, ui.Game.Events.Count(name => name == "CharacterScreenOpened"));
        }

        [Fact]
        public void DiceInventoryEquipsTheDieItIsAskedTo()
        {
            using var ui = new UiScene();
            var screen = new Screen();
            var die = new Die("mystic_die");
            // The die is given to the player before the inventory is asked to equip it. This test
            // runs without StartFramework, on UiScene's setup alone.
            PlayerController.Instance.AwardDie(die, false, true);
            screen.Manager.ShowDiceInventory(die, false, true);
            Assert.Contains(die, GameFixture.Player.EquippedDice);
        }

        [Fact]
        public void ShopPageListsTheOffersAndARowBuysItsOwnOfferFromTheStore()
        {
            using var ui = new UiScene();
            GameFixture.StartFramework();
            var purchases = SoldalioUnityFramework.GetFramework().Purchases;
            // The offers arrive after startup, so the engine is stepped until AvailablePurchases
            // is set. RunUntil returns false on timeout, which fails the test instead of letting
            // it hang.
            Assert.True(Engine.RunUntil(() => purchases.AvailablePurchases != null));
            var screen = new Screen();
            GameFixture.Player.TutorialState.TutorialMapComplete = true;

            // Shown twice: the rows of the first showing are replaced, one row per offer.
            screen.ShopTab.onClick.Invoke();
            // The premium page is shown a second time to check that the rows from the first
            // showing are replaced. The frame that follows lets those rows leave Rows before the
            // children are counted.
            screen.Manager.Show(CharacterManager.CharacterViewLocation.Premium, true);
            Engine.RunFrame();
            var rows = screen.Rows.Cast<Transform>().Select(row => row.GetComponent<PremiumStoreEntry>()).ToList();
            // The sequences are compared element by element, so the rows must follow the order of
            // the offers and there must be exactly one row per offer.
            Assert.Equal(purchases.AvailablePurchases, rows.Select(row => row.PurchaseInfo));

            var results = new List<PurchaseInfoEventArgs>();
            // The handler is attached before the click so the completion raised by this purchase
            // is captured.
            purchases.PurchaseComplete += (sender, args) => results.Add(args);
            ((Button)Get(rows[1], "_purchaseButton")).onClick.Invoke();
            Engine.RunFrame();
            // Assert.Single fails unless exactly one completion was raised; its error carries
            // "unpaid".
            Assert.Equal("Purchase Failed with Error: unpaid", Assert.Single(results).Error);
            // The log names the ProductID of rows[1], which shows that the second row's button
            // buys its own offer and not another row's.
            Assert.Contains("Purchase requested... ID: " + rows[1].PurchaseInfo.ProductID, ui.Scene.Logs);
        }
    }
}
