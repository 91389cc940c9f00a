/*
 * Starts the game for the whole scene. Awake stores this component in the static Instance, and
 * StartGame marks the game started, notifies HApi's gameplay API, then invokes OnGameStart.
 */
using CalsaLio.API;
using UnityEngine;
using UnityEngine.Events;

namespace ChooChoo
{
    public class GameController : MonoBehaviour
    {
        public static GameController Instance;

        public UnityAction OnGameStart = () => { };

        public bool IsGameStarted { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void StartGame()
        {
            IsGameStarted = true;
            HApi.Gameplay.StartGame();
            OnGameStart();
        }
    }
}
