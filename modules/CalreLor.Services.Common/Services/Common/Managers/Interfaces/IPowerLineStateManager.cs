/*
 * Contract exposing the power line state as an observable sequence.
 */
using System;

namespace CalreLor.Services.Common.Managers.Interfaces
{
    public interface IPowerLineStateManager
    {
        IObservable<PowerLineState> CurrentState { get; }
    }
}
