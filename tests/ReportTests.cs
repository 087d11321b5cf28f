/*
 * Checks the text formats of the reporter's disc, RAM, locale, settings and network interface
 * reports. Each is built with fixed values under the invariant culture so numbers and dates print
 * the same everywhere.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading;
using Lorvalor.Client.Common.Shared.Reporter;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The long literal keeps the product in 64-bit; in int, 1024 cubed times 50 would
        /// overflow.
        /// </summary>
        private const long GB = 1024L * 1024 * 1024;

        [Fact]
        public void ReportTexts()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Number and date formats follow the current culture, so it is fixed to invariant here
            // and put back in the finally block.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // 50 GB free of 200 GB gives the 25% shown.
                Assert.Equal("C: 50/200 GB (25%)", new DiscReport { Letter = "C:", Free = 50 * GB, Total = 200 * GB }.ToString());
                // RAM amounts are printed with one decimal, unlike the whole numbers of the disc
                // report.
                Assert.Equal("2.0/8.0 GB (25%)", new RamReport { Available = 2 * GB, Total = 8 * GB }.ToString());
                // A 90-minute offset is expected as UTC+01:30. The culture is followed by the UI
                // culture in parentheses.
                Assert.Equal("Timezone: CET; UTC+01:30, Culture: cs-CZ (en-US)", new LocalReport
                {
                    TimezoneName = "CET",
                    TimeOffset = TimeSpan.FromMinutes(90),
                    Culture = new CultureInfo("cs-CZ"),
                    UiCulture = new CultureInfo("en-US")
                }.ToString());
                // Created and Updated left unset are each printed as "(unknown)".
                Assert.Equal("Created: (unknown), Updated: (unknown)", new CompleteSettingsReport().ToString());
                Assert.Equal("Created: 01/02/2020 03:04:05, Updated: 12/31/2021 23:59:00", new CompleteSettingsReport
                {
                    Created = new DateTime(2020, 1, 2, 3, 4, 5),
                    Updated = new DateTime(2021, 12, 31, 23, 59, 0)
                }.ToString());
                // Three addresses are given, but the IPv6 loopback is absent from the expected
                // text, so only the IPv4 addresses are printed.
                Assert.Equal("AA-BB (127.0.0.1, 192.0.2.7)", new NetworkInterface
                {
                    Mac = "AA-BB",
                    Ips = new List<IPAddress> { IPAddress.Loopback, IPAddress.IPv6Loopback, IPAddress.Parse("192.0.2.7") }
                }.ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
