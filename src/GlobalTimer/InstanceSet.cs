using System.Collections;
using System.Collections.Generic;

namespace Lorvalor.Client.Common.Shared.GlobalTimer
{
  internal class InstanceSet<T> : IEnumerable<T>
  {
    #region Fields

    private readonly HashSet<T> _instances = new HashSet<T>();

    #endregion

    #region Public Properties

    public int Count
    {
      get { return _instances.Count; }
    }

    #endregion

    #region Public Methods

    public void Add(T instance)
    {
      lock (_instances)
      {
        _instances.Add(instance);
      }
    }

    public void Remove(T instance)
    {
      lock (_instances)
      {
        _instances.Remove(instance);
      }
    }

    #endregion

    #region IEnumerable<T> Members

    public IEnumerator<T> GetEnumerator()
    {
      lock (_instances)
      {
        return new List<T>(_instances).GetEnumerator();
      }
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion
  }
}
