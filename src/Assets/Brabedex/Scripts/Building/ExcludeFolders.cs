/*
 * Temporarily hides each listed folder by renaming it with a leading dot, and renames the folders
 * back when the object is disposed. The constructor renames at once and keeps each DirectoryInfo;
 * after MoveTo that instance points at the renamed folder, which is why Dispose can read the
 * dotted name from it.
 */
using System.Collections.Generic;
using System.IO;
using Telriren2D.Util.Resources;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Assets.Brabedex.Scripts.Building {
    public class ExcludeFolders : DisposableBase {
        private const string ExcludePathSymbol = ".";
        private readonly List<DirectoryInfo> _folders = new List<DirectoryInfo>();

        public ExcludeFolders(params string[] folders) {
            foreach (var folder in folders) {
                var directoryInfo = new DirectoryInfo(folder);
                // For example "Assets/Foo" becomes "Assets/.Foo"; the folder must have a parent,
                // or Parent.FullName fails.
                var newPath = Path.Combine(directoryInfo.Parent.FullName, ExcludePathSymbol + directoryInfo.Name);
                directoryInfo.MoveTo(newPath);
                _folders.Add(directoryInfo);
            }
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            foreach (var folder in _folders) {
                // Here Name is the dotted name, so removing the prefix gives back the name the
                // folder had before.
                var newPath = Path.Combine(folder.Parent.FullName, folder.Name.RemoveAtStart(ExcludePathSymbol));
                folder.MoveTo(newPath);
            }
        }
    }
}
