/*
 * Serializable save state holding the level, a games-before-skip counter and the stored path. The
 * path list starts empty rather than null.
 */
using System.Collections.Generic;
using H.Games.DuneRacer.Paths;

namespace H.Games.DuneRacer.Saves
{
    [System.Serializable]
    public class GameSave
    {

        public int Level;
        public int GamesBeforeSkip;
        public List<StoredPartData> StoredPath = new List<StoredPartData>();
    }
}
