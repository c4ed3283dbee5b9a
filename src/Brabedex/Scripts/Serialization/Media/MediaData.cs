/*
 * Describes the media files of a document: MediaData lists the resources, and CopyMediaData adds a
 * folder path. Each MediaResourceData factory passes the source path through MediaManager.FixPath
 * and differs only in how it picks the stored file name and the display name.
 */
using System;
using System.Collections.Generic;
using Assets.Brabedex.Scripts.Media;
using FullSerializer;

namespace Brabedex.Scripts.Serialization.Media
{
	public class CopyMediaData : MediaData
	{
		public readonly string MediaFolder;

		public CopyMediaData(string mediaFolder)
		{
			MediaFolder = mediaFolder;
		}
	}

	public class MediaData
	{
		public readonly List<MediaResourceData> Resources = new List<MediaResourceData>();

		public void Add(MediaResourceData data)
		{
			Resources.Add(data);
		}
    }

	[fsObject]
	public class MediaResourceData
	{
		public string OriginalPath;
		public string ResourceFileName;
		public string DisplayName;

		public DateTime? LastWriteTimeUTC;

		/// <summary>
		/// Keeps just the file name, so "img/icon.png" gives "icon.png" as both the file name and
		/// the display name.
		/// </summary>
		public static MediaResourceData InternalResource(string internalPath)
		{
			var result = new MediaResourceData()
			{
				OriginalPath = MediaManager.FixPath(internalPath),
				ResourceFileName = System.IO.Path.GetFileName(internalPath),
			};

			result.DisplayName = result.ResourceFileName;

			return result;
		}
		
		/// <summary>
		/// Unlike InternalResource, this keeps the whole path as the file name, and that path
		/// doubles as the display name when none is given.
		/// </summary>
		public static MediaResourceData InternalResourceFromExistingFile(string internalPath, string displayName = null)
		{
			var result = new MediaResourceData
			{
				OriginalPath = MediaManager.FixPath(internalPath),
				ResourceFileName = internalPath
			};

			result.DisplayName = displayName ?? result.ResourceFileName;

			return result;
		}

		public static MediaResourceData NewResource(MediaManager manager, string originalPath, string displayName = null)
		{
			var result = new MediaResourceData
			{
				OriginalPath = MediaManager.FixPath(originalPath),
			};

			string extension = System.IO.Path.GetExtension(originalPath);
			// A fresh name from the manager keeps the source extension, so "photo.jpg" is stored
			// as the unique name plus ".jpg" and is displayed as "photo.jpg" by default.
			result.ResourceFileName = System.IO.Path.ChangeExtension(manager.CreateUniqueName(), extension);
			result.DisplayName = displayName ?? System.IO.Path.GetFileName(originalPath);
			return result;
		}

		public static MediaResourceData NewSketchResource(MediaManager manager, string originalPath, string displayName, string resourceId)
		{
			return new MediaResourceData
			{
				OriginalPath = MediaManager.FixPath(originalPath),
				ResourceFileName = resourceId,
				DisplayName = displayName,
			};
		}
	}
}
