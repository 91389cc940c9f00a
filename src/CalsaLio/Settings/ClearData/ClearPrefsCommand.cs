/*
 * Deletes every HPlayerPrefs entry but carries the ads-enabled flag across the wipe. The flag is
 * read before the wipe and written back after it, so a player with ads disabled still has them
 * disabled.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.Strange;
using CalsaLio.Utils.PlayerPrefs;

namespace CalsaLio.Settings.ClearData
{
    public class ClearPrefsCommand : HCommand
    {
        #region Fields

        [Inject]
        private IAdsEnabledModel adsEnabledModel;

        #endregion
        
        
        #region Execution

        public override void Execute()
        {
            bool areAdsEnabled = adsEnabledModel.AreAdsEnabled;
            
            HPlayerPrefs.DeleteAll();

            adsEnabledModel.EnableAds(areAdsEnabled);
        }

        #endregion
    }
}
