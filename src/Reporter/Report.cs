/*
 * A top-level snapshot that gathers each machine-state sub-report plus an optional screenshot.
 * Every sub-report and list starts as an empty instance, so collectors can fill fields without
 * null checks. Timestamp and Screenshot start unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class Report
{
	/// <summary>
	/// Defaults to DateTime.MinValue until assigned.
	/// </summary>
	public DateTime Timestamp { get; set; }

	public DeploymentReport Deployment { get; set; } = new DeploymentReport();

	public OperatingSystemReport OperatingSystem { get; set; } = new OperatingSystemReport();

	public HardwareReport Hardware { get; set; } = new HardwareReport();

	public NetworkingReport Networking { get; set; } = new NetworkingReport();

	public List<ScreenReport> Screens { get; set; } = new List<ScreenReport>();

	public RamReport Ram { get; set; } = new RamReport();

	public List<DiscReport> Discs { get; set; } = new List<DiscReport>();

	public CompleteSettingsReport CompleteSettings { get; set; } = new CompleteSettingsReport();

	public LocalTimeReport LocalTime { get; set; } = new LocalTimeReport();

	public LocalReport Locale { get; set; } = new LocalReport();

	/// <summary>
	/// Stays null unless a capture is assigned.
	/// </summary>
	public BitmapSource Screenshot { get; set; }
}
}
