/*
 * Drives the booted game through Fixture and HApi to check two reward flows: the currency bonus
 * offered after played rounds, and the timed retention gift. PlayGame plays one full round: it
 * starts a game, adds currency, advances the player loop, loses, and clicks past the continue
 * offer. The retention tests first seed PlayerPrefs with a gift id and a collect time, then boot
 * with the second Boot argument set to true. The assertions read the texts, sprites and active
 * flags of the UI children, the economy state and the stored statistics.
 */
using System;
using CalsaLio.API;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.GameplayUI;
using CalsaLio.Utils;
using GameGroups;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

namespace Game.Tests.CalsaLio
{
    public class BonusTests
    {
        [Fact]
        public void CurrencyBonus_AfterEnoughLongGames_AnAdGivesTheDoubledGameplayCurrency_AndTheWindowAnimatesAndCloses()
        {
            Fixture.Boot(GameGroupGameType.Train);
            // This first 5.1 s round earns nothing and is expected to leave no button; the button
            // is expected only after the second round, which adds 80.
            PlayGame(5.1f, 0);
            Assert.Null(FindObjectOfType<CurrencyBonusButton>());

            PlayGame(5.1f, 80);
            CurrencyBonusButton button = FindObjectOfType<CurrencyBonusButton>();
            Assert.Equal("+80", Fixture.Text(button, "Amount"));
            Assert.True(Fixture.Active(button, "Double"));

            Fixture.Click(button);

            // After the click the balance is expected to be 160, twice the 80 added in the second
            // round.
            Assert.Equal(160, Fixture.Get<IEconomyModel>().SoftCurrency);
            Assert.False(button.gameObject.activeSelf);
            CurrencyBonusWindow window = FindObjectOfType<CurrencyBonusWindow>();
            Assert.Equal("+80", Fixture.Text(window, "Info/Amount"));
            // Six seconds of the loop are expected to finish the window and destroy it. The check
            // uses == because Unity's Object equality treats a destroyed object as null, which
            // Assert.Null would not see.
            PlayerLoop.Run(6f);
            Assert.True(window == null);
            Assert.Contains(FindObjectsOfType<AudioSource>(), q => q.clip.name == "CoinRewardIntro");
            Assert.Contains(FindObjectsOfType<AudioSource>(), q => q.clip.name == "CoinRewardExplode");
        }

        [Fact]
        public void CurrencyBonus_WaitsForALongEnoughGame_AndOffersTheConfigAmountWithoutDoubleMode()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            PlayGame(5.1f, 0);
            // The 1 s round is the short one; with Highway the button is expected to offer +50
            // even though the next round adds 80, and to have no Double mode.
            PlayGame(1f, 0);
            Assert.Null(FindObjectOfType<CurrencyBonusButton>());

            PlayGame(5.1f, 80);
            CurrencyBonusButton button = FindObjectOfType<CurrencyBonusButton>();
            Assert.Equal("+50", Fixture.Text(button, "Amount"));
            Assert.False(Fixture.Active(button, "Double"));
        }

        [Fact]
        public void RetentionBonus_AReadyGiftIsCollected_ShownAndCounted_ThenTheNextGiftWaits()
        {
            // -1 puts the collect time one second in the past, so the gift is ready when the game
            // boots.
            SetNextGift("Cars.3", -1);
            Fixture.Boot(GameGroupGameType.Highway, true);
            RetentionBonusButton button = FindObjectOfType<RetentionBonusButton>();
            Assert.True(button.MyButton.interactable);
            Assert.Equal("Your gift is ready", Fixture.Text(button, "Header"));
            Assert.Equal("Cars3", Fixture.Sprite(button, "Icon"));

            Fixture.Click(button);

            Assert.Equal("3", HApi.Economy.GetActiveCustomizationItemID("Cars"));
            Assert.Equal("Cars3", Fixture.Sprite(FindObjectOfType<RetentionBonusWindow>(), "Icon"));
            Assert.Equal(1, PlayerPrefs.GetInt("CalsaLio.Statistics.RetentionBonusesClaimed"));
            Assert.False(button.MyButton.interactable);
            Assert.Equal("Colors2", Fixture.Sprite(button, "Icon"));
            // Two timer texts are accepted because the clock may tick one second between the claim
            // and this read.
            Assert.Contains(Fixture.Text(button, "Timer"), new[] { "02:00:00", "01:59:59" });
        }

        [Fact]
        public void RetentionBonus_TurnsReadyAtZero_CollectingEarlyDoesNothing_AndTheGiftIsCurrencyOnceItsItemsAreOwned()
        {
            SetNextGift("Cars.3", 2);
            Fixture.Boot(GameGroupGameType.Highway, true);
            IEconomyModel economy = Fixture.Get<IEconomyModel>();
            RetentionBonusButton button = FindObjectOfType<RetentionBonusButton>();
            Assert.False(button.MyButton.interactable);
            // As above, the two-second countdown may already show one second left.
            Assert.Contains(Fixture.Text(button, "Timer"), new[] { "00:00:02", "00:00:01" });

            // Invoking onClick directly skips the interactable check in Button.OnPointerClick, so
            // this tests that the handler itself refuses a gift that is not yet ready.
            button.MyButton.onClick.Invoke();
            Assert.False(economy.IsCustomizationItemUnlocked(new CustomizationID("Cars", "3")));
            Assert.Null(FindObjectOfType<RetentionBonusWindow>());
            // 2.1 s carries the loop just past the 2 s countdown.
            PlayerLoop.Run(2.1f);
            Assert.True(button.MyButton.interactable);
            Assert.Equal("Your gift is ready", Fixture.Text(button, "Header"));

            // With 650 coins added and both gift items set active, a second boot is expected to
            // turn the gift into 100 coins with the coin icon.
            HApi.Economy.AddSoftCurrency(650);
            economy.SetActiveCustomizationItem(new CustomizationID("Cars", "3"));
            economy.SetActiveCustomizationItem(new CustomizationID("Colors", "2"));
            Fixture.Boot(GameGroupGameType.Highway, true);
            button = FindObjectOfType<RetentionBonusButton>();
            Assert.Equal("CoinHighRes", Fixture.Sprite(button, "Icon"));
            Assert.Equal("+100", Fixture.Text(button, "Amount/Value"));
        }

        private static void SetNextGift(string id, int secondsFromNow)
        {
            // Clearing all prefs first leaves only the two gift keys, so nothing stored earlier
            // changes the boot.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("CalsaLio.Game.RetentionBonusId", id);
            // The collect time is local time passed through DateTimeUtils.ToTimestamp and stored
            // as a string.
            PlayerPrefs.SetString("CalsaLio.Game.RetentionBonusCollectingTime", DateTimeUtils.ToTimestamp(DateTime.Now.AddSeconds(secondsFromNow)).ToString());
        }

        private static void PlayGame(float seconds, int currency)
        {
            HApi.Gameplay.StartGame();
            HApi.Economy.AddSoftCurrency(currency);
            PlayerLoop.Run(seconds);
            HApi.Gameplay.LoseGame();
            // Losing brings up the continue offer; the round ends only once its skip button is
            // clicked.
            Fixture.Click(FindObjectOfType<SkipContinueButton>());
        }
    }
}
