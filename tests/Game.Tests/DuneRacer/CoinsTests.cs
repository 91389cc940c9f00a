/*
 * Spawns coins through the currency provider on the path's first part. Checks the spawn
 * probability, collection into the economy model's soft currency, the rising pickup pitch and the
 * return of passed coins to the pool.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Economy;
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Currencies;
using UnityEngine;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class CoinsTests
    {
        /// <summary>
        /// Builds spawn data with one probability key at the given value and three positions, and
        /// spawns it on the first part. Returns the coins left of x 20 sorted by x, so coins[0] is
        /// the leftmost.
        /// </summary>
        private static SoftCurrencyController[] SpawnOnIdleLine(float probability)
        {
            SoftCurrencyData data = JsonUtility.FromJson<SoftCurrencyData>("{'Probability':{'points':[{'x':0,'y':" + probability + "}]},'Positions':[{'x':0,'y':2},{'x':2,'y':2},{'x':4,'y':2}]}");
            Resources.Load<SoftCurrencyProvider>("DuneRacer/Paths/CurrencyProvider").TrySpawnCurrencies(data, Race.Find<PathController>().FirstPart);
            return Object.FindObjectsOfType<SoftCurrencyController>().Where(coin => coin.transform.position.x < 20f).OrderBy(coin => coin.transform.position.x).ToArray();
        }

        [Fact]
        public void CoinsAreSpawnedByProbabilityCollectedIntoSoftCurrencyAndRecycledBehind()
        {
            Race.Boot();
            Assert.Empty(SpawnOnIdleLine(0f));
            SoftCurrencyController[] coins = SpawnOnIdleLine(1f);
            // The first position, (0, 2), must land at (10, 2) on this part.
            Assert.Equal(new Vector3(10f, 2f), coins[0].transform.position);
            int before = Fixture.Get<IEconomyModel>().SoftCurrency;

            Race.Enter(coins[0], Race.Player);
            Race.Enter(coins[1], Race.Player);

            Assert.Equal(before + 2, Fixture.Get<IEconomyModel>().SoftCurrency);
            Assert.False(coins[0].gameObject.activeSelf);
            // Two pickups in a row must play the coin clip at pitch 1 and then at 1.05.
            Assert.Equal(new[] { 1f, 1.05f }, Race.Sounds.Where(s => s.clip.name == "Coin").Select(s => s.pitch));
            var recycled = new List<SoftCurrencyController>();
            Resources.Load<CurrencyPoolWrapper>("DuneRacer/Paths/CurrencyPool").Item.OnItemReturned += recycled.Add;
            // coins[2] was never collected; moving the player past it to x 40 must return it to
            // the pool.
            Race.Player.position = new Vector2(40f, 0.5f);
            PlayerLoop.Step();
            Assert.Contains(coins[2], recycled);
        }
    }
}
