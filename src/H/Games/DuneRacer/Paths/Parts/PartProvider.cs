/*
 * Builds the track parts laid along the path. Each CreateRandomPart call advances a spawn counter
 * and picks one of three sources. Configured test parts come first, cycled by the counter. Next is
 * a part stored for the current level at that counter. Failing both, a new hill, loop or jumping
 * ramp is chosen by weighted random choice and recorded. The weighted choice asks
 * PartSpawnController which configs are allowed, and every hill, loop or ramp it spawns is
 * reported back, so both share one history of recent groups. Fixed line parts go through their own
 * initializers. CreateStartLine resets the counter and spawn history, and CreateFinishLine saves
 * the recorded path, so each level runs from a start-line call to a finish-line call.
 */
using UnityEngine;
using H.Games.DuneRacer.Configs.Gameplay.Paths.Parts;
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Paths.Data.Parts;
using H.Games.DuneRacer.Paths.Parts.Initializers;
using H.Games.DuneRacer.Common.Randoms;

namespace H.Games.DuneRacer.Paths.Parts
{
    public class PartProvider
    {
        private readonly LineData joinLine;
        private readonly LineData idleLine;
        private readonly LineData startLine;
        private readonly LineData finishLine;
        private readonly LineData continueLine;

        private readonly IExtendedPartConfig<HillData>[] hills;
        private readonly IExtendedPartConfig<LoopData>[] loops;
        private readonly IExtendedPartConfig<JumpingRampData>[] jumpingRamps;

        private readonly IPartInitializer<LineData> lineInitializer;
        private readonly IPartInitializer<LineData> startLineInitializer;
        private readonly IPartInitializer<LineData> finishLineInitializer;
        private readonly IPartInitializer<LineData> continueLineInitializer;
        private readonly IPartInitializer<LoopData> loopInitializer;
        private readonly IPartInitializer<HillData> hillInitializer;
        private readonly IPartInitializer<JumpingRampData> jumpingRampInitializer;

        private readonly RandomProvider randomProvider;
        private readonly PartSpawnController partSpawnController;
        private readonly LevelPathStorage levelPathStorage;
        private readonly PathLevelController pathLevelController;

        /// <summary>
        /// When this array is non-empty it overrides both stored and random choices for every
        /// CreateRandomPart call.
        /// </summary>
        private readonly StoredPartData[] testParts;

        /// <summary>
        /// Starts at -1 because CreateRandomPart increments before use, so the first part of a
        /// level gets index 0; CreateStartLine sets it back to -1.
        /// </summary>
        private int spawnIndex = -1;

        public PartProvider
        (
            IPartInitializer<LineData> lineInitializer,
            IPartInitializer<LineData> startLineInitializer,
            IPartInitializer<LineData> finishLineInitializer,
            IPartInitializer<LineData> continueLineInitializer,
            IPartInitializer<LoopData> loopInitializer,
            IPartInitializer<HillData> hillInitializer,
            IPartInitializer<JumpingRampData> jumpingRampInitializer,
            LineData joinLine,
            LineData idleLine,
            LineData startLine,
            LineData finishLine,
            LineData continueLine,
            IExtendedPartConfig<HillData>[] hills,
            IExtendedPartConfig<LoopData>[] loops,
            IExtendedPartConfig<JumpingRampData>[] jumpingRamps,
            RandomProvider randomProvider,
            PartSpawnController partSpawnController,
            LevelPathStorage levelPathStorage,
            PathLevelController pathLevelController,
            StoredPartData[] testParts
        )
        {
            this.lineInitializer = lineInitializer;
            this.startLineInitializer = startLineInitializer;
            this.finishLineInitializer = finishLineInitializer;
            this.continueLineInitializer = continueLineInitializer;
            this.loopInitializer = loopInitializer;
            this.hillInitializer = hillInitializer;
            this.jumpingRampInitializer = jumpingRampInitializer;
            this.joinLine = joinLine;
            this.idleLine = idleLine;
            this.startLine = startLine;
            this.finishLine = finishLine;
            this.continueLine = continueLine;
            this.hills = hills;
            this.loops = loops;
            this.jumpingRamps = jumpingRamps;
            this.randomProvider = randomProvider;
            this.partSpawnController = partSpawnController;
            this.levelPathStorage = levelPathStorage;
            this.pathLevelController = pathLevelController;
            this.testParts = testParts;
        }

        /// <summary>
        /// The counter advances on every call, including calls that end in a fallback join line, so
        /// stored lookups and test cycling stay aligned with the call count.
        /// </summary>
        public Part CreateRandomPart(Vector3 start)
        {
            spawnIndex++;

            if (testParts.Length > 0)
            {
                // The modulo cycles the test list endlessly; with 3 test parts, spawn index 4 uses
                // entry 1.
                StoredPartData testData = testParts[spawnIndex % testParts.Length];
                return CreateStoredPart(start, testData);
            }

            // A null result means nothing is recorded for this level and index, so a fresh part is
            // chosen, and that choice is then stored for later runs.
            StoredPartData storedData = levelPathStorage.GetStoredPartData(pathLevelController.Level, spawnIndex);
            if (storedData != null)
            {
                return CreateStoredPart(start, storedData);
            }
            else
            {
                return CreateNewRandomPart(pathLevelController.Level, start);
            }
        }

        /// <summary>
        /// Replays a recorded choice, using data.Index directly as the index into the matching
        /// config array. CanSpawn is not consulted, so limits are not re-checked. The spawn info is
        /// still added so the history matches what was actually placed.
        /// </summary>
        private Part CreateStoredPart(Vector3 start, StoredPartData data)
        {
            switch (data.PartType)
            {
                case StoredPartData.PartTypeEnum.Hill:
                    partSpawnController.AddSpawnInfo(new PartSpawnInfo() { Group = hills[data.Index].GroupConfig.Group, Index = data.Index });
                    return hillInitializer.Create(start, hills[data.Index].GetRandom());
                case StoredPartData.PartTypeEnum.Loop:
                    partSpawnController.AddSpawnInfo(new PartSpawnInfo() { Group = loops[data.Index].GroupConfig.Group, Index = data.Index });
                    return loopInitializer.Create(start, loops[data.Index].GetRandom());
                case StoredPartData.PartTypeEnum.JumpingRamp:
                    partSpawnController.AddSpawnInfo(new PartSpawnInfo() { Group = jumpingRamps[data.Index].GroupConfig.Group, Index = data.Index });
                    return jumpingRampInitializer.Create(start, jumpingRamps[data.Index].GetRandom());
            }
            // An unrecognised type yields a plain join line, which is neither stored nor added to
            // the spawn history.
            Debug.LogWarning("Invalid stored part type.");
            return CreateHorizontalJoin(start);
        }

        /// <summary>
        /// Roulette-wheel choice over all configs allowed by the spawn controller, in hill, loop,
        /// ramp order. Example: allowed weights hill 1, loop 2, ramp 1 give a total of 4. If
        /// randomProvider.Value is 0.6, value is 2.4. The hill raises prevMax to 1, the loop raises
        /// it to 3, and 2.4 &lt; 3, so the loop is picked.
        /// </summary>
        private Part CreateNewRandomPart(int level, Vector3 start)
        {
            // Progress is the fraction of the current level length covered at this x, which lets
            // config weights vary along the level.
            float progress = pathLevelController.GetLevelProgress(start.x);
            // The total must use the same CanSpawn filter and the same order as the loops below,
            // or the cumulative sums would not end at the total.
            float total = CalculateTotalProbability(level, progress);

            float value = randomProvider.Value * total;
            float prevMax = 0f;

            for (int i = 0; i < hills.Length; i++)
            {
                IExtendedPartConfig<HillData> config = hills[i];
                // Disallowed configs add no weight here, matching CalculateTotalProbability.
                if (!partSpawnController.CanSpawn(config.GroupConfig, i))
                {
                    continue;
                }

                prevMax += config.GetProbability(level, progress);
                if (value < prevMax)
                {
                    // The choice is stored before the part is created, so a later run of this
                    // level can replay it through CreateStoredPart.
                    StorePartData(StoredPartData.PartTypeEnum.Hill, i);
                    partSpawnController.AddSpawnInfo(new PartSpawnInfo() { Group = config.GroupConfig.Group, Index = i });
                    return hillInitializer.Create(start, config.GetRandom());
                }
            }

            for (int i = 0; i < loops.Length; i++)
            {
                IExtendedPartConfig<LoopData> config = loops[i];
                if (!partSpawnController.CanSpawn(config.GroupConfig, i))
                {
                    continue;
                }

                prevMax += config.GetProbability(level, progress);
                if (value < prevMax)
                {
                    StorePartData(StoredPartData.PartTypeEnum.Loop, i);
                    partSpawnController.AddSpawnInfo(new PartSpawnInfo() { Group = config.GroupConfig.Group, Index = i });
                    return loopInitializer.Create(start, config.GetRandom());
                }
            }

            for (int i = 0; i < jumpingRamps.Length; i++)
            {
                IExtendedPartConfig<JumpingRampData> config = jumpingRamps[i];
                if (!partSpawnController.CanSpawn(config.GroupConfig, i))
                {
                    continue;
                }

                prevMax += config.GetProbability(level, progress);
                if (value < prevMax)
                {
                    StorePartData(StoredPartData.PartTypeEnum.JumpingRamp, i);
                    partSpawnController.AddSpawnInfo(new PartSpawnInfo() { Group = config.GroupConfig.Group, Index = i });
                    return jumpingRampInitializer.Create(start, config.GetRandom());
                }
            }
            // Reached when no allowed config has weight: then total and value are 0, and 0 <
            // prevMax never holds. The join line is not stored and not added to the spawn history.
            return CreateHorizontalJoin(start);
        }

        /// <summary>
        /// Sums the weights of the configs that CanSpawn allows at this moment. A config's weight
        /// only counts if its group passes the spawn-history check.
        /// </summary>
        private float CalculateTotalProbability(int level, float progress)
        {
            float value = 0f;

            for (int i = 0; i < hills.Length; i++)
            {
                IExtendedPartConfig<HillData> config = hills[i];
                if (partSpawnController.CanSpawn(config.GroupConfig, i))
                {
                    value += config.GetProbability(level, progress);
                }
            }

            for (int i = 0; i < loops.Length; i++)
            {
                IExtendedPartConfig<LoopData> config = loops[i];
                if (partSpawnController.CanSpawn(config.GroupConfig, i))
                {
                    value += config.GetProbability(level, progress);
                }
            }

            for (int i = 0; i < jumpingRamps.Length; i++)
            {
                IExtendedPartConfig<JumpingRampData> config = jumpingRamps[i];
                if (partSpawnController.CanSpawn(config.GroupConfig, i))
                {
                    value += config.GetProbability(level, progress);
                }
            }

            return value;
        }

        /// <summary>
        /// Records the choice under the current level in LevelPathStorage; it is written out later
        /// by SaveStoredPath in CreateFinishLine.
        /// </summary>
        private void StorePartData(StoredPartData.PartTypeEnum partType, int index)
        {
            levelPathStorage.StorePartData(pathLevelController.Level, new StoredPartData() { PartType = partType, Index = index });
        }

        /// <summary>
        /// Uses the plain line initializer; join lines never touch the spawn history or the stored
        /// path.
        /// </summary>
        public Part CreateHorizontalJoin(Vector3 start)
        {
            return lineInitializer.Create(start, joinLine);
        }

        public Part CreateIdleLine(Vector3 start)
        {
            return lineInitializer.Create(start, idleLine);
        }

        public Part CreateStartLine(Vector3 start)
        {
            // Clearing the history makes the first CanSpawn check of the new level unrestricted,
            // because an empty history allows everything. Resetting the counter restarts stored
            // lookups at index 0.
            partSpawnController.CleanUp();
            spawnIndex = -1;
            return startLineInitializer.Create(start, startLine);
        }

        public Part CreateFinishLine(Vector3 start)
        {
            // The path recorded during this level is saved before the finish line is built.
            levelPathStorage.SaveStoredPath();
            return finishLineInitializer.Create(start, finishLine);
        }

        public Part CreateContinueLine(Vector3 start)
        {
            return continueLineInitializer.Create(start, continueLine);
        }

        public Part CreateContinueLineBefore(Vector3 start)
        {
            // Shifts the start left by the line's Length so the continue line ends at the given
            // point; with start x 50 and length 10 it begins at x 40.
            return continueLineInitializer.Create(start + Vector3.left * continueLine.Length, continueLine);
        }
    }
}
