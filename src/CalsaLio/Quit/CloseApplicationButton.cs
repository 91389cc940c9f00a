/*
 * Button view whose bound mediator quits the application on click.
 */
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Quit
{
    public class CloseApplicationButton : HButton
    {
    }
}
