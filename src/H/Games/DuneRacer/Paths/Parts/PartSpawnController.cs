/*
 * ScriptableObject that keeps a bounded, oldest-first history of the group and index of recently
 * spawned parts. It answers whether a group config may spawn next. A part of the same group as the
 * newest entry may follow until the trailing run of that group reaches MaxCount. A part of another
 * group needs at least Interval entries of other groups since that group last appeared. The
 * history is cleared on enable, on disable and on CleanUp.
 */
using System.Collections.Generic;
using H.Games.DuneRacer.Configs.Gameplay.Paths.Groups;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts
{
    [CreateAssetMenu(menuName = "Dorrania/Paths/Parts/Part Spawn Controller", fileName = "Part Spawn Controller")]
    public class PartSpawnController : ScriptableObject
    {
        [SerializeField]
        private int spawnInfoLimit;

        /// <summary>
        /// Oldest entry at index 0, newest at the end; created in OnEnable, so every other method
        /// relies on OnEnable having run.
        /// </summary>
        private List<PartSpawnInfo> spawnedItems;

        private void OnEnable()
        {
            spawnedItems = new List<PartSpawnInfo>(spawnInfoLimit);
            CleanUp();
        }

        private void OnDisable()
        {
            CleanUp();
        }

        public void CleanUp()
        {
            spawnedItems.Clear();
        }

        public void AddSpawnInfo(PartSpawnInfo partSpawnInfo)
        {
            spawnedItems.Add(partSpawnInfo);
            // Removes at most one oldest entry per add, so after the limit is lowered with
            // InjectSpawnInfoLimit the list does not shrink down to it at once.
            TryCleanUp();
        }

        private void TryCleanUp()
        {
            if (spawnedItems.Count > spawnInfoLimit)
            {
                spawnedItems.RemoveAt(0);
            }
        }

        /// <summary>
        /// An empty history, an Interval of 0 or less, or a MaxCount of 0 or less each allow the
        /// spawn without further checks.
        /// </summary>
        public bool CanSpawn(IGroupConfig config, int index)
        {
            if (spawnedItems.Count <= 0)
            {
                return true;
            }

            if (config.Interval <= 0)
            {
                return true;
            }

            if (config.MaxCount <= 0)
            {
                return true;
            }

            // Example with MaxCount 2 and Interval 2, history A, B, B, newest last. Group B has a
            // trailing run of 2, so it is refused. Group A is not the newest group; two B entries
            // come before reaching A, so A is allowed.
            if (IsWithinGroup(config))
            {
                if (IsMaxCountReached(config, index))
                {
                    return false;
                }
            }
            else if (!IsIntervalReached(config))
            {
                return false;
            }

            return true;
        }

        private bool IsWithinGroup(IGroupConfig config)
        {
            PartSpawnInfo spawnedItem = spawnedItems[spawnedItems.Count - 1];
            return spawnedItem.Group == config.Group;
        }

        private bool IsMaxCountReached(IGroupConfig config, int index)
        {
            int counter = 0;
            // Walks back from the newest entry and stops at the first entry of another group; only
            // the trailing run counts.
            for (int i = spawnedItems.Count - 1; i >= 0; i--)
            {
                PartSpawnInfo spawnedItem = spawnedItems[i];

                if (spawnedItem.Group != config.Group)
                {
                    return false;
                }

                counter++;
                if (counter >= config.MaxCount)
                {
                    return true;
                }
            }

            // Every entry belongs to this group but there are fewer than MaxCount of them.
            return false;
        }

        private bool IsIntervalReached(IGroupConfig config)
        {
            int counter = 0;
            for (int i = spawnedItems.Count - 1; i >= 0; i--)
            {
                PartSpawnInfo spawnedItem = spawnedItems[i];

                if (spawnedItem.Group != config.Group)
                {
                    counter++;

                    if (counter >= config.Interval)
                    {
                        return true;
                    }
                }
                else
                {
                    // The group was met again before Interval entries of other groups, so it is
                    // too soon.
                    return false;
                }
            }

            // The history has no entry of this group but holds fewer than Interval entries, and
            // this also refuses; history B with Interval 2 refuses group A.
            return false;
        }

        /// <summary>
        /// Only affects later trimming; the list's initial capacity was fixed in OnEnable.
        /// </summary>
        public void InjectSpawnInfoLimit(int injected)
        {
            spawnInfoLimit = injected;
        }

        public int SpawnInfoLength => spawnedItems.Count;

        /// <summary>
        /// Matches on Index alone, across all groups.
        /// </summary>
        public bool ContainsIndex(int index)
        {
            foreach (var item in spawnedItems)
            {
                if (item.Index == index)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
