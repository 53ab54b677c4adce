/*
 * Looks up localized strings in the entry assembly's resources under the Strings namespace. Any
 * key that cannot be resolved is returned unchanged, so the UI shows the key name instead of
 * failing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Evrefen.MobileDevice.Repair
{
	public class ResourceLoader
	{
		private static readonly IDictionary<string, IDictionary<string, ResourceManager>>
			_resourceMangerCache =
				new ConcurrentDictionary<string, IDictionary<string, ResourceManager>>();

		private readonly ResourceManager _resourceManager;

		private ResourceLoader(ResourceManager resourceManager)
		{
			_resourceManager = resourceManager;
		}

		public static ResourceLoader GetForCurrentView()
		{
			return CreateResourceLoader(nameof(Strings.Resources));
		}

		public static ResourceLoader GetForCurrentView(string resourceFileName)
		{
			return CreateResourceLoader(resourceFileName);
		}

		public string GetString(string resource)
		{
			if (_resourceManager != null)
			{
				try
				{
					// A missing resource yields null and is replaced by the key. Lookup exceptions
					// are printed and also fall through to returning the key.
					return _resourceManager.GetString(resource) ?? resource;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
			}
			return resource;
		}

		private static ResourceLoader CreateResourceLoader(string resourceFileName)
		{
			// With the default overload this produces the base name
			// Evrefen.MobileDevice.Repair.Strings.Resources. Each call creates a new
			// ResourceManager.
			var resourceMangerPath =
				$"{nameof(Strings)}.{resourceFileName}";
			var resourceManager = new ResourceManager(
				$"{nameof(Evrefen)}.{nameof(MobileDevice)}.{nameof(Repair)}.{resourceMangerPath}",
				Assembly.GetEntryAssembly());
			return new ResourceLoader(resourceManager);
		}
	}
}
