/*
 * Unity component holding the inspector-set line data, part config arrays, test parts and
 * dependencies. In Init it builds one PartProvider from them and exposes it through the base
 * wrapper's item. The hill, loop and ramp config arrays are passed where the provider expects
 * arrays of the extended part config interface.
 */
using UnityEngine;
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Configs.Gameplay.Paths.Parts;
using H.Games.DuneRacer.Paths.Data.Parts;
using H.Games.DuneRacer.Paths.Parts.Initializers;
using H.Games.DuneRacer.Common.Randoms;

namespace H.Games.DuneRacer.Paths.Parts
{
    public class PartProviderWrapper : MonoBehaviourWrapper<PartProvider>
    {
        [Header("Settings")]
        [SerializeField]
        private LineData joinLine;
        [SerializeField]
        private LineData idleLine;
        [SerializeField]
        private LineData startLine;
        [SerializeField]
        private LineData finishLine;
        [SerializeField]
        private LineData continueLine;
        [SerializeField]
        private HillConfig[] hills;
        [SerializeField]
        private LoopConfig[] loops;
        [SerializeField]
        private JumpingRampConfig[] jumpingRamps;
        /// <summary>
        /// Leave empty for normal play; any entries make the provider cycle through them instead of
        /// stored or random parts.
        /// </summary>
        [SerializeField]
        private StoredPartData[] testParts;

        [Header("Dependencies")]
        [SerializeField]
        private LineInitializerWrapper lineInitializerWrapper;
        [SerializeField]
        private LineInitializerWrapper startLineInitializerWrapper;
        [SerializeField]
        private LineInitializerWrapper finishLineInitializerWrapper;
        [SerializeField]
        private LineInitializerWrapper continueLineInitializerWrapper;
        [SerializeField]
        private HillIinitializerWrapper hillIinitializerWrapper;
        [SerializeField]
        private LoopInitializerWrapper loopInitializerWrapper;
        [SerializeField]
        private JumpingRampInitializerWrapper jumpingRampInitializerWrapper;
        [SerializeField]
        private RandomProviderWrapper randomProviderWrapper;
        /// <summary>
        /// The spawn controller, path storage and level controller are passed as the objects
        /// themselves, so the provider works on the same instances assigned here.
        /// </summary>
        [SerializeField]
        private PartSpawnController partSpawnController;
        [SerializeField]
        private LevelPathStorage levelPathStorage;
        [SerializeField]
        private PathLevelController pathLevelController;

        /// <summary>
        /// Reads Item from every initializer wrapper and the random provider wrapper at this
        /// moment, so those must already be set up. Arguments are positional. The four line
        /// initializers share a type, so swapping two of them would still compile but would change
        /// which line each part type uses. The loop initializer comes before the hill initializer,
        /// matching the constructor.
        /// </summary>
        protected override void Init()
        {
            item = new PartProvider(lineInitializerWrapper.Item, startLineInitializerWrapper.Item, finishLineInitializerWrapper.Item, continueLineInitializerWrapper.Item, loopInitializerWrapper.Item, hillIinitializerWrapper.Item, jumpingRampInitializerWrapper.Item,
                joinLine, idleLine, startLine, finishLine, continueLine, hills, loops, jumpingRamps,
                randomProviderWrapper.Item, partSpawnController, levelPathStorage, pathLevelController, testParts);
        }
    }
}
