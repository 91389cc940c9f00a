/*
 * Asset that creates the deactivator pool from its inspector start size when the wrapper's Init
 * runs, and exposes it through Item.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Activators/Deactivator Pool", fileName = "Deactivator Pool")]
    public class DeactivatorPoolWrapper : ScriptableObjectWrapper<DeactivatorPool>
    {
        [SerializeField] private int startPoolSize;

        protected override void Init()
        {
            item = new DeactivatorPool(startPoolSize);
        }
    }
}
