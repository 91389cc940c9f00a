/*
 * What a factory asks of its pool: take a create function, and clear.
 */
using System;

namespace H.Games.DuneRacer.Common.Factories
{
    public interface IItemPool<T>
    {
        void SetFactory(Func<T> create);

        void OnDisable();
    }
}
