/*
 * Contract for building a path Part from a start point and type-specific data.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts
{
    public interface IPartInitializer<in TData>
    {
        Part Create(Vector3 start, TData data);
    }
}
