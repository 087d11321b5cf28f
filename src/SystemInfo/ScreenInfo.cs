/*
 * Holds the name and bounds of one screen, and compares instances by value so that equal screens
 * match in collections.
 */
using System.Drawing;

namespace Lorvalor.Client.Common.Shared.SystemInfo
{
    /// <summary>
    /// One attached screen: what makes the layout of the desktop
    /// </summary>
    public class ScreenInfo
    {
        public string Name { get; }

        public Rectangle Bounds { get; }

        public ScreenInfo(string name, Rectangle bounds)
        {
            Name = name;
            Bounds = bounds;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ScreenInfo;
            // A null or a non-ScreenInfo argument compares unequal.
            return other != null && Name == other.Name && Bounds == other.Bounds;
        }

        public override int GetHashCode()
        {
            // Combines the name hash (0 when the name is null) with the bounds hash, so equal
            // instances hash alike.
            return (Name?.GetHashCode() ?? 0) ^ Bounds.GetHashCode();
        }

        public override string ToString()
        {
            // For example, a screen named Main that is 1920 by 1080 at the origin prints "Main
            // 1920x1080 at 0,0".
            return $"{Name} {Bounds.Width}x{Bounds.Height} at {Bounds.X},{Bounds.Y}";
        }
    }
}
