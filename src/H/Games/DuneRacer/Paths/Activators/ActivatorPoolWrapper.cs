/*
 * Asset that creates the activator pool from its inspector start size when the wrapper's Init
 * runs, and exposes it through Item.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Activators/Activator Pool", fileName = "Activator Pool")]
    public class ActivatorPoolWrapper : ScriptableObjectWrapper<ActivatorPool>
    {
        [SerializeField] private int startPoolSize;

        protected override void Init()
        {
            item = new ActivatorPool(startPoolSize);
        }
    }
}
