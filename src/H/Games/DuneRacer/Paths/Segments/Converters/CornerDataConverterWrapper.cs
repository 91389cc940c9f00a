/*
 * Asset yielding a CornerDataConverter; it has no settings, so every instance builds an identical
 * converter.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	[CreateAssetMenuAttribute(menuName = "Dorrania/Wrappers/Paths/Segments/Converters/Corner Data Converter", fileName = "Corner Data Converter")]
	public class CornerDataConverterWrapper : ScriptableObjectWrapper<CornerDataConverter>
	{
		protected override void Init()
		{
			item = new CornerDataConverter();
		}
	}
}
