/*
 * Looks up localized strings in the entry assembly's embedded resources named
 * Evrefen.iDeviceManager.Strings.<name>, with "Resources" as the default name. Each
 * GetForCurrentView call builds a new ResourceManager for that name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;

namespace Evrefen.iDeviceManager
{
	public sealed class ResourceLoader
	{
		private readonly static IDictionary<string, IDictionary<string, ResourceManager>> _resourceMangerCache = new ConcurrentDictionary<string, IDictionary<string, ResourceManager>>();
		private readonly ResourceManager _resourceManager;

		private ResourceLoader(ResourceManager resourceManager)
		{
			_resourceManager = resourceManager;
		}

		#region Public functions
		public static ResourceLoader GetForCurrentView()
		{
			return CreateResourceLoader("Resources");
		}

		public static ResourceLoader GetForCurrentView(string resource)
		{
			return CreateResourceLoader(resource);
		}

		/// <summary>
		/// A missing key, or a lookup that throws, yields the key text itself, with the exception
		/// written to the console.
		/// </summary>
		public string GetString(string key)
		{
			if (_resourceManager != null)
			{
				try
				{
					return _resourceManager.GetString(key) ?? key;
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc);
				}
			}
			return key;
		}

		/// <summary>
		/// The looked-up text, or the key when nothing is found, is the format string; placeholders
		/// beyond the supplied args make string.Format throw FormatException.
		/// </summary>
		public string GetString(string resource, params object[] args)
		{
			var text = GetString(resource);
			return string.Format(text, args);
		}
		#endregion

		#region Private functions
		private static ResourceLoader CreateResourceLoader(string resourceFileName)
		{
			// https://stackoverflow.com/questions/829563/accessing-embedded-resources-with-systemresources-resourcemanager
			var resourceManager = new ResourceManager($"Evrefen.iDeviceManager.Strings.{resourceFileName}", Assembly.GetEntryAssembly());
			return new ResourceLoader(resourceManager);
		}
		#endregion
	}
}
