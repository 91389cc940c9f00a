/*
 * Runs the pool of bot racers around the player. Bots move between four lists: idleBots,
 * activeBots (in the scene), botsFarBefore (hidden but counted as ahead of the player) and
 * botsFarBehind (hidden and behind). When a level is prepared, the far lists are emptied into
 * idle, the starting bots spawn just behind the player, and the rest of the level's bots go to
 * far-before. Each frame, active bots that drift too far from the player are hidden and filed as
 * ahead or behind. While the race runs, hidden bots are brought back one at a time when their
 * spawner allows. The lists also give the race positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Output;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Segments;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class BotsController : MonoBehaviour, IContinueAware
    {
        [Header("Settings")]
        [SerializeField] BotsControllerConfig config = null;

        [Header("Dependencies")]
        [SerializeField] Rigidbody2D player = null;
        [SerializeField] PathController pathController = null;
        [SerializeField] FarBehindBotSpawner farBehindBotSpawner = null;
        [SerializeField] FarBeforeBotSpawner farBeforeBotSpawner = null;
        [SerializeField] BotFactory botFactory = null;
        [SerializeField] BotInitializer botInitializer = null;
        [SerializeField] PlayerHealthController playerHealthController = null;
        [SerializeField] LevelFinishController levelFinishController = null;
        [SerializeField] LevelPrepareController levelPrepareController = null;
        [SerializeField] LevelBeginController levelStartController = null;
        [SerializeField] LevelContinueController levelContinueController = null;
        [SerializeField] LevelController levelController = null;

        List<BotController> botsFarBehind = null;
        List<BotController> botsFarBefore = null;
        List<BotController> activeBots = null;
        List<BotController> idleBots = null;
        Vector3 spawnPosition = default;
        /// <summary>
        /// True while the race is not running; while it is true, TrySpawnBots spawns nothing.
        /// </summary>
        bool idle = false;

        /// <summary>
        /// Each change of state re-sorts activeBots so the leader comes first, and GetBotAtPosition
        /// relies on that order.
        /// </summary>
        bool Idle
        {
            set
            {
                if (idle != value)
                {
                    idle = value;
                    OrderActiveBots();
                }
            }
        }

        public List<BotController> ActiveBots => activeBots;
        /// <summary>
        /// Counts every bot of the current level plus the player; for example, 5 bots give a last
        /// place of 6.
        /// </summary>
        public int LastPosition => GetNumOfBots(levelController.Level) + 1;

        void Awake()
        {
            botsFarBehind = new List<BotController>();
            botsFarBefore = new List<BotController>();
            activeBots = new List<BotController>();
            idleBots = new List<BotController>();

            // Creates NumOfBots.Last bots once, and later levels take their bots from this pool.
            for (int i = 0; i < config.NumOfBots.Last; ++i)
            {
                var bot = botFactory.Create(i, this);
                idleBots.Add(bot);
            }
        }

        void Start()
        {
            Idle = true;
            spawnPosition.z = player.transform.position.z + config.BotSpawnOffset.z;
        }

        public void ResetForContinue()
        {
            Idle = true;
        }

        void OnEnable()
        {
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            levelPrepareController.OnLevelPrepared += ProcessLevelPrepared;
            levelStartController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelContinued;
        }

        void OnDisable()
        {
            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            }

            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            }

            if (levelPrepareController != null)
            {
                levelPrepareController.OnLevelPrepared -= ProcessLevelPrepared;
            }

            if (levelStartController != null)
            {
                levelStartController.OnLevelStarted -= ProcessLevelStarted;
            }

            if (levelContinueController != null)
            {
                levelContinueController.OnLevelContinued -= ProcessLevelContinued;
            }
        }

        void ProcessPlayerDied()
        {
            Idle = true;
        }

        void ProcessLevelFinished(int level, bool success)
        {
            Idle = true;
        }

        void ProcessLevelPrepared()
        {
            StartAllBots(levelController.Level);
        }

        void ProcessLevelStarted()
        {
            Idle = false;
        }

        void ProcessLevelContinued()
        {
            Idle = false;
        }

        public int GetNumOfBots(long level)
        {
            return (int)config.NumOfBots.GetValue(level);
        }

        void StartAllBots(long level)
        {
            // The order matters. The skin pool is reset first, far bots return to idle before the
            // starting bots are taken from it, and far-before is filled from whatever idle has
            // left.
            botInitializer.Init();
            InitIdleBots();
            InitActiveBots(level);
            InitBotsFarBefore(level);
        }

        void InitIdleBots()
        {
            // Bots still active from an earlier level stay in activeBots; only the hidden bots are
            // recycled.
            idleBots.AddRange(botsFarBehind);
            botsFarBehind.Clear();
            idleBots.AddRange(botsFarBefore);
            botsFarBefore.Clear();
        }

        void InitActiveBots(long level)
        {
            // Bots that are already active count toward the starting number; for example, 3
            // starting bots with 1 still active spawns 2.
            int numOfBots = (int)config.NumOfStartingBots.GetValue(level) - activeBots.Count;

            if (numOfBots > 0)
            {
                float x = player.transform.position.x - config.BotStartSpawnOffset;
                Segment segment = pathController.GetSegmentFor(x);

                // If there is no path segment at that x, no starting bots are spawned.
                if (segment != null)
                {
                    float y = segment.CalculateY(x);
                    UpdateSpawnPosition(x, y);

                    // All starting bots share one spawn point and differ only by their indexed
                    // speed.
                    for (int i = 0; i < numOfBots; ++i)
                    {
                        var bot = idleBots[0];
                        botInitializer.InitWithIndexedSpeed(bot, i, numOfBots);
                        bot.Spawn(spawnPosition);
                        activeBots.Add(bot);
                        idleBots.RemoveAt(0);
                    }
                }
            }
        }

        void InitBotsFarBefore(long level)
        {
            // Takes the remaining bots of this level; for example, 6 bots with 4 active puts 2
            // from idle into far-before.
            int numOfBots = (int)config.NumOfBots.GetValue(level) - activeBots.Count;

            if (numOfBots > 0)
            {
                botsFarBefore.AddRange(idleBots.GetRange(0, numOfBots));
                idleBots.RemoveRange(0, numOfBots);
            }

            // Every far-before bot, including ones kept from before, gets a new random speed and
            // skin and stays hidden until it is spawned.
            for (int i = 0; i < botsFarBefore.Count; ++i)
            {
                var bot = botsFarBefore[i];
                botInitializer.InitWithRandomSpeed(bot);
                bot.gameObject.SetActive(false);
            }
        }

        public void Update()
        {
            CleanUpBots();
            TrySpawnBots();
        }

        void CleanUpBots()
        {
            // Stepping i back after each removal keeps the loop from skipping the next bot.
            for (int i = 0; i < activeBots.Count; ++i)
            {
                var bot = activeBots[i];

                // A bot more than FarBefore.InactiveOffset ahead of the player is hidden and filed
                // as ahead, and it still counts in the player's position.
                if (bot.transform.position.x - player.transform.position.x > config.FarBefore.InactiveOffset)
                {
                    bot.HidePosition();
                    bot.gameObject.SetActive(false);
                    botsFarBefore.Add(bot);
                    activeBots.RemoveAt(i);
                    --i;
                }

                // In the same way, a bot more than FarBehind.InactiveOffset behind the player is
                // hidden and filed as behind.
                if (player.transform.position.x - bot.transform.position.x > config.FarBehind.InactiveOffset)
                {
                    bot.HidePosition();
                    bot.gameObject.SetActive(false);
                    botsFarBehind.Add(bot);
                    activeBots.RemoveAt(i);
                    --i;
                }
            }
        }

        void TrySpawnBots()
        {
            if (!idle)
            {
                // Behind spawns take priority, and at most one bot is brought back per frame.
                if (CanSpawnBotBehind())
                {
                    SpawnBotBehind();
                }
                else if (CanSpawnBotBefore())
                {
                    SpawnBotBefore();
                }
            }
        }

        bool CanSpawnBotBehind()
        {
            // Needs a hidden bot on that side, room below that side's ActiveLimit, and a yes from
            // the spawner.
            return botsFarBehind.Count > 0 && activeBots.Count < config.FarBehind.ActiveLimit && farBehindBotSpawner.CanSpawnBot();
        }

        void SpawnBotBehind()
        {
            float x = player.transform.position.x - config.FarBehind.SpawnOffset;
            Segment segment = pathController.GetSegmentFor(x);

            if (segment != null)
            {
                float y = segment.CalculateY(x);
                UpdateSpawnPosition(x, y);

                // Takes the bot that was most recently filed as behind.
                var bot = botsFarBehind.Last();
                bot.Spawn(spawnPosition);
                bot.ShowPosition();
                activeBots.Add(bot);
                botsFarBehind.RemoveAt(botsFarBehind.Count - 1);
                farBehindBotSpawner.BotSpawnded();
            }
        }

        bool CanSpawnBotBefore()
        {
            return botsFarBefore.Count > 0 && activeBots.Count < config.FarBefore.ActiveLimit && farBeforeBotSpawner.CanSpawnBot();
        }

        void SpawnBotBefore()
        {
            // Far-before bots reappear SpawnOffset ahead of the player, at the path height for
            // that x.
            float x = player.transform.position.x + config.FarBefore.SpawnOffset;
            Segment segment = pathController.GetSegmentFor(x);

            if (segment != null)
            {
                float y = segment.CalculateY(x);
                UpdateSpawnPosition(x, y);

                var bot = botsFarBefore.Last();
                bot.Spawn(spawnPosition);
                bot.ShowPosition();
                activeBots.Add(bot);
                botsFarBefore.RemoveAt(botsFarBefore.Count - 1);
                // Resets the spawner's distance to 0, so the next spawn waits for another
                // SpawnDistance of gain.
                farBeforeBotSpawner.BotSpawnded();
            }
        }

        void UpdateSpawnPosition(float x, float y)
        {
            // Places the bot at the path point plus the configured offset; z takes the offset's z
            // alone.
            spawnPosition.x = x + config.BotSpawnOffset.x;
            spawnPosition.y = y + config.BotSpawnOffset.y;
            spawnPosition.z = config.BotSpawnOffset.z;
        }

        public int GetCurrentPosition()
        {
            // The position is 1, plus every far-before bot, plus each active bot ahead of the
            // player in x. For example, 2 far-before bots and 1 active bot ahead give 4th place.
            int position = 1 + botsFarBefore.Count;

            foreach (var bot in activeBots)
            {
                if (bot.transform.position.x > player.transform.position.x)
                {
                    ++position;
                }
            }

            return position;
        }

        public int GetBotPosition(int botId)
        {
            // Uses the same rule for a bot; a bot that is not active gets 1 plus the far-before
            // count.
            int position = 1 + botsFarBefore.Count;
            var bot = GetActiveBot(botId);

            if (bot != null)
            {
                foreach (var otherBot in activeBots)
                {
                    if (otherBot.transform.position.x > bot.transform.position.x)
                    {
                        ++position;
                    }
                }

                if (player.transform.position.x > bot.transform.position.x)
                {
                    ++position;
                }
            }

            return position;
        }

        BotController GetActiveBot(int botId)
        {
            foreach (var bot in activeBots)
            {
                var positionDisplay = bot.GetComponent<BotPositionDisplay>();

                // Matches the id that BotFactory assigned.
                if (positionDisplay.Id == botId)
                {
                    return bot;
                }
            }

            return null;
        }

        /// <summary>
        /// Takes a zero-based index and walks the far-before bots, then the active bots in their
        /// stored order, then the far-behind bots from the most recent back. Example: with 2
        /// far-before and 3 active bots, index 3 returns activeBots[1]. An index past all bots
        /// returns null.
        /// </summary>
        public BotController GetBotAtPosition(int position)
        {
            int index = position;

            if (botsFarBefore.Count > index)
            {
                return botsFarBefore[index];
            }

            index -= botsFarBefore.Count;

            if (activeBots.Count > index)
            {
                return activeBots[index];
            }

            index -= activeBots.Count;

            if (botsFarBehind.Count > index)
            {
                return botsFarBehind[botsFarBehind.Count - 1 - index];
            }

            return null;
        }

        void OrderActiveBots()
        {
            // Sorting by negative x puts the bot furthest ahead first. ToList builds a new list,
            // so a reference taken earlier from ActiveBots does not see the new order.
            activeBots = activeBots.OrderBy(o => -o.transform.position.x).ToList();
        }
    }
}
