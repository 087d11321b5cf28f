using System;

namespace Lorvalor.Client.Common.Utils
{
    public static class Defensive
    {
        /// <summary>
        /// Runs the action and swallows whatever it throws
        /// </summary>
        public static void Try(Action action)
        {
            try
            {
                action();
            }
            catch
            {
            }
        }
    }
}
