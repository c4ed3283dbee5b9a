using System;
using System.Collections.Generic;
using System.IO;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Assets.Brabedex.Scripts.Media
{
	/// <summary>
	/// The document's media files, kept in a folder of their own (a new temporary folder per
	/// workspace), and the resources made of them by file name.
	/// </summary>
	public class MediaManager
	{
		private readonly Dictionary<string, MediaResource> _resources = new Dictionary<string, MediaResource>();

		public event Action<MediaResource> AddResourceEvent;
		public event Action<MediaResource> RemoveResourceEvent;
		public event Action ClearEvent;

		private readonly string _resourcesPath;

		public MediaManager()
		{
			_resourcesPath = CreateUniqueTempPath();
		}

		/// <summary>
		/// The media folder, made when first asked for.
		/// </summary>
		public string ResourcesPath => Directory.CreateDirectory(_resourcesPath).FullName;

		/// <summary>
		/// The path with forward slashes, as documents keep paths.
		/// </summary>
		public static string FixPath(string path)
		{
			return path?.Replace('\\', '/');
		}

		public string CreateUniqueName()
		{
			return Guid.NewGuid().ToString("N");
		}

		public string CreateUniqueTempPath()
		{
			return Path.Combine(Path.GetTempPath(), "Brabedex", CreateUniqueName());
		}

		/// <summary>
		/// A file name in the media folder; a whole path stays as it is.
		/// </summary>
		public string GetFullPath(string fileName)
		{
			return Path.Combine(ResourcesPath, fileName);
		}

		public void AddResource(MediaResource resource)
		{
			_resources[resource.ResourceFileName] = resource;
			AddResourceEvent.Dispatch(resource);
		}

		public void RemoveResource(MediaResource resource)
		{
			_resources.Remove(resource.ResourceFileName);
			RemoveResourceEvent.Dispatch(resource);
		}

		public MediaResource GetResourceById(string fileName)
		{
			return fileName != null && _resources.TryGetValue(fileName, out var resource) ? resource : null;
		}
	}
}
