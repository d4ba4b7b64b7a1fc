using System.Collections.Generic;
using DiceRPG.Tests.Game;
using Soldalio.Framework.PurchasesSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DiceRPG.Tests.UI.UiScene;

namespace DiceRPG.Tests.UI
{
    public class PremiumStoreEntryTests
    {
        private sealed class Offer : IPurchaseInfo
        {
            public string ProductID { get; set; }
            public PurchaseType Type { get; set; }
            public string Icon { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public string SaleText { get; set; }
            public int AwardCount { get; set; }
            public double Price { get; set; }
            public string CurrencyCode { get; set; }
            public string Payload { get; set; }
            public string BonusText { get; set; }
        }

        private sealed class Row
        {
            public Text Title = Make<Text>(), Price = Make<Text>(), Description = Make<Text>(), Bonus = Make<Text>();
            public Image Icon = Make<Image>(), GemPrice = Make<Image>();
            public Sprite[] Icons = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
            public Button Buy = Make<Button>(), Sale = Make<Button>();
            public GameObject SaleDisplay = new GameObject("Sale");
            public PremiumStoreEntry Entry;
            public List<IPurchaseInfo> Bought = new List<IPurchaseInfo>();

            public Row() => Entry = Make<PremiumStoreEntry>("_title", Title, "_icon", Icon, "_gemIcon", Icons[0], "_goldIcon", Icons[1],
                "_reviveTokenIcon", Icons[2], "_staminaIcon", Icons[3], "_priceText", Price, "_gemPrice", GemPrice, "_description", Description,
                "_bonusDescription", Bonus, "_purchaseButton", Buy, "_saleButton", Sale, "_saleDisplay", SaleDisplay);

            public bool[] Shown => new[] { SaleDisplay.activeSelf, Sale.gameObject.activeSelf, Bonus.gameObject.activeSelf, GemPrice.gameObject.activeSelf };
        }

        [Theory]
        [InlineData("gems_pack_small", 0)]
        [InlineData("gold_pack_small", 1)]
        [InlineData("revive_tokens_3", 2)]
        public void DisplayFillsTheRowWithTheIconOfThePurchaseType(string productId, int icon)
        {
            using var ui = new UiScene(false);
            var row = new Row();
            var offer = new Offer { ProductID = productId, AwardCount = 100, Price = 0.99, CurrencyCode = "USD", Description = "A pouch" };
            row.Entry.Display(offer, row.Bought.Add);
            Assert.Equal(("100", "0.99 USD", "A pouch"), (row.Title.text, row.Price.text, row.Description.text));
            Assert.Same(row.Icons[icon], row.Icon.sprite);
            Assert.Equal(new[] { false, false, false, false }, row.Shown);
        }

        [Fact]
        public void SaleAndBonusShowAndStaminaRowsClearThemAndBothButtonsBuyTheShownOffer()
        {
            using var ui = new UiScene(false);
            GameFixture.StartFramework();
            var row = new Row();

            // A gem-priced offer on sale with a bonus: whole-number price, sale, bonus and gem image shown.
            var sale = new Offer { ProductID = "gems", AwardCount = 5, Price = 250.7, SaleText = "", BonusText = "TEXT_AWARD_GEMS" };
            row.Entry.Display(sale, row.Bought.Add, true);
            Assert.Equal(("250", "{0} Gems"), (row.Price.text, row.Bonus.text));
            Assert.Equal(new[] { true, true, true, true }, row.Shown);
            row.Buy.onClick.Invoke();
            row.Sale.onClick.Invoke();
            Assert.Equal(new IPurchaseInfo[] { sale, sale }, row.Bought);

            row.Entry.DisplayStaminaPurchase(PremiumStore.StaminaPurchaseType.Gems, row.Bought.Add);
            Assert.Equal(("Stamina Full", "Stamina Full", "5"), (row.Title.text, row.Description.text, row.Price.text));
            Assert.DoesNotContain(ui.Scene.Errors, error => error.StartsWith("No definition found"));
            Assert.Same(row.Icons[3], row.Icon.sprite);
            Assert.Equal(new[] { false, false, false, true }, row.Shown);
            row.Buy.onClick.Invoke();
            Assert.Equal(new IPurchaseInfo[] { sale, sale, null }, row.Bought);

            row.Entry.DisplayStaminaPurchase(PremiumStore.StaminaPurchaseType.Advertisement, row.Bought.Add, 10);
            Assert.Equal(("Stamina Refill", "10 Stamina", "Watch Ad"), (row.Title.text, row.Description.text, row.Price.text));
            Assert.False(row.GemPrice.gameObject.activeSelf);
        }
    }
}
