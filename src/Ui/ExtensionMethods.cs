using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Lorvalor.Client.Common.Attributes;
using Lorvalor.Client.Common.Attributes.Enums;

namespace Lorvalor.Client.Common.Shared.Ui
{
  public static class ExtensionMethods
  {
    [ThreadSafety(SafetyKind.OnlyMainThread)]
    public static Window GetParentWindow(this DependencyObject dependencyObject)
    {
      dependencyObject.VerifyAccess();

      while (true)
      {
        var window = Window.GetWindow(dependencyObject);
        if (window != null)
        {
          return window;
        }
        var parent = VisualTreeHelper.GetParent(dependencyObject);
        if (parent == null)
        {
          return null;
        }
        var parentWindow = parent as Window;
        if (parentWindow != null)
        {
          return parentWindow;
        }
        dependencyObject = parent;
      }
    }

    public static T GetParent<T>(this DependencyObject ele) where T : DependencyObject
    {
      while (ele != null && ele is T == false)
      {
        ele = LogicalTreeHelper.GetParent(ele);
      }
      return ele as T;
    }

    [ThreadSafety(SafetyKind.OnlyMainThread)]
    public static IntPtr GetParentWindowHandle(this DependencyObject dependencyObject)
    {

      dependencyObject.VerifyAccess();
      Window window = dependencyObject.GetParentWindow();

      if (window == null)
      {
        return IntPtr.Zero;
      }

      var result = IntPtr.Zero;

      Application.Current.Dispatcher.CheckedInvoke(() =>
      {
        var interopHelper = new WindowInteropHelper(window);
        result = interopHelper.Handle;

      });

      return result;
    }

    [ThreadSafety(SafetyKind.Dispatched)]
    public static Vector? GetVisualOffset(this DependencyObject source)
    {

      return source.GetVisualOffset<Window>();
    }

    [ThreadSafety(SafetyKind.Dispatched)]
    public static Vector? GetVisualOffset<T>(this DependencyObject source)

    {
      var offset = new Vector();

      DependencyObject depObj = null;

      source.Dispatcher.CheckedInvoke(() =>
      {
        depObj = source;
        while (depObj != null)
        {
          var visual = depObj as Visual;

          if (visual != null)
          {
            if (depObj is T)
            {
              break;
            }

            var visualOffset = VisualTreeHelper.GetOffset(visual);
            offset.X += visualOffset.X;
            offset.Y += visualOffset.Y;
          }

          depObj = VisualTreeHelper.GetParent(depObj);
        }
      });

      if (depObj is T)
      {
        return offset;
      }

      return null;

    }

    public static void CheckedInvoke(this Dispatcher dispatcher, Action callback)
    {
      if (Thread.CurrentThread.Equals(dispatcher.Thread))
      {
        callback();
        return;
      }
      dispatcher.Invoke(callback);
    }

    public static void Disvoke(this Dispatcher dispatcher, Action callback)
    {
      if (Thread.CurrentThread.Equals(dispatcher.Thread))
      {
        Task.Factory.StartNew(callback);
        return;
      }
      callback();
    }

    [ThreadSafety(SafetyKind.OnlyMainThread)]
    public static Vector? GetAbsoluteVisualOffset(this DependencyObject dependencyObject)
    {
      dependencyObject.VerifyAccess();
      var tuple = dependencyObject.GetVisualOffsetImplLogical();
      if (tuple.Item2 == null)
      {
        return null;
      }
      var window = tuple.Item2 as Window;
      if (window != null)
      {
        return tuple.Item1 + new Vector(window.Left, window.Top);
      }
      var popup = tuple.Item2 as Popup;
      if (popup != null)
      {
        var rect = popup.GetRect();
        if (!rect.HasValue)
        {
          return null;
        }
        return tuple.Item1 + new Vector(rect.Value.X, rect.Value.Y);
      }
      return null;
    }

    [ThreadSafety(SafetyKind.OnlyMainThread)]
    internal static Rect? GetRect(this Popup popup)
    {
      var handle = (PresentationSource.FromVisual(popup.Child) as HwndSource)?.Handle ?? IntPtr.Zero;
      if (handle == IntPtr.Zero)
      {
        return null;
      }
      NativeMethods.RECT rect;
      if (!NativeMethods.GetWindowRect(handle, out rect))
      {
        return null;
      }
      return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
    }

    [ThreadSafety(SafetyKind.OnlyMainThread)]
    private static Tuple<Vector, DependencyObject> GetVisualOffsetImplLogical(
      this DependencyObject dependencyObject)
    {
      var offset = new Vector();

      DependencyObject depObj = null;
      depObj = dependencyObject;

      while (depObj != null)
      {
        var visual = depObj as Visual;

        if (visual != null)
        {
          if (depObj is Window || depObj is Popup)
          {
            break;
          }

          var visualOffset = VisualTreeHelper.GetOffset(visual);
          offset.X += visualOffset.X;
          offset.Y += visualOffset.Y;
        }

        depObj = LogicalTreeHelper.GetParent(depObj);
      }

      return new Tuple<Vector, DependencyObject>(offset, depObj);
    }
  }
}
