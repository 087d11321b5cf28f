/*
 * A settable container for platform version, deployment addresses and the network-deployed flag,
 * with no logic.
 */
using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class DeploymentReport
{
	public Version PlatformVersion { get; set; }
	public Uri DeploymentUri { get; set; }
	public Uri DeploymentUpdateLocation { get; set; }
	public bool IsNetworkDeployed { get; set; }
}
}
