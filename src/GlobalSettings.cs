/*
 * Process-wide settings held in one shared instance, with a restart flag.
 */
namespace Lorvalor.Client.Common.Shared
{
    public class GlobalSettings
    {
        public static GlobalSettings Instance { get; } = new GlobalSettings();

        public bool RestartOnScreenResolutionChange { get; set; }
    }
}
