/*
 * Checks how workspace items render and react inside the running main window. It covers how
 * artboard and rectangle masks switch between RectMask2D clipping and stencil Masks, how shadows
 * are sized and placed, and how a hand-built scroller drags, bounces and scrolls. It also checks
 * the order in which the custom raycaster returns collider hits, plus small helpers and tween
 * speeds. Most tests change a property, run a frame so the components catch up, then inspect the
 * Unity components that were created. Dispose also fails any test that logged an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Effects.Masking;
using Brabedex.Scripts.Effects.Shadow;
using Brabedex.Scripts.Extensions;
using Brabedex.Scripts.Movement.Scrolling;
using Brabedex.Scripts.Raycasting;
using Brabedex.Scripts.Utils;
using Telriren2D.Effects.Tweening;
using Telriren2D.Effects.Tweening.Properties;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	public class EffectsTests : MainWindowTest
	{
		public override void Dispose()
		{
			// The errors are copied before cleanup so they hold what the test logged. Asserting
			// after base.Dispose lets the window's cleanup run even when the assertion fails.
			var errors = Errors.ToList();
			base.Dispose();
			Assert.Empty(errors);
		}

		private Rectangle AddRectangle(float width, float height)
		{
			// The inherited AddRectangle returns a general item, so the cast gives access to Width
			// and Height.
			var rectangle = (Rectangle) AddRectangle();
			rectangle.Width = width;
			rectangle.Height = height;
			return rectangle;
		}

		[Fact]
		public void RotatedArtboardMasksWithStencil()
		{
			var mask = Artboard.GetComponent<ArtboardMask>();
			// An unrotated artboard clips with RectMask2D, which handles only axis-aligned
			// rectangles. A 30-degree rotation switches it to a stencil Mask on the MaskImage
			// object.
			Assert.IsType<RectMask2D>(mask.Mask);
			Artboard.transform.localEulerAngles = new Vector3(0, 0, 30);
			PlayerLoop.RunFrame();
			Assert.IsType<Mask>(mask.Mask);
			Assert.Same(Artboard.MaskImage.gameObject, mask.Mask.gameObject);
			Artboard.transform.localEulerAngles = Vector3.zero;
			PlayerLoop.RunFrame();
			Assert.IsType<RectMask2D>(mask.Mask);
			// Going back to no rotation restores RectMask2D and removes the Mask component, rather
			// than leaving it disabled.
			Assert.Null(Artboard.MaskImage.GetComponent<Mask>());
		}

		[Fact]
		public void TransparentFlippedArtboardKeepsAnOpaqueHiddenStencil()
		{
			Artboard.Color = Color.clear;
			// A negative x scale also forces the stencil Mask. The mask image is kept fully opaque
			// with its graphic hidden, even though the artboard colour is clear.
			Artboard.transform.localScale = new Vector3(-1, 1, 1);
			PlayerLoop.RunFrame();
			var mask = Assert.IsType<Mask>(Artboard.GetComponent<ArtboardMask>().Mask);
			Assert.False(mask.showMaskGraphic);
			Assert.Equal(1f, Artboard.MaskImage.color.a);
		}

		[Fact]
		public void TransparentMaskingRectangleKeepsItsColourAndFollowsRadiusAndColour()
		{
			var rectangle = AddRectangle(50, 50);
			rectangle.AddChild(AddRectangle(), false);
			rectangle.Color = Color.clear;
			rectangle.MaskChildren = true;
			var mask = rectangle.GetComponent<RectangleMask>();
			Assert.IsType<RectMask2D>(mask.Mask);
			// Rounded corners cannot be clipped by RectMask2D, so a radius alone switches the mask
			// to a stencil.
			rectangle.Radius = 12;
			var stencil = Assert.IsType<Mask>(mask.Mask);
			rectangle.Rotation = 10;
			PlayerLoop.RunFrame();
			// The item's own colour stays clear while the stencil graphic is hidden. Setting red
			// then shows the graphic and copies the colour onto the mask image.
			Assert.Equal(Color.clear, (Color) rectangle.Color);
			Assert.False(stencil.showMaskGraphic);
			rectangle.Color = Color.red;
			Assert.True(stencil.showMaskGraphic);
			Assert.Equal(Color.red, rectangle.MaskImage.color);
		}

		[Fact]
		public void SwitchingTheMaskOffRemovesIt()
		{
			Artboard.MaskChildren = false;
			PlayerLoop.RunFrame();
			// Turning MaskChildren off leaves neither kind of mask behind.
			Assert.Null(Artboard.GetComponent<ArtboardMask>().Mask);
			Assert.Null(Artboard.MaskImage.GetComponent<RectMask2D>());
		}

		[Fact]
		public void BlurGrowsTheShadowUpToHalfTheItem()
		{
			var rectangle = AddRectangle(8, 30);
			rectangle.IsShadowEnabled = true;
			rectangle.ShadowBlur = 10;
			PlayerLoop.RunFrame();
			var shadow = rectangle.GetComponentInChildren<RectangleShadow>();
			// Each dimension grows by the smaller of half the blur and half the item's size. The
			// width becomes 8 + min(5, 4) = 12 and the height 30 + min(5, 15) = 35. The shadow
			// sits at sibling index 0, behind the item, with the blur as its anti-alias distance.
			Assert.Equal(new Vector2(12, 35), shadow.RectTransform.rect.size);
			Assert.Equal(0, shadow.transform.GetSiblingIndex());
			Assert.Equal(10f, shadow.AntiAliasDistance);
		}

		[Fact]
		public void ShadowFollowsItsOffsetAndHides()
		{
			var rectangle = AddRectangle(50, 40);
			rectangle.IsShadowEnabled = true;
			rectangle.ShadowX = 3;
			rectangle.ShadowY = 4;
			var shadow = rectangle.GetComponentInChildren<RectangleShadow>();
			// A positive ShadowY moves the shadow down, which is negative local y.
			Assert.Equal(new Vector3(3, -4, 0), shadow.transform.localPosition);
			Assert.Equal(new Vector2(50, 40), shadow.RectTransform.rect.size);
			rectangle.Anchor = new Vector2(0.5f, 0.5f);
			// With a centred anchor the pivot moves, so the offset is checked between rect centres
			// instead of positions.
			Assert.Equal(new Vector2(3, -4), (Vector2) shadow.transform.localPosition + shadow.RectTransform.rect.center - rectangle.RectTransform.rect.center);
			rectangle.Width = 70;
			Assert.Equal(70, shadow.RectTransform.rect.width);
			rectangle.IsShadowEnabled = false;
			// Disabling the shadow keeps the same object and only hides it.
			Assert.False(shadow.IsVisible);
		}

		// A 200x200 scroller at the window's centre over a 200x400 content, in bounds from y -100 to 100.
		private Scroller AddScroller(out RectTransform content)
		{
			var viewport = (RectTransform) new GameObject("Scroller", typeof(RectTransform), typeof(Image)).transform;
			viewport.SetParent(_workspace.transform.root, false);
			viewport.sizeDelta = new Vector2(200, 200);
			content = (RectTransform) new GameObject("Content", typeof(RectTransform)).transform;
			content.SetParent(viewport, false);
			content.sizeDelta = new Vector2(200, 400);
			var scroller = viewport.gameObject.AddComponent<Scroller>();
			scroller.Viewport = viewport;
			scroller.Content = content;
			// The mouse starts at the viewport's centre so that drags and wheel input land on the
			// scroller.
			Input.SetMousePosition(viewport.position);
			return scroller;
		}

		[Fact]
		public void ContentDraggedPastItsEdgeComesBackIntoBounds()
		{
			var scroller = AddScroller(out var content);
			Vector2 start = Input.mousePosition;
			// The screen movement is multiplied by lossyScale so that each step moves the content
			// 10 local units.
			var scale = content.lossyScale.y;
			Input.SetMouseButton(0, true);
			PlayerLoop.RunFrame();
			for (var i = 1; i <= 15; i++)
			{
				// Fifteen steps of 10 are a 150-unit drag against a top bound of 100.
				Input.SetMousePosition(start + new Vector2(0, 10 * i * scale));
				PlayerLoop.RunFrame();
			}
			Assert.True(scroller.IsDragging);
			// 50 past the edge, half of it given back.
			Assert.Equal(125, content.localPosition.y, 1);
			Input.SetMouseButton(0, false);
			PlayerLoop.RunFrame();
			Assert.False(scroller.IsDragging);
			// RunUntil gives up after 600 frames and returns false, which fails the assert instead
			// of hanging.
			Assert.True(PlayerLoop.RunUntil(() => Math.Abs(content.localPosition.y - 100) < 0.01f, 600));
			// Thirty more frames confirm the content rests at the bound rather than passing
			// through it.
			PlayerLoop.RunFrames(30);
			Assert.Equal(100, content.localPosition.y, 2);
		}

		[Fact]
		public void WheelScrollsAndRestsAtTheEdge()
		{
			AddScroller(out var content);
			Input.SetScrollDelta(new Vector2(0, -10));
			PlayerLoop.RunFrame();
			// A wheel delta of -10 moves the content 10 × ScrollSensitivity in one frame. After
			// 300 frames it settles at 100, the top of its range.
			Assert.Equal(10 * ControlsConstants.ScrollSensitivity, content.localPosition.y, 2);
			PlayerLoop.RunFrames(300);
			Assert.Equal(100, content.localPosition.y, 2);
		}

		private static BoxCollider2D AddCollider(string name, float z)
		{
			var collider = new GameObject(name).AddComponent<BoxCollider2D>();
			// Every collider covers 45 to 55 on x and y; only z differs between them.
			collider.transform.position = new Vector3(50, 50, z);
			collider.size = new Vector2(10, 10);
			return collider;
		}

		private static List<GameObject> RaycastAt(Vector2 position)
		{
			var results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) {position = position}, results);
			// Only hits from BrabedexRaycaster are kept, so the window's UI raycasters don't add
			// results.
			return results.Where(r => r.module is BrabedexRaycaster).Select(r => r.gameObject).ToList();
		}

		[Fact]
		public void RaycastHitsStackedCollidersNearestFirst()
		{
			var camera = new GameObject("Camera").AddComponent<BrabedexRaycaster>();
			camera.transform.position = new Vector3(0, 0, -10);
			var far = AddCollider("Far", 5);
			var near = AddCollider("Near", 1);
			PlayerLoop.RunFrame();
			// With the camera at z -10, Near (z 1) comes before Far (z 5). The point (60, 50) lies
			// outside both squares.
			Assert.Equal(new[] {near.gameObject, far.gameObject}, RaycastAt(new Vector2(52, 48)));
			Assert.Empty(RaycastAt(new Vector2(60, 50)));
		}

		[Fact]
		public void RaycastSkipsDisabledCollidersAndThoseBehindTheCamera()
		{
			new GameObject("Camera").AddComponent<BrabedexRaycaster>().transform.position = new Vector3(0, 0, -10);
			// A collider at z -20 is behind the camera at z -10 and must not be hit.
			AddCollider("Behind", -20);
			AddCollider("Off", 1).enabled = false;
			var hit = AddCollider("Hit", 2);
			PlayerLoop.RunFrame();
			Assert.Equal(new[] {hit.gameObject}, RaycastAt(new Vector2(50, 50)));
		}

		[Fact]
		public void SnappingFindsNeighboursAndTheClosestValue()
		{
			var list = new[] {1, 5, 8, 3};
			// Previous searches back from index 2 and finds 1. Next from index 0 finds 8. Next
			// from index 2 never meets a value over 6, so it returns 0.
			Assert.Equal(1, list.Previous(2, x => x < 4));
			Assert.Equal(8, list.Next(0, x => x > 6));
			Assert.Equal(0, list.Next(2, x => x > 6));
			// From 5, the value 3 is 2 away and 8 is 3 away, so 3 wins. With 3 and 7 both 2 away,
			// the second candidate wins. A null candidate is ignored, and with both null the value
			// itself is returned.
			Assert.Equal(3f, SnappingUtil.GetClosest(5, 3, 8));
			Assert.Equal(7f, SnappingUtil.GetClosest(5, 3, 7));
			Assert.Equal(5f, SnappingUtil.GetClosest(5, null, null));
			Assert.Equal(8f, SnappingUtil.GetClosest(5, null, 8));
		}

		[Fact]
		public void SmallHelpers()
		{
			var group = new GameObject("Group").AddComponent<CanvasGroup>();
			group.interactable = false;
			BrabedexUIUtil.RefreshEnabledAlpha(group);
			Assert.Equal(GraphicsConstants.DisabledAlpha, group.alpha);
			group.interactable = true;
			BrabedexUIUtil.RefreshEnabledAlpha(group);
			Assert.Equal(1f, group.alpha);

			// A zero component maps to 1 instead of 0, and -3 maps to -1.
			Assert.Equal(new Vector2(1, -1), new Vector2(0, -3).SignsNoZero());

			var first = IdUtil.NewId();
			Assert.True(Guid.TryParse(first, out _));
			Assert.NotEqual(first, IdUtil.NewId());
		}

		[Fact]
		public void FastTweenEndsBeforeTheDefaultOne()
		{
			var group = new GameObject("Group").AddComponent<CanvasGroup>();
			var tweener = new Tweener(group);
			var fast = tweener.Fast().Tween(CanvasGroupProperties.Alpha, 0f);
			var normal = tweener.Start().Tween(CanvasGroupProperties.Alpha, 0f);
			for (var i = 0; i < 15; i++)
			{
				PlayerLoop.RunFrame();
				// The tweener is advanced by hand once per frame. After 15 steps the Fast tween is
				// finished and the default one is not.
				tweener.UpdateWithDeltaTime();
			}
			Assert.True(fast.IsFinished);
			Assert.False(normal.IsFinished);
		}
	}
}
