/*
 * Restarts the application when the display layout changes and stays changed. If the setting is on
 * at construction, each display-change event restarts a 10-second timer. When the timer fires, the
 * screen list read at the last event is compared with the list captured at construction, and any
 * difference shuts the WPF application down with exit code 25. Dispose detaches the handler and
 * cancels a pending timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.SystemInfo;
using Microsoft.Win32;

namespace Lorvalor.Client.Common.Shared.Helpers
{
    public class ScreenResolutionChangeManager : IDisposable
    {
        private const int EXIT_AFTER_RESOLUTION_CHANGE = 25;

        private static readonly TimeSpan CHANGE_DEBOUNCE = TimeSpan.FromSeconds(10);

        private IDisposable _debounceDisp;
        private readonly INiceLogger _logger;
        private readonly List<ScreenInfo> _screens;

        public ScreenResolutionChangeManager(INiceLogger logger)
        {
            _logger = logger;
            // _screens is never refreshed, so every comparison is against this startup layout; a
            // change that is reverted within the 10 seconds is therefore ignored.
            _screens = General.Instance.Screens; // use old for now
            
            if (GlobalSettings.Instance.RestartOnScreenResolutionChange)
            {
                SystemEvents.DisplaySettingsChanged += SystemEventsOnDisplaySettingsChanged;
            }
        }

        public void Dispose()
        {
            SystemEvents.DisplaySettingsChanged  -= SystemEventsOnDisplaySettingsChanged;
            _debounceDisp?.Dispose();
        }

        private static bool Same(List<ScreenInfo> a, List<ScreenInfo> b)
        {
            // Two null lists count as equal, and the comparison is positional, so [A, B] against
            // [B, A] is reported as different.
            if (a == null) return b == null;
            if (b == null) return false;

            if (a.Count != b.Count) return false;
            for (var i = 0; i < a.Count; i++)
            {
                if (!Same(a[i], b[i])) return false;
            }
            return true;
        }

        private static bool Same(ScreenInfo a, ScreenInfo b)
        {
            return Equals(a, b);
        }

        private void SystemEventsOnDisplaySettingsChanged(object sender, System.EventArgs eventArgs)
        {
            // The setting is checked again here, so turning it off after construction suppresses
            // restarts even though the handler stays attached.
            if (!GlobalSettings.Instance.RestartOnScreenResolutionChange) return;
            var newScreen = General.Instance.Screens;
            _logger?.Debug(this, "Display settings changed {" + string.Join(" + ", _screens) + "} => {" + string.Join(" + ", newScreen) + "}.");
            // Disposing the previous subscription cancels its timer, so only the last event in a
            // burst is evaluated; newScreen is read now, not when the timer fires.
            _debounceDisp?.Dispose();
            _debounceDisp = Observable.Timer(CHANGE_DEBOUNCE).Subscribe(e => EvaluateScreenStatus(newScreen));
        }

        private void EvaluateScreenStatus(List<ScreenInfo> newScreen)
        {
            if (Same(_screens, newScreen)) {
                _logger?.Debug(this, "Screens are now the same.");
                return;
            }

            _logger?.Info(this, "Exiting the app (resolution change).");
            // The timer callback runs off the UI thread, so shutdown is marshalled to the
            // dispatcher; with no current Application nothing happens.
            System.Windows.Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            {
                System.Windows.Application.Current.Shutdown(EXIT_AFTER_RESOLUTION_CHANGE);
            }));
        }
    }
}
