using System;
using System.Linq;
using System.Timers;

namespace Lorvalor.Client.Common.Shared.GlobalTimer
{
  public class GlobalTimer : IDisposable
  {
    #region Fields

    private static readonly InstanceSet<GlobalTimer> INSTANCES = new InstanceSet<GlobalTimer>();
    private static readonly Timer STATIC_TIMER = new Timer();

    private readonly TimeSpan _interval;
    private double _sinceElapsed;

    #endregion

    #region Public Events

    public event EventHandler<ElapsedEventArgs> Elapsed;

    #endregion

    #region Public Properties

    public static double Interval
    {
      get { return STATIC_TIMER.Interval; }
    }

    public static int InstancesCount
    {
      get { return INSTANCES.Count; }
    }

    #endregion

    #region Constructors

    public GlobalTimer(double interval)
      : this(TimeSpan.FromMilliseconds(interval))
    {
    }

    public GlobalTimer(TimeSpan interval)
    {
      _interval = interval;

      lock (STATIC_TIMER)
      {
        INSTANCES.Add(this);

        STATIC_TIMER.Elapsed += STATIC_TIMER_Elapsed;

        var newInterval = RecalcInterval();
        if ((newInterval == null) || (newInterval.Value.Ticks <= 0))
        {
          STATIC_TIMER.Enabled = false;
        }
        else
        {
          STATIC_TIMER.Enabled = true;
          STATIC_TIMER.Interval = newInterval.Value.TotalMilliseconds;
        }
      }
    }

    #endregion

    #region Disposal

    public void Dispose()
    {
      lock (STATIC_TIMER)
      {
        INSTANCES.Remove(this);
        STATIC_TIMER.Elapsed -= STATIC_TIMER_Elapsed;

        var newInterval = RecalcInterval();
        if ((newInterval == null) || (newInterval.Value.Ticks <= 0))
        {
          STATIC_TIMER.Enabled = false;
        }
        else
        {
          STATIC_TIMER.Interval = newInterval.Value.TotalMilliseconds;
        }
      }
    }

    #endregion

    #region Private Static Methods

    private static TimeSpan? RecalcInterval()
    {
      if (INSTANCES.Any() == false)
      {
        return null;
      }
      return INSTANCES.Select(instance => instance._interval).Min();
    }

    #endregion

    #region Event Handlers

    private void STATIC_TIMER_Elapsed(object sender, ElapsedEventArgs e)
    {
      _sinceElapsed += STATIC_TIMER.Interval;
      if (_sinceElapsed < _interval.TotalMilliseconds)
      {
        return;
      }
      _sinceElapsed -= _interval.TotalMilliseconds;
      OnElapsed(e);
    }

    #endregion

    #region Protected Methods

    protected virtual void OnElapsed(ElapsedEventArgs e)
    {
      Elapsed?.Invoke(this, e);
    }

    #endregion
  }
}
