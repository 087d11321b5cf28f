/*
 * Interop for reading a window's rectangle through User32; the boolean result of GetWindowRect
 * reports success.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvalor.Client.Common.Shared.Ui
{
  internal static class NativeMethods
  {
    /// <summary>
    /// Sequential layout keeps the four edges in the order that the native call fills them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;

      public int Width
      {
        // For example, Left 100 and Right 740 give a Width of 640.
        get { return Right - Left; }
      }

      public int Height
      {
        get { return Bottom - Top; }
      }
    }

    [DllImport("User32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
  }
}
