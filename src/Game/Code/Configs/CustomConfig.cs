/*
 * Gameplay tuning asset. It holds fixed road constants and inspector-set private fields for speeds
 * and curves, preset, lamp and tree spacing, movement weights, power-ups, bonuses and chances.
 * Each field is exposed through a read-only property. Most properties return the stored value
 * unchanged. SlowDownFactor converts its stored percentage to a fraction.
 */
using System.Collections.Generic;
using UnityEngine;
using CalsaLio.Config;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Utilities;
using Sirenix.OdinInspector;

namespace Game.Code.Configs
{
	[CreateAssetMenu (fileName = "CustomConfig", menuName = "CalsaLio/CustomConfig")]
	public class CustomConfig : AbstractConfig
	{
		public const int STARTUP_SEGMENTCOUNT = 3;
		
		public const float ROAD_WIDTH = 3.9f;
		/// <summary>
		/// LINE_WIDTH is a third of ROAD_WIDTH: 3.9 / 3 = 1.3.
		/// </summary>
		public const float LINE_WIDTH = ROAD_WIDTH / 3;
		public const float ROAD_HEIGHT = 7.5f;

		[SerializeField]
		private AnimationCurve presetCurve;
		[SerializeField]
		private float touchSensitivity;
		[SerializeField]
		private float maxSpeedAtPoint;
		[SerializeField]
		private AnimationCurve speedCurve;
		[SerializeField]
		private List<PowerupConfig> powerupList;

		/// <summary>
		/// MinValue is an Odin inspector check that keeps the entered value at STARTUP_SEGMENTCOUNT
		/// (3) or more. It is not enforced at runtime.
		/// </summary>
		[SerializeField, MinValue(STARTUP_SEGMENTCOUNT)]
		private int roadSegmentLength = 20;
		[SerializeField]
		private int safeZoneLength = 10;
		[SerializeField]
		private float minGapAtPreset = 10;
		/// <summary>
		/// Both preset gap fields are limited to at least 2 in the inspector.
		/// </summary>
		[SerializeField, MinValue(2)]
		private int maxPresetGap = 10;
		[SerializeField, MinValue(2)] 
		private int minPresetsGap = 10;
		[SerializeField]
		private float scoreMultiplier = 0.5f;
		[SerializeField, MinValue(3)]
		private int gapBetweenLamps = 5;
		[SerializeField]
		private int enemiesBeforeTurn = 4;
		[SerializeField]
		private float treesDensity = 0.75f;
		[SerializeField]
		private List<WeightedMovement> movementWeights = new List<WeightedMovement>();
		[SerializeField]
		private float tutorialSpeed = 1.5f;
		[SerializeField]
		private float startSpeed = 5;
		[SerializeField]
		private float maxSpeed = 10;
		[SerializeField]
		private int cashCarBonus;
		[SerializeField]
		private float gemChance;
		[SerializeField]
		private float explosionChance = 10;
		[SerializeField]
		private float slowDownFactor = 50f;
		
		public int RoadSegmentLength => roadSegmentLength;

		public float StartSpeed => startSpeed;

		public int MaxPresetGap => maxPresetGap;

		public int SafeZoneLength => safeZoneLength;

		public float ScoreMultiplier => scoreMultiplier;

		public int GapBetweenLamps => gapBetweenLamps;

		/// <summary>
		/// The property returns the asset's own list, so a caller that edits it changes the
		/// config's data.
		/// </summary>
		public List<WeightedMovement> MovementWeights => movementWeights;

		public int EnemiesBeforeTurn => enemiesBeforeTurn;

		public float TreesDensity => treesDensity;

		public float TouchSensitivity => touchSensitivity;

		public float TutorialSpeed => tutorialSpeed;

		public float ExplosionChance => explosionChance;

		public List<PowerupConfig> PowerupList => powerupList;

		public int CashCarBonus => cashCarBonus;

		public float GemChance => gemChance;

		public AnimationCurve SpeedCurve => speedCurve;

		public float MaxSpeedAtPoint => maxSpeedAtPoint;

		public float MaxSpeed => maxSpeed;

		public float MinGapAtPreset => minGapAtPreset;

		public AnimationCurve PresetCurve => presetCurve;

		public int MinPresetsGap => minPresetsGap;

		/// <summary>
		/// The value is stored as a percentage and returned as a fraction: 50 becomes 0.5.
		/// </summary>
		public float SlowDownFactor => slowDownFactor / 100;
	}
}
