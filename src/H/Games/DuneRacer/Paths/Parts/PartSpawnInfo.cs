/*
 * Holds the group and config index of one spawned part for spawn-history checks.
 */
namespace H.Games.DuneRacer.Paths.Parts
{
    public class PartSpawnInfo
    {
        public int Group;
        public int Index;

        public override string ToString()
        {
            return $"(Group: {Group}, Index: {Index})";
        }
    }
}
