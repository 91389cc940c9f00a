/*
 * Quits the application when the bound button is clicked. Application.Quit is ignored inside the
 * Unity editor.
 */
using CalsaLio.GameplayUI;
using CalsaLio.Strange;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CalsaLio.Quit
{
    public class CloseApplicationButtonMediator : HButtonMediator<CloseApplicationButton>
    {
        protected override void OnClick()
        {
            Application.Quit();
        }
    }
}
