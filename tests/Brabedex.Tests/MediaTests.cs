/*
 * Tests of the media manager of the opened main window: image, SVG and other resources built from
 * files written to an originals folder, their use counts, their JSON form, the preview and
 * removal. Add<T> builds resource data from an original path and registers the new resource with
 * the manager. Resources are looked up by their ResourceFileName, which rectangles store as their
 * media file. Dispose removes the originals folder before the base class removes the resources
 * folder.
 */
using System;
using System.IO;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Properties.Media;
using Brabedex.Scripts.Serialization.Media;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	public class MediaTests : MainWindowTest
	{
		private MediaManager Manager => _workspace.MediaManager;

		/// <summary>
		/// The getter creates the folder on every read, so it exists on first use and again in
		/// Dispose; the folder sits next to the resources folder.
		/// </summary>
		private string Originals => Directory.CreateDirectory(Manager.ResourcesPath + "-originals").FullName;

		public override void Dispose()
		{
			Directory.Delete(Originals, true);
			base.Dispose();
		}

		private string WriteOriginal(string name, byte[] bytes)
		{
			// The GUID prefix keeps file names unique within a test, and the given name ends the
			// file name so it keeps its extension.
			var path = Path.Combine(Originals, Guid.NewGuid().ToString("N") + name);
			File.WriteAllBytes(path, bytes);
			return path;
		}

		private string NewPng(int width, int height) => WritePng(Path.Combine(Originals, Guid.NewGuid().ToString("N") + ".png"), width, height);

		private T Add<T>(string original) where T : MediaResource
		{
			// The resource is built through its (manager, data) constructor, found by reflection
			// at run time.
			var resource = (T) Activator.CreateInstance(typeof(T), Manager, MediaResourceData.NewResource(Manager, original));
			Manager.AddResource(resource);
			return resource;
		}

		[Fact]
		public void AnImageResourceIsACopyOfItsFileWithItsPixelSizeAndSprite()
		{
			var original = NewPng(640, 480);
			var image = Add<ImageResource>(original);

			Assert.Equal(Path.GetFileName(original), image.DisplayName);
			Assert.True(File.Exists(Manager.GetFullPath(image.ResourceFileName)));
			Assert.StartsWith(Manager.ResourcesPath, Manager.GetFullPath(image.ResourceFileName));
			Assert.Equal(new Vector2(640, 480), image.Size);
			Assert.Equal(File.ReadAllBytes(original), image.GetSprite().texture.EncodeToPNG());
			Assert.Same(image, Manager.GetResourceById(image.ResourceFileName));
			Assert.Same(image, image.Node.Item.Tag);
			Assert.False(image.IsOriginalFileChanged);

			// Moving the original's write time a minute later makes the resource report its
			// original as changed.
			File.SetLastWriteTimeUtc(original, DateTime.UtcNow.AddMinutes(1));
			Assert.True(image.IsOriginalFileChanged);
		}

		[Fact]
		public void UseCountsFollowTheRectanglesShowingAnImage()
		{
			var image = Add<ImageResource>(NewPng(8, 8));
			var counts = "";
			image.UseCountChangeEvent += count => counts += count;
			var first = (Rectangle) AddRectangle();
			var second = (Rectangle) AddRectangle();

			first.MediaFile = image.ResourceFileName;
			second.SetMedia(image.ResourceFileName);
			Assert.Same(image.GetSprite(), first.Image.sprite);
			Assert.Same(image, second.Media.Resource);
			Assert.Equal(new Vector2(8, 8), second.Media.Size);

			first.MediaFile = null;
			Assert.Null(first.Image.sprite);
			second.Destroy();
			PlayerLoop.RunFrame();
			// Each digit is one count event: 1 when the first rectangle shows the image, 2 for the
			// second, 1 when the first is cleared, 0 once the destroyed second is gone after a
			// frame.
			Assert.Equal("1210", counts);
			Assert.Empty(Errors);
		}

		[Fact]
		public void MediaDataRoundTripsThroughJson()
		{
			var copy = new CopyMediaData(Manager.ResourcesPath);
			copy.Add(MediaResourceData.InternalResource("/doc/media/a.png"));
			copy.Add(MediaResourceData.InternalResourceFromExistingFile(@"C:\figma\b.png"));
			copy.Add(MediaResourceData.NewSketchResource(Manager, "/s/c.svg", "c", "sketch-id"));
			copy.Add(Add<ImageResource>(NewPng(2, 2)).Serialize());

			var read = (CopyMediaData) BrabedexJsonUtil.DeserializeFromText<MediaData>(BrabedexJsonUtil.SerializeToText<MediaData>(copy));

			Assert.Equal(Manager.ResourcesPath, read.MediaFolder);
			Assert.Equal(4, read.Resources.Count);
			Assert.Equal("a.png", read.Resources[0].DisplayName);
			// The original path is stored with forward slashes, while the display name keeps the
			// backslashes as given.
			Assert.Equal("C:/figma/b.png", read.Resources[1].OriginalPath);
			Assert.Equal(@"C:\figma\b.png", read.Resources[1].DisplayName);
			Assert.Equal("sketch-id", read.Resources[2].ResourceFileName);
			// A sketch resource uses its sketch id as the file name and stores no write time.
			Assert.Null(read.Resources[2].LastWriteTimeUTC);
			Assert.EndsWith(".png", read.Resources[3].ResourceFileName);
			Assert.Equal(copy.Resources[3].LastWriteTimeUTC, read.Resources[3].LastWriteTimeUTC);
		}

		[Fact]
		public void ThePreviewFitsAndCentresAnImageOrAnSvgAndShowsNothingElse()
		{
			var container = new GameObject("Preview", typeof(RectTransform));
			foreach (var graphic in new[] {typeof(Image), typeof(SVGImage)})
			{
				var child = new GameObject(graphic == typeof(Image) ? "Image" : "Svg", typeof(RectTransform), graphic);
				child.transform.SetParent(container.transform, false);
				((RectTransform) child.transform).pivot = Vector2.zero;
			}
			var rect = (RectTransform) container.transform;
			rect.pivot = Vector2.zero;
			rect.sizeDelta = new Vector2(200, 100);
			var preview = container.AddComponent<ProportionalImageContainer>();
			var image = container.GetComponentInChildren<Image>();
			var svg = container.GetComponentInChildren<SVGImage>();

			preview.ShowResource(_workspace, Add<ImageResource>(NewPng(400, 400)).ResourceFileName);
			Assert.Equal(new Vector2(100, 100), image.rectTransform.rect.size);
			// The 400-square image is fitted to the 100-high box as 100 by 100 and centred: (200 -
			// 100) / 2 = 50.
			Assert.Equal(new Vector3(50, 0, 0), image.rectTransform.localPosition);
			Assert.False(svg.gameObject.activeSelf);

			var svgText = "<svg xmlns='http://www.w3.org/2000/svg' width='50px' viewBox='0 0 10 100'/>";
			preview.ShowResource(Add<SVGResource>(WriteOriginal(".svg", System.Text.Encoding.UTF8.GetBytes(svgText))));
			Assert.Equal(new Vector2(50, 100), svg.rectTransform.rect.size);
			// The SVG is shown 50 wide and centred: (200 - 50) / 2 = 75; showing it hides the
			// image.
			Assert.Equal(new Vector3(75, 0, 0), svg.rectTransform.localPosition);
			Assert.False(image.gameObject.activeSelf);

			preview.ShowResource(Add<MediaResource>(WriteOriginal(".mp4", new byte[1])));
			// A resource that is neither image nor SVG shows no graphic and clears the image's
			// sprite.
			Assert.False(image.gameObject.activeSelf || svg.gameObject.activeSelf);
			Assert.Null(image.sprite);
		}

		[Fact]
		public void AMediaFileThatIsNotInTheDocumentShowsNothing()
		{
			var rectangle = (Rectangle) AddRectangle();
			// A name that no resource has is kept as set, with no media and no sprite.
			rectangle.MediaFile = "absent.png";

			Assert.Equal("absent.png", rectangle.MediaFile);
			Assert.Null(rectangle.Media);
			Assert.Null(rectangle.Image.sprite);
		}

		[Fact]
		public void RemovingAResourceTellsTheAssetsAndForgetsIt()
		{
			var image = Add<ImageResource>(NewPng(4, 4));
			MediaResource removed = null;
			Manager.RemoveResourceEvent += resource => removed = resource;

			Manager.RemoveResource(image);

			Assert.Same(image, removed);
			Assert.Null(Manager.GetResourceById(image.ResourceFileName));
			// A path beginning with / is returned as it is, not joined to the resources folder.
			Assert.Equal("/whole/path.png", Manager.GetFullPath("/whole/path.png"));
		}
	}
}
