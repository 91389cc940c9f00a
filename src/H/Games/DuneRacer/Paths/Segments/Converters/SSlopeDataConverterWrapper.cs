/*
 * Asset yielding an SSlopeDataConverter; it takes no inspector settings.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	[CreateAssetMenuAttribute(menuName = "Dorrania/Wrappers/Paths/Segments/Converters/SSlope Data Converter", fileName = "SSlope Data Converter")]
	public class SSlopeDataConverterWrapper : ScriptableObjectWrapper<SSlopeDataConverter>
	{
		protected override void Init()
		{
			item = new SSlopeDataConverter();
		}
	}
}
