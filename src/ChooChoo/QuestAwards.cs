/*
 * Holds an inspector-set list of awards, each with an icon, id and name, and returns one by list
 * position, or null for any index outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChooChoo
{
    public class QuestAwards : MonoBehaviour
    {
        [System.Serializable]
        public class QuestAwardDetails
        {
            public Sprite awardIcon;
            public int awardId;
            public string awardName;
        }

        [SerializeField]
        private List<QuestAwardDetails> awards;

        public QuestAwardDetails GetAwardDetails(int index)
        {
            if(index >= awards.Count || index < 0)
            {
                return null;
            }

            return awards[index];
        }
    }
}
