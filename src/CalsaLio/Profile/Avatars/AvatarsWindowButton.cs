/*
 * Button view that opens the avatar picker when clicked.
 */
using CalsaLio.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Profile.Avatars
{
    public class AvatarsWindowButton : HButton
    {
    }
}
