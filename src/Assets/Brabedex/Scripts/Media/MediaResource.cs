using System;
using System.IO;
using Assets.Telriren.UnityTools.UnityExtensions;
using Brabedex.Scripts.Serialization.Media;
using UIWidgets;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Media
{
	/// <summary>
	/// A media file of the document, known by its file name in the media folder. A new resource
	/// whose file is not there yet gets a copy of its original file.
	/// </summary>
	public class MediaResource
	{
		private readonly MediaManager _manager;
		private readonly MediaResourceData _data;
		private int _useCount;
		private TreeNode<TreeViewItem> _node;

		public event Action<int> UseCountChangeEvent;
		public event Action NameChangeEvent;

		public MediaResource(MediaManager manager, MediaResourceData data)
		{
			_manager = manager;
			_data = data;
			if (!File.Exists(FullPath) && File.Exists(data.OriginalPath))
			{
				File.Copy(data.OriginalPath, FullPath);
				data.LastWriteTimeUTC = File.GetLastWriteTimeUtc(data.OriginalPath);
			}
		}

		protected string FullPath => _manager.GetFullPath(ResourceFileName);

		public string ResourceFileName => _data.ResourceFileName;

		public string DisplayName
		{
			get { return _data.DisplayName; }
			set
			{
				_data.DisplayName = value;
				NameChangeEvent.Dispatch();
			}
		}

		/// <summary>
		/// In pixels.
		/// </summary>
		public virtual Vector2 Size => Vector2.zero;

		/// <summary>
		/// How many items show this resource.
		/// </summary>
		public int UseCount
		{
			get { return _useCount; }
			set
			{
				_useCount = value;
				UseCountChangeEvent.Dispatch(value);
			}
		}

		public bool IsOriginalFileChanged => File.Exists(_data.OriginalPath) && File.GetLastWriteTimeUtc(_data.OriginalPath) != _data.LastWriteTimeUTC;

		/// <summary>
		/// The resource's node in the assets tree.
		/// </summary>
		public TreeNode<TreeViewItem> Node => _node ?? (_node = new TreeNode<TreeViewItem>(new TreeViewItem(DisplayName) {Tag = this}));

		/// <summary>
		/// Puts the original file's content, or the given state (for undo), in place of the resource's file; returns the
		/// state it had.
		/// </summary>
		public (byte[] Bytes, DateTime? Time) Reload((byte[] Bytes, DateTime? Time)? state = null)
		{
			var old = (File.ReadAllBytes(FullPath), _data.LastWriteTimeUTC);
			var now = state ?? (File.ReadAllBytes(_data.OriginalPath), File.GetLastWriteTimeUtc(_data.OriginalPath));
			File.WriteAllBytes(FullPath, now.Bytes);
			_data.LastWriteTimeUTC = now.Time;
			OnReload();
			return old;
		}

		protected virtual void OnReload()
		{
		}

		public MediaResourceData Serialize()
		{
			return new MediaResourceData
			{
				OriginalPath = _data.OriginalPath,
				ResourceFileName = _data.ResourceFileName,
				DisplayName = _data.DisplayName,
				LastWriteTimeUTC = _data.LastWriteTimeUTC
			};
		}
	}
}
