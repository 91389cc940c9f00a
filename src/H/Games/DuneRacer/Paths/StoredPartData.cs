/*
 * Serializable record of one stored path part: its kind and an index.
 */
namespace H.Games.DuneRacer.Paths
{
	[System.Serializable]
	public class StoredPartData
	{
		/// <summary>
		/// Unity serializes enum fields by numeric value, so reordering these members changes what
		/// saved data means.
		/// </summary>
		public enum PartTypeEnum
		{
			Hill,
			Loop,
			JumpingRamp
		}

		public PartTypeEnum PartType;
		public int Index;
	}
}
