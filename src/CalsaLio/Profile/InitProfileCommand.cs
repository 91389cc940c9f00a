/*
 * Runs profile initialization, which fills in a nickname and an avatar only when none has been
 * saved yet.
 */
using CalsaLio.Strange;
 using CalsaLio.Utils.PlayerPrefs;
 using UnityEngine;

namespace CalsaLio.Profile
{
    public class InitProfileCommand : HCommand
    {
        #region Fields

        [Inject]
        private IProfileModel profile;

        #endregion
        
        
        #region Execution

        public override void Execute()
        {
            profile.Init();
        }
        
        #endregion
    }
}
