/*
 * Asset yielding a LineDataConverter; it takes no inspector settings.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	[CreateAssetMenuAttribute(menuName = "Dorrania/Wrappers/Paths/Segments/Converters/Line Data Converter", fileName = "Line Data Converter")]
	public class LineDataConverterWrapper : ScriptableObjectWrapper<LineDataConverter>
	{
		protected override void Init()
		{
			item = new LineDataConverter();
		}
	}
}
