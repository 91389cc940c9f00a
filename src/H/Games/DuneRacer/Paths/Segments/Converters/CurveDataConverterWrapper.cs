/*
 * Asset yielding a CurveDataConverter; it takes no inspector settings.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	[CreateAssetMenuAttribute(menuName = "Dorrania/Wrappers/Paths/Segments/Converters/Curve Data Converter", fileName = "Curve Data Converter")]
	public class CurveDataConverterWrapper : ScriptableObjectWrapper<CurveDataConverter>
	{
		protected override void Init()
		{
			item = new CurveDataConverter();
		}
	}
}
