/*
 * Covers the economy through the public API and the shop UI. Soft currency is saved per game type,
 * signalled and shown with that game's icon. A Hill Racer config flag hides the icon. Shop tests
 * call OpenShop, which clicks the customization button, lets 0.5 s of animation run and collects
 * every item button. Item then picks one button by its "category.item" id. Boots with a second
 * argument of true read back the data saved earlier in the test, which the per-game and
 * remembered-choice checks rely on.
 */
using System.Linq;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Economy;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.GameplayUI;
using CalsaLio.Loader;
using GameGroups;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

namespace Game.Tests.CalsaLio
{
    public class EconomyTests
    {
        [Fact]
        public void SoftCurrency_IsSavedPerGame_SignalledAndShownWithTheGamesIcon()
        {
            Fixture.Boot(GameGroupGameType.Train);
            int signalled = -1;
            Fixture.Get<OnSoftCurrencySignal>().AddListener(value => signalled = value);

            HApi.Economy.AddSoftCurrency(30);
            // The two adds build the running total: 30 + 12 = 42. The total is stored under a key
            // suffixed with the game type, and the signal gets the new total, so signalled ends at
            // 42.
            HApi.Economy.AddSoftCurrency(12);

            Assert.Equal(42, PlayerPrefs.GetInt("CalsaLio.Game.SoftCurrency_Train"));
            Assert.Equal(42, signalled);
            Assert.Equal("Coin", FindObjectOfType<SoftCurrencyIcon>().GetComponent<Image>().sprite.name);
            // Highway reads its own key, so the 42 earned in Train does not carry over and it
            // starts at 0.
            Fixture.Boot(GameGroupGameType.Highway, true);
            Assert.Equal(0, Fixture.Get<IEconomyModel>().SoftCurrency);
        }

        [Fact]
        public void SoftCurrencyIcon_IsHiddenWhenTheGamesConfigSaysSo()
        {
            Fixture.Boot(GameGroupGameType.HillRacer);
            // The flag is changed after boot, so the GameplayUI scene is unloaded and reloaded
            // additively. One step lets the fresh UI read the changed config. Only the currency
            // icon disappears; the customization button stays.
            Fixture.Get<IConfigService>().GetConfig<global::CalsaLio.Economy.HillRacer.EconomyConfig>().shouldHideSoftCurrency = true;
            SceneManager.UnloadSceneAsync(SceneName.GAMEPLAY_UI);
            SceneManager.LoadSceneAsync(SceneName.GAMEPLAY_UI, LoadSceneMode.Additive);
            PlayerLoop.Step();

            Assert.Null(FindObjectOfType<SoftCurrencyIcon>());
            Assert.NotNull(FindObjectOfType<CustomizationButton>());
        }

        [Fact]
        public void Customization_ListsTheShop_AClickBuysAndActivates_ASecondStartRemembers()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            // 120 coins are enough for Cars.1. After the purchase 20 remain, so that item costs
            // 100.
            HApi.Economy.AddSoftCurrency(120);
            CustomizationItemButton[] items = OpenShop();

            Assert.Equal(new[] { "Cars.0", "Cars.1", "Cars.2", "Cars.3", "Colors.0", "Colors.1", "Colors.2" },
                items.Select(q => q.ID.categoryID + "." + q.ID.itemID));
            Assert.Single(FindObjectsOfType<Image>(), q => q.name.StartsWith("CustomizationBreakingLine"));
            // The first item of each category, Cars.0 and Colors.0, starts active.
            Assert.Equal(new[] { true, false, false, false, true, false, false }, items.Select(q => Fixture.Active(q, "Active")));
            Assert.Equal("Cars2", Fixture.Sprite(Item(items, "Cars.2"), "Description/Icon"));
            Assert.Equal("250", Fixture.Text(Item(items, "Cars.2"), "Description/Price/Value"));
            // Cars.3 shows a Gift marker rather than being bought with coins.
            Assert.True(Fixture.Active(Item(items, "Cars.3"), "Gift"));

            // Clicking an affordable, locked item both buys and activates it. The Active marker
            // moves from Cars.0 to Cars.1, and the bought item hides its price.
            Fixture.Click(Item(items, "Cars.1"));

            Assert.Equal(20, Fixture.Get<IEconomyModel>().SoftCurrency);
            Assert.Equal(new[] { false, true }, items.Take(2).Select(q => Fixture.Active(q, "Active")));
            Assert.False(Fixture.Active(Item(items, "Cars.1"), "Description/Price"));
            // The reboot restores the chosen car, and the untouched Colors category keeps item 0.
            Fixture.Boot(GameGroupGameType.Highway, true);
            Assert.Equal("1", HApi.Economy.GetActiveCustomizationItemID("Cars"));
            Assert.Equal("0", HApi.Economy.GetActiveCustomizationItemID("Colors"));
        }

        [Fact]
        public void Customization_TooPoorPlaysTheLockedSound_AndTrainTaskItemsStayLocked()
        {
            // No coins are added here, so clicking the Trains.6 item cannot pay for it.
            Fixture.Boot(GameGroupGameType.Train);
            CustomizationItemButton[] items = OpenShop();
            IEconomyModel economy = Fixture.Get<IEconomyModel>();

            // The failed purchase leaves the item locked and plays the clip named "Locked".
            Fixture.Click(Item(items, "Trains.6"));
            Assert.False(economy.IsCustomizationItemUnlocked(Item(items, "Trains.6").ID));
            Assert.Contains(FindObjectsOfType<AudioSource>(), q => q.clip.name == "Locked");

            // Trains.2 carries a Task marker: clicking it does not unlock it even though price is
            // not the blocker.
            Fixture.Click(Item(items, "Trains.2"));
            Assert.False(economy.IsCustomizationItemUnlocked(Item(items, "Trains.2").ID));
            Assert.True(Fixture.Active(Item(items, "Trains.2"), "Task"));

            // Unlocking through the model directly hides the Task marker, so the button follows
            // the model's state.
            economy.UnlockCustomizationItem(Item(items, "Trains.2").ID);
            Assert.False(Fixture.Active(Item(items, "Trains.2"), "Task"));
        }

        private static CustomizationItemButton[] OpenShop()
        {
            Fixture.Click(FindObjectOfType<CustomizationButton>());
            // Half a second of simulated time lets the shop window open before its buttons are
            // collected.
            PlayerLoop.Run(0.5f);
            return FindObjectsOfType<CustomizationItemButton>();
        }

        private static CustomizationItemButton Item(CustomizationItemButton[] items, string id)
        {
            // Single throws when no button, or more than one, matches the id, which fails the
            // test.
            return items.Single(q => q.ID.categoryID + "." + q.ID.itemID == id);
        }
    }
}
