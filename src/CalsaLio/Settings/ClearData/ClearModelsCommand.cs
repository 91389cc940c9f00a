/*
 * Resets the configs held by the config service, then clears the callbacks registered on the
 * fullscreen ads model.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.Config;
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
    public class ClearModelsCommand : HCommand
    {
        #region Fields

        [Inject]
        private IConfigService configService;

        [Inject]
        private IFullscreenAdsModel fullscreenAdsModel;

        #endregion
        
        
        #region Execution

        public override void Execute()
        {
            configService.ResetConfigs();
            
            fullscreenAdsModel.ResetCallbacks();
        }
        
        #endregion
    }
}
