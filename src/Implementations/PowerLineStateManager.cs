/*
 * Tracks whether the machine is on mains power and publishes changes as an observable stream. The
 * constructor reads the state once, then polls it every three seconds and pushes a value only when
 * it differs from the last one. New subscribers get the latest value at once. Disposing stops the
 * polling before releasing the subject.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.SolvaRen.Implementations
{
    public class PowerLineStateManager : IPowerLineStateManager, IDisposable
    {
        private static readonly TimeSpan ChargerConnectedPollInterval = TimeSpan.FromSeconds(3);

        private readonly IDisposable _powerLineStateSubscription;
        private bool _isDisposed;
        
        /// <summary>
        /// Seeded with Online only so the subject holds a value, and the constructor overwrites it
        /// at once with the real state.
        /// </summary>
        private readonly BehaviorSubject<PowerLineState> _powerLineStateSubject = new BehaviorSubject<PowerLineState>(PowerLineState.Online);

        public PowerLineStateManager()
        {
            _powerLineStateSubject.OnNext(GetCurrentPowerLineState());
            _powerLineStateSubscription = Observable.Interval(ChargerConnectedPollInterval).Select(_ => GetCurrentPowerLineState()).Subscribe(powerLineState =>
            {
                // Suppresses repeats: with Online current, further Online polls emit nothing and
                // only a switch to Offline is pushed.
                if (_powerLineStateSubject.Value != powerLineState)
                {
                    _powerLineStateSubject.OnNext(powerLineState);
                }
            });
        }
        

        public IObservable<PowerLineState> CurrentState => _powerLineStateSubject.AsObservable();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // The poll that feeds the subject is stopped before the subject itself is
                    // released.
                    _powerLineStateSubscription.Dispose();
                    _powerLineStateSubject.Dispose();
                }

                _isDisposed = true;
            }
        }

        private static PowerLineState GetCurrentPowerLineState()
        {
            // Any status other than Online, including Unknown, maps to Offline.
            return SystemInformation.PowerStatus.PowerLineStatus == PowerLineStatus.Online
                ? PowerLineState.Online
                : PowerLineState.Offline;
        }
    }
}
