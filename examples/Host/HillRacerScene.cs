/*
 * Spawns the dune racer gameplay prefab and wires its result and skip buttons to the level finish
 * controller found beneath it. Next and Restart both start a new level, and both skip buttons skip
 * the level.
 */
using H.Games.DuneRacer.Levels;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class HillRacerScene
    {
        public static void Build()
        {
            Transform scene = Scenes.Spawn("DuneRacer/Scenes/Gameplay").transform;
            LevelFinishController levelFinish = scene.GetComponentInChildren<LevelFinishController>();
            scene.Find("UI/Result/Next").GetComponent<Button>().onClick.AddListener(levelFinish.StartNewLevel);
            scene.Find("UI/Result/Restart").GetComponent<Button>().onClick.AddListener(levelFinish.StartNewLevel);
            scene.Find("UI/Result/Skip").GetComponent<Button>().onClick.AddListener(levelFinish.SkipLevel);
            scene.Find("UI/SkipLevel").GetComponent<Button>().onClick.AddListener(levelFinish.SkipLevel);
        }
    }
}
