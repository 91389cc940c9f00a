/*
 * Marker component; it declares no members or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;
namespace H.Games.DuneRacer.Gameplay.Level
{
    public class Rock : MonoBehaviour
    {

    }
}
