/*
 * Opens the clear-data window on click. It hides its button while ClearDataConfig reports the
 * feature unavailable, checking both at register time and on each config change.
 */
using CalsaLio.Config;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Settings.ClearData
{
    public class ClearDataButtonMediator : HButtonMediator<ClearDataButton>
    {
        #region Fields

        [Inject]
        private WindowFactory windowFactory;

        [Inject]
        private IConfigService configService;

        /// <summary>
        /// The config is fetched from the service on each access rather than cached. When it is
        /// null, the button stays visible and no change listener is attached.
        /// </summary>
        private ClearDataConfig Config => configService.GetConfig<ClearDataConfig>();

        #endregion
        

        #region Callbacks

        public override void OnRegister()
        {
            base.OnRegister();
            
            if (Config != null)
            {
                Config.OnChanged += OnConfigChanged;
                
                if (!Config.IsAvailable)
                {
                    View.Hide(false);
                }
            }
        }
        
        public override void OnRemove()
        {
            if (Config != null)
            {
                Config.OnChanged -= OnConfigChanged;
            }
        }

        private void OnConfigChanged(AbstractConfig abstractConfig)
        {
            var config = (ClearDataConfig)abstractConfig;
            // This handler only hides the button, so a config that becomes available again does
            // not show the button here.
            if (!config.IsAvailable)
            {
                View.Hide(false);
            }
        }

        #endregion


        #region On click

        protected override void OnClick()
        {
            windowFactory.
                CreateWindow<ClearDataWindow>().
                Show(0f);
        }

        #endregion
    }
}
