using UnityEngine;

namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Groups
{
    // Parts of one group: at most MaxCount in a row, and at least Interval other parts before the group comes again.
    [CreateAssetMenu(menuName = "Dorrania/Config/Paths/Group", fileName = "Group")]
    public class GroupConfig : ScriptableObject, IGroupConfig
    {
        [SerializeField] private int group;
        [SerializeField] private int interval;
        [SerializeField] private int maxCount;

        public int Group => group;
        public int Interval => interval;
        public int MaxCount => maxCount;
    }
}
