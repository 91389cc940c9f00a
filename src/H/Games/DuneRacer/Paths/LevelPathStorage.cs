/*
 * Keeps per-level lists of stored path part data in memory and syncs the current level's list with
 * the custom game save. Awake seeds the dictionary with only the save's current level and its
 * StoredPath list. StorePartData appends to a level's list, first running CleanUpStorage to drop
 * older levels. GetStoredPartData reads an entry by level and index. SaveStoredPath writes the
 * list for the save's current level back through SetCustomSave.
 */
using System.Collections.Generic;
using CalsaLio.API;
using H.Games.DuneRacer.Saves;
using UnityEngine;

namespace H.Games.DuneRacer.Paths
{
    public class LevelPathStorage : MonoBehaviour
    {
        private Dictionary<long, List<StoredPartData>> storedPath;

        private void Awake()
        {
            GameSave save = HApi.Gameplay.GetCustomSave<GameSave>();
            storedPath = new Dictionary<long, List<StoredPartData>>();
            storedPath[save.Level] = save.StoredPath;
        }

        public StoredPartData GetStoredPartData(long level, int index)
        {
            if (storedPath.ContainsKey(level))
            {
                List<StoredPartData> parts = storedPath[level];
                // An unknown level or an index past the end of the list both fall through to a
                // null return.
                if (index < parts.Count)
                {
                    return parts[index];
                }
            }
            return null;
        }
        
        public void StorePartData(long level, StoredPartData data)
        {
            CleanUpStorage(level);
            if (storedPath.ContainsKey(level))
            {
                List<StoredPartData> parts = storedPath[level];
                parts.Add(data);
            }
            else
            {
                List<StoredPartData> parts = new List<StoredPartData>{data};
                storedPath[level] = parts;
            }
        }

        private void CleanUpStorage(long level)
        {
            // Walks down from two levels below the given one, removing each key until the first
            // missing one, so the given level and the one before it are kept. For example, storing
            // for level 5 with keys 1 to 5 present removes 3, 2 and 1, then stops at 0.
            for (int i = (int)level - 2; i >= 0; i--)
            {
                if (storedPath.ContainsKey(i))
                {
                    storedPath.Remove(i);
                }
                else
                {
                    break;
                }
            }
        }
        
        public void SaveStoredPath()
        {
            GameSave save = HApi.Gameplay.GetCustomSave<GameSave>();
            if (storedPath.ContainsKey(save.Level))
            {
                save.StoredPath = storedPath[save.Level];
            }
            else
            {
                // With no entry for the save's level, an empty list is saved in its place.
                Debug.LogWarning($"Cannot find StoredPartData for level: {save.Level.ToString()}.");
                save.StoredPath = new List<StoredPartData>();
            }
            HApi.Gameplay.SetCustomSave(save);
        }
    }
}
