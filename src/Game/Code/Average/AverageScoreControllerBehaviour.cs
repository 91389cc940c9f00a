/*
 * Connects the average-score tracker to gameplay. Awake loads the saved data and enabling
 * subscribes to gameplay stop and continue. A stop records the current score and saves
 * immediately. A continue takes that score back out but does not save. OnDestroy saves whatever
 * the data holds at that point.
 */
using Game.Code.Core;
using Game.Code.Utilities;
using UnityEngine;
using CalsaLio.API;

namespace Game.Code.Average
{
	public class AverageScoreControllerBehaviour : MonoBehaviour
	{
		private AverageScoreController saveData;

		private void Awake()
		{
			saveData = new AverageScoreController(HApi.Gameplay.GetCustomSave<AverageScoreData>());
		}

		private void OnDestroy()
		{
			HApi.Gameplay.SetCustomSave(saveData.Data);
		}

		private void OnEnable()
		{
			var gameplayCore = GameplayCore.Instance;
			gameplayCore.OnGameplayStop += ProcessPlayerDied;
			gameplayCore.OnGameplayContinue += Reset;
		}

		private void OnDisable()
		{
			// The gameplay core may already be gone during teardown, so unsubscribing is skipped
			// then.
			if (GameplayCore.Instance != null)
			{
				var gameplayCore = GameplayCore.Instance;
				gameplayCore.OnGameplayStop -= ProcessPlayerDied;
				gameplayCore.OnGameplayContinue -= Reset;
			}
		}

		private void ProcessPlayerDied()
		{
			saveData.ProcessGameEnded(GameplayCore.Instance.CurrentScore);
			HApi.Gameplay.SetCustomSave(saveData.Data);
		}

		public void Reset()
		{
			// The reversal is kept only in memory until the next stop or OnDestroy writes the
			// save.
			saveData.ProcessGameContinued(GameplayCore.Instance.CurrentScore);
		}
	}
}
