using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Lorvalor.Client.Common.Attributes;
using Lorvalor.Client.Common.Attributes.Enums;
using Lorvalor.Client.Common.Shared.Async;
using Lorvalor.Client.Common.Shared.Ui;

namespace Lorvalor.Client.Common.Shared.Debug
{
	public static class MemoryProfiler
	{
		private static readonly List<WeakReference> REFERENCES = new List<WeakReference>();

		[Conditional("DEBUG")]
		public static void Register(object instance)
		{
			lock (REFERENCES)
			{
				REFERENCES.Add(new WeakReference(instance));
			}
		}

		private static object TryGetPropertyValue([NotNull] string propertyPath, [NotNull] object source)
		{
			var firstProperty = propertyPath;
			var dotIdx = propertyPath.IndexOf(".", StringComparison.InvariantCulture);
			if (dotIdx >= 0)
			{
				firstProperty = propertyPath.Substring(0, dotIdx);
				propertyPath = propertyPath.Substring(dotIdx + 1);
			}

			
			var newValue = source.GetType().GetProperty(firstProperty)?.GetValue(source, null);
			if (newValue != null && dotIdx >= 0)
			{
				newValue = TryGetPropertyValue(propertyPath, newValue);
			}

			return newValue;
		}

		public static TypeInstances GetInstancesCount()
		{
			var result = new TypeInstances();
			WeakReference[] references;
			lock (REFERENCES)
			{
				references = REFERENCES.ToArray();
			}

			foreach (var reference in references)
			{


				var target = reference.Target;
				if (target == null)
				{
					lock (REFERENCES)
					{
						REFERENCES.Remove(reference);
					}
				}
				else
				{
					InstanceInfo instanceInfo = null;
					var children = TryGetPropertyValue("Children.Count", target);
					if (children != null)
					{
						instanceInfo = new InstanceInfo { MediaInfo = "Children: " + children };
					}



					var mediumId = TryGetPropertyValue("Medium.Id", target);
					var mediumUri = TryGetPropertyValue("Medium.MediumUri", target);
					if (mediumId != null && mediumUri != null)
					{
						instanceInfo = new InstanceInfo { MediaInfo = mediumId + ": " + mediumUri };
					}
					
					var type = target.GetType();
					if (result.ContainsKey(type) == false)
					{

						result.Add(type, new List<InstanceInfo> {instanceInfo});
					}
					else
					{
						result[type].Add(instanceInfo);
					}

				}
			}

			return result;
		}
	}

    public class TypeInstances : Dictionary<Type, List<InstanceInfo>>

    {
    }

    public class InstanceInfo
    {
        public string MediaInfo { get; set; }
    }
}
