/*
 * Asset that creates the external deactivator pool from its inspector start size when the
 * wrapper's Init runs, and exposes it to its factory through Item.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators.External
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Activators/External/External Deactivator Pool", fileName = "External Deactivator Pool")]
    public class ExternalDeactivatorPoolWrapper : ScriptableObjectWrapper<ExternalDeactivatorPool>
    {
        [SerializeField] private int startPoolSize;

        protected override void Init()
        {
            item = new ExternalDeactivatorPool(startPoolSize);
        }
    }
}
