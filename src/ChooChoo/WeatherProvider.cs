/*
 * Chooses the next ground temperature. A restored previous weather that is not Default is returned
 * once on the first call; after that, each call picks at random from the configured list,
 * excluding the current temperature.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ChooChoo
{
    public class WeatherProvider
    {
        private List<GroundTemperature> groundTemperatures;
        private GroundTemperature previousWeather;

        public WeatherProvider(List<GroundTemperature> groundTemperatures, GroundTemperature previousWeather)
        {
            this.groundTemperatures = groundTemperatures;
            this.previousWeather = previousWeather;
        }

        public GroundTemperature NextTemperature(GroundTemperature currentTemperature)
        {
            if (previousWeather != GroundTemperature.Default)
            {
                GroundTemperature savedWeather = previousWeather;
                // Resetting to Default makes the restored weather a one-time result.
                previousWeather = GroundTemperature.Default;
                return savedWeather;
            }

            // Every entry equal to the current temperature is removed, so a duplicated other value
            // gets a higher chance of being picked.
            List<GroundTemperature> randomPossibleOutcomes = groundTemperatures.Where(t => !t.Equals(currentTemperature)).ToList();
            // The integer Random.Range excludes its maximum; with three entries and the current
            // one among them, two outcomes remain and the index is 0 or 1.
            int randomIndex = Random.Range(0, randomPossibleOutcomes.Count);
            return randomPossibleOutcomes[randomIndex];
        }
    }
}
