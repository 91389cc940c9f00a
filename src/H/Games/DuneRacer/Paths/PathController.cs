/*
 * Unity component that builds and maintains the track as an ordered list of parts running along x.
 * On Start it lays an idle line and a start line and begins the level at the start line's end. A
 * coroutine then alternately appends a part when the last part starts within visibleOffset ahead
 * of the player, and removes the first part once the player is more than visibleOffset past its
 * end, returning its pooled objects. When the level length is reached it appends one finish line,
 * then only idle lines until StartNextLevel cuts the path after the player and lays a new idle and
 * start pair. It also finds the segment under an x and rebuilds the path for continuing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using H.Games.DuneRacer.Gameplay.Level;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths.Activators;
using H.Games.DuneRacer.Paths.Activators.External;
using H.Games.DuneRacer.Paths.Parts;
using H.Games.DuneRacer.Paths.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths
{
    public class PathController : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private Vector3 startPosition;
        [SerializeField]
        private float visibleOffset;
        [SerializeField]
        private float cleanUpInterval;
        [SerializeField]
        private bool addJoins;

        [Header("Dependencies")]
        [SerializeField]
        private Transform playerTransform;
        [SerializeField]
        private PartProviderWrapper partProviderWrapper;
        [SerializeField]
        private SegmentPoolWrapper segmentPoolWrapper;
        [SerializeField]
        private ExternalActivatorPoolWrapper activatorPoolWrapper;
        [SerializeField]
        private ExternalDeactivatorPoolWrapper deactivatorPoolWrapper;
        [SerializeField]
        private MeshController meshController;
        [SerializeField]
        private PathLevelController pathLevelController;
        [SerializeField]
        private Activator levelStartActivator;
        [SerializeField]
        private Configs.Gameplay.Paths.Probability.CurrencyProbabilityConfig currencyProbabilityConfig;

        /// <summary>
        /// Ordered by x; index 0 is the oldest part still kept.
        /// </summary>
        private List<Part> parts;

        /// <summary>
        /// Requires at least one part; the list indexer throws on an empty list.
        /// </summary>
        public Part FirstPart => parts[0];

        /// <summary>
        /// Waited twice per loop, so the add and remove checks each run once per cleanUpInterval;
        /// an interval of 1 gives two 0.5-second waits.
        /// </summary>
        private WaitForSeconds cleanUpEnumerator;

        /// <summary>
        /// Remembers the last part found so lookups near the previous x walk only a few steps.
        /// </summary>
        private int prevIndex;
        private FloatRange range;

        /// <summary>
        /// Set after the finish line is appended, so later level-end appends add idle lines
        /// instead; cleared by StartNextLevel.
        /// </summary>
        private bool idle;

        private void Awake()
        {
            parts = new List<Part>();
            cleanUpEnumerator = new WaitForSeconds(cleanUpInterval / 2);
            range = new FloatRange();
        }

        private void Start()
        {
            // The currency config is initialised before the path is built and reset when this
            // component is destroyed.
            currencyProbabilityConfig.Init();
            InitPath();
            StartCoroutine(UpdatePath());
        }

        private void OnDestroy()
        {
            currencyProbabilityConfig.Reset();
        }

        private IEnumerator UpdatePath()
        {
            // Waits one frame before the first check.
            yield return null;

            while (true)
            {
                TryAddNewPart();
                yield return cleanUpEnumerator;
                TryRemoveOldPart();
                yield return cleanUpEnumerator;
            }
        }

        private void TryAddNewPart()
        {
            if (CanAddNewPart())
            {
                AppendPath();
            }
        }

        private bool CanAddNewPart()
        {
            // Compares against the last part's start, not its end. With visibleOffset 30 and the
            // player at x 100, a last part starting at x 125 gives 25 < 30, so a part is appended.
            // The list must be non-empty, which InitPath ensures.
            return parts.Last().Start.x - playerTransform.position.x < visibleOffset;
        }

        private void TryRemoveOldPart()
        {
            if (parts.Count > 0)
            {
                Part firstPart = parts[0];
                // At most one part is removed per pass, so a long backlog clears over several
                // cycles. The mesh is not rebuilt here.
                if (CanRemovePart(firstPart))
                {
                    activatorPoolWrapper.Item.Return(firstPart.Activators);
                    deactivatorPoolWrapper.Item.Return(firstPart.Deactivators);
                    segmentPoolWrapper.Item.Return(firstPart.Segments);
                    parts.RemoveAt(0);
                }
            }
        }

        private bool CanRemovePart(Part part)
        {
            // With visibleOffset 30, a part ending at x 60 is removed once the player passes x 90.
            return playerTransform.position.x - part.End.x > visibleOffset;
        }

        /// <summary>
        /// The level starts at the start line's end without raising the level number.
        /// </summary>
        private void InitPath()
        {
            Part idle = partProviderWrapper.Item.CreateIdleLine(startPosition);
            Append(idle);

            Part start = partProviderWrapper.Item.CreateStartLine(idle.End);
            Append(start);

            pathLevelController.StartNextLevel(start.End.x, false);
        }

        private void AppendPath()
        {
            // Each new part starts at the previous end, keeping the path continuous.
            Vector3 end = parts.Last().End;

            if (pathLevelController.CanStartNewLevel(end.x))
            {
                if (!idle)
                {
                    Part finish = partProviderWrapper.Item.CreateFinishLine(end);
                    Append(finish);
                    idle = true;
                }
                else
                {
                    // This local named idle shadows the field, which stays true.
                    Part idle = partProviderWrapper.Item.CreateIdleLine(end);
                    Append(idle);
                }
            }
            else
            {
                Part part = partProviderWrapper.Item.CreateRandomPart(end);
                Append(part);

                // When addJoins is set, a join line follows each random part.
                if (addJoins)
                {
                    Part splitter = partProviderWrapper.Item.CreateHorizontalJoin(part.End);
                    Append(splitter);
                }
            }
        }

        /// <summary>
        /// Returns null when x lies outside every part; otherwise asks the containing part for its
        /// lowest segment over the narrow range.
        /// </summary>
        public Segment GetSegmentFor(float x)
        {
            InitRange(x);
            int index = GetPartIndexForPosition(range);

            if (index >= 0)
            {
                return parts[index].GetLowestSegment(range);
            }

            return null;
        }

        /// <summary>
        /// Drops all parts before the one containing x and returns their pooled objects. It then
        /// puts a continue line ending at the new first part's start. If x lies in no part (index
        /// -1) or in the first part, nothing is dropped. If the list is empty, a continue line is
        /// appended at startPosition instead.
        /// </summary>
        public void RebuildForContinue(float x)
        {
            InitRange(x);
            int index = GetPartIndexForPosition(range);
            if (index > 0)
            {
                for (int i = 0; i < index; i++)
                {
                    var removedPart = parts[i];
                    activatorPoolWrapper.Item.Return(removedPart.Activators);
                    deactivatorPoolWrapper.Item.Return(removedPart.Deactivators);
                    segmentPoolWrapper.Item.Return(removedPart.Segments);
                }
                parts.RemoveRange(0, index);
            }


            if (parts.Count > 0)
            {
                Part splitter = partProviderWrapper.Item.CreateContinueLineBefore(parts.First().Start);
                Insert(0, splitter);
            }
            else
            {
                Part line = partProviderWrapper.Item.CreateContinueLine(startPosition);
                Append(line);
            }

            levelStartActivator.transform.position = Vector3.left * 100;
        }

        /// <summary>
        /// Clamps the cached index into the list, walks back while a part starts after the range,
        /// then walks forward while a part ends before it; -1 if either walk runs off the list.
        /// Example: parts 0–10, 10–20 and 20–30 with cached index 0 and x 25 step forward to index
        /// 2, since 10 and 20 end before 25.
        /// </summary>
        private int GetPartIndexForPosition(FloatRange xRange)
        {
            if (parts.Count > 0)
            {
                // The clamp is needed because parts may have been removed since the index was
                // cached.
                prevIndex = Mathf.Min(prevIndex, parts.Count - 1);
                prevIndex = Mathf.Max(prevIndex, 0);
                var currentPart = parts[prevIndex];

                while (currentPart.Start.x > xRange.Max)
                {
                    if (prevIndex <= 0)
                    {
                        return -1;
                    }

                    prevIndex--;
                    currentPart = parts[prevIndex];
                }

                while (currentPart.End.x < xRange.Min)
                {
                    if (prevIndex >= parts.Count - 1)
                    {
                        return -1;
                    }

                    prevIndex++;
                    currentPart = parts[prevIndex];
                }

                return prevIndex;
            }
            return -1;
        }

        private void InitRange(float x)
        {
            // Widening by MathUtils.Epsilon lets an x lying exactly on a part boundary still match
            // a part.
            range.Min = x - MathUtils.Epsilon;
            range.Max = x + MathUtils.Epsilon;
        }

        private void Append(Part part)
        {
            parts.Add(part);
            meshController.Append(part);
        }

        /// <summary>
        /// The whole mesh is cleared and rebuilt because the new part is not added at the end.
        /// </summary>
        private void Insert(int index, Part part)
        {
            meshController.Clear();

            parts.Insert(index, part);

            for (int i = 0; i < parts.Count; i++)
            {
                Part currentPart = parts[i];
                meshController.Append(currentPart);
            }
        }

        /// <summary>
        /// Keeps parts up to the one under the player and drops the rest. It lays idle and start
        /// lines from the last kept end, or from startPosition when none remain, then starts the
        /// level at the start line's end. The start line also resets the provider's spawn history.
        /// </summary>
        public void StartNextLevel(bool increaseLevel)
        {
            RebuildForStart(playerTransform.position);

            Vector3 start = parts.Count > 0 ? parts.Last().End : startPosition;

            Part idle = partProviderWrapper.Item.CreateIdleLine(start);
            Append(idle);

            Part partStart = partProviderWrapper.Item.CreateStartLine(idle.End);
            Append(partStart);

            pathLevelController.StartNextLevel(partStart.End.x, increaseLevel);

            // this. is needed because the local idle above shadows the field; clearing it lets the
            // next level end add a finish line again.
            this.idle = false;
        }

        private void RebuildForStart(Vector3 position)
        {
            range.Min = position.x - MathUtils.Epsilon;
            range.Max = position.x + MathUtils.Epsilon;

            int index = GetPartIndexForPosition(range);
            if (index >= 0)
            {
                // Incrementing keeps the player's own part and removes only parts after it; if the
                // player is on no part, nothing is removed.
                index++;
                for (int i = index; i < parts.Count; i++)
                {
                    var removedPart = parts[i];
                    activatorPoolWrapper.Item.Return(removedPart.Activators);
                    deactivatorPoolWrapper.Item.Return(removedPart.Deactivators);
                    segmentPoolWrapper.Item.Return(removedPart.Segments);
                }
                parts.RemoveRange(index, parts.Count - index);
            }

            // The mesh is rebuilt even when no part was removed.
            RebuildMesh();
        }

        private void RebuildMesh()
        {
            meshController.Clear();

            for (int i = 0; i < parts.Count; i++)
            {
                Part currentPart = parts[i];
                meshController.Append(currentPart);
            }
        }
    }
}
