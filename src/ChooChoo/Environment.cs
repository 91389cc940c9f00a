/*
 * Hands out environment blocks one at a time from a feed of presets, fetching the next preset once
 * the current one's blocks are used up. The feed either loops through the presets in order or
 * picks them at random. ForceTunnel switches to the tunnel preset at once, so its blocks are
 * handed out before the feed resumes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChooChoo
{
    public class Environment
    {
        private readonly ListLooper<EnvironmentPreset> presetFeed;
        private readonly EnvironmentPreset tunnel;
        private int blockIndex;

        public EnvironmentPreset CurrentPreset { get; private set; }

        public Environment(List<EnvironmentPreset> presets, EnvironmentPreset tunnel, bool randomized)
        {
            presetFeed = new ListLooper<EnvironmentPreset>(presets,
                randomized ? ListLooper<EnvironmentPreset>.LoopType.Random : ListLooper<EnvironmentPreset>.LoopType.Loop);
            this.tunnel = tunnel;
        }

        public void ForceTunnel()
        {
            CurrentPreset = tunnel;
            blockIndex = 0;
        }

        public GameObject NextEnvironmentBlock()
        {
            // CurrentPreset is null before the first call. A new preset is fetched once blockIndex
            // passes the last block, for example on the fourth call into a 3-block preset.
            if (CurrentPreset == null || blockIndex >= CurrentPreset.EnvironmentBlocks.Count)
            {
                CurrentPreset = presetFeed.Next();
                blockIndex = 0;
            }

            return CurrentPreset.EnvironmentBlocks[blockIndex++];
        }
    }
}
