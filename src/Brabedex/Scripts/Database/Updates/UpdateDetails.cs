/*
 * Holds a fixed catalogue of release notes keyed by version number. The static constructor fills
 * one shared sorted list, with one entry per release and each note's items separated by "\n".
 * LastEntry reads the highest version from that list, and Next and Previous find an entry's
 * neighbours in it by its Version key. Nothing else changes the list after the static constructor
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Telriren.UnityUtils.Extensions;
using Externals.Telriren.UnityUtils.Extensions;

namespace Brabedex.Scripts.Database.Updates
{
	public class UpdateDetails
	{
		public readonly float Version;
		public readonly string Details;
		/// <summary>
		/// Keyed by version, so the list is in ascending order; a version added twice throws in the
		/// static constructor.
		/// </summary>
		private static readonly SortedList<float, UpdateDetails> AllUpdates = new SortedList<float, UpdateDetails>();

		static UpdateDetails()
		{
			// Entries can be added in any order, because the list sorts them by key.
			Add(0.668f, "Import from Sketch (Mac only).\nVarious bug fixes.");
			Add(0.673f, "Masking possibility added to Artboards.\nSketch masks and texts support (Mac)\nVarious bug fixes.");
			Add(0.677f, "Android Mirror support.\nVideo rendering updated.\nVarious bug fixes.");
			Add(0.681f, "Installer digitally signed (Windows).\nVarious bug fixes.");
			Add(0.686f, "iOS Mirror support.\nVarious bug fixes.");
			Add(0.692f, "Figma import support.\nExternal Drag&Drop (Windows).\nImproved Scrolling.\nVarious bug fixes.");
			Add(0.693f, "Figma import improved.\nVarious bug fixes.");
			Add(0.705f, "Online prototype sharing.\nFigma masks support.\nSketch import improved.\nPaging improved.\nVarious bug fixes.");
			Add(0.709f, "Figma login fix.\nVarious small fixes.");
			Add(0.711f, "Win 8.1 startup fixed.\nCtrl+A behaviour changed.");
			Add(0.717f, "Video export templates.\nVarious bug fixes.");
			Add(0.718f, "Layers search added.\nAssets panel added.\nVarious bug fixes.");
			Add(0.724f, "Various bug fixes.");
			Add(0.728f, "Math in inputs.\nFigma import improved.\nUsability improvements.\nVarious bug fixes.");
			Add(0.729f, "Splash added.\nVarious bug fixes.");
			Add(0.731f, "Bug fixing build.");
			// 0.74f sorts between 0.731f and 0.744f, because the keys are compared as numbers and
			// not by their digits.
			Add(0.74f, "Bug fixing build.");
			Add(0.744f, "Settings dialog added.\nInterface scaling option.\nVarious bugs fixed.");
			Add(0.747f, "Bug fixing build.");
			Add(0.75f, "Video export fixed.");
			Add(0.753f, "Figma login fixed.");
			Add(0.754f, "Bug fixing build.");
			Add(0.757f, "Bug fixing build.");
			Add(0.759f, "Various bugs fixed.\nUnity version updated.");
			Add(0.762f, "Text bugs fixed.\nUnity version updated.");
			Add(0.763f, "Bug fixing build.\nUnity version updated.");
			Add(0.764f, "Bug fixing build.");
		}

		/// <summary>
		/// Returns the newest entry, or null if the list is empty.
		/// </summary>
		public static UpdateDetails LastEntry ()
		{
			// Last() walks the key and value pairs in ascending key order, so with the 27 entries
			// here it returns the 0.764f entry.
			return AllUpdates.IsEmpty() ? null : AllUpdates.Last().Value;
		}

		/// <summary>
		/// This is the only path into AllUpdates, and it is called only from the static
		/// constructor.
		/// </summary>
		private static void Add (float version, string details)
		{
			AllUpdates.Add (version, new UpdateDetails (version, details));
		}

		/// <summary>
		/// Next and Previous find neighbours by version, so this instance must be one of the
		/// registered entries.
		/// </summary>
		public UpdateDetails Next
		{
			get
			{
				// Uses this instance's Version as the key into the shared sorted list.
				return AllUpdates.GetNext(Version);
			}
		}
		
		public UpdateDetails Previous
		{
			get
			{
				return AllUpdates.GetPrevious(Version);
			}
		}

		/// <summary>
		/// An instance built with this public constructor is not added to AllUpdates; only Add
		/// registers entries.
		/// </summary>
		public UpdateDetails (float version, string details)
		{
			Version = version;
			Details = details;
		}
	}
}
