/*
 * Exposes system information through one shared instance, and Screens builds a fresh list from the
 * currently attached screens on every read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Lorvalor.Client.Common.Shared.SystemInfo
{
    public class General
    {
        public static General Instance { get; } = new General();

        /// <summary>
        /// The screens attached now
        /// </summary>
        public List<ScreenInfo> Screens
        {
            get { return Screen.AllScreens.Select(screen => new ScreenInfo(screen.DeviceName, screen.Bounds)).ToList(); }
        }
    }
}
