/*
 * Common base for assets that supply an IJoinPointsProvider, so a field can accept any such asset.
 */
using H.Games.DuneRacer.Common.Wrappers;

namespace H.Games.DuneRacer.Paths.Points
{
	public abstract class JoinPointsProviderWrapper : ScriptableObjectWrapper<IJoinPointsProvider>
	{
	}
}
