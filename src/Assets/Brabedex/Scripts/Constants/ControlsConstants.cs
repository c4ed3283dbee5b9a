using UnityEngine;

namespace Assets.Brabedex.Scripts.Constants
{
	/// <summary>
	/// Shortcut bindings for the editor. Several actions share the same keys (Alt, Shift, Command,
	/// Escape, Right mouse), so they are told apart only by the context each one is read in;
	/// changing one key can change more than one behaviour.
	/// </summary>
	public static class ControlsConstants
	{
		/// <summary>
		/// Either Alt key counts; the arrays list left and right variants so a check can match
		/// whichever one is held.
		/// </summary>
		public static readonly KeyCode[] ExpandTreeNodeKeys = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly Assets.Telriren.UnityUtils.UnityConstants.MouseButton MainButton = Assets.Telriren.UnityUtils.UnityConstants.MouseButton.Left;
		public static readonly Assets.Telriren.UnityUtils.UnityConstants.MouseButton CancelItemCreationButton = Assets.Telriren.UnityUtils.UnityConstants.MouseButton.Right;
		/// <summary>
		/// Same Alt keys as ExpandTreeNodeKeys, DragDuplicateKeys, MeasurementKeys,
		/// SymmetricalResizeKeys and LayerToEnd.
		/// </summary>
		public static readonly KeyCode[] CreateImmediateObject = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly Assets.Telriren.UnityUtils.UnityConstants.MouseButton ContextButton = Assets.Telriren.UnityUtils.UnityConstants.MouseButton.Right;
		/// <summary>
		/// Seconds a press must last to count as long.
		/// </summary>
		public static readonly float LongPressTime = 0.5f;
		/// <summary>
		/// Tied to LongPressTime so no press length is both a click and a long press; a press under
		/// 0.5 s is a click, one past it a long press.
		/// </summary>
		public static readonly float MaxClickTime = LongPressTime;
		public static readonly KeyCode HierarchyUpKey = UnityEngine.KeyCode.Escape;
		/// <summary>
		/// Escape also serves HierarchyUpKey, EndEditSoloKey and MirrorExit, so which one runs
		/// depends on the current mode.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ExitKey = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Escape);
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> ProportionalResizeKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftShift, UnityEngine.KeyCode.RightShift});
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> DeleteKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.Delete, UnityEngine.KeyCode.Backspace});
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> DragDuplicateKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftAlt, UnityEngine.KeyCode.RightAlt});
		public static readonly KeyCode[] LockToAxis = new KeyCode[]{KeyCode.LeftShift, KeyCode.RightShift};
		public static readonly KeyCode[] SymmetricalResizeKeys = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> MultiselectKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftShift, UnityEngine.KeyCode.RightShift});
		/// <summary>
		/// Shift or Control turns multiselect on in the hierarchy; Control alone adds items one by
		/// one, as the next list gives.
		/// </summary>
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> HierarchyEnableMultiselectKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftShift, UnityEngine.KeyCode.RightShift, UnityEngine.KeyCode.LeftControl, UnityEngine.KeyCode.RightControl});
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> HierarchyMultiselectOneByOne = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftControl, UnityEngine.KeyCode.RightControl});
		public static readonly KeyCode WorkspaceDragKey = UnityEngine.KeyCode.Space;
		public static readonly Assets.Telriren.UnityUtils.UnityConstants.MouseButton WorkspaceDragButton = Assets.Telriren.UnityUtils.UnityConstants.MouseButton.Middle;
		public static readonly KeyCode EndEditSoloKey = UnityEngine.KeyCode.Escape;
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> MeasurementKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftAlt, UnityEngine.KeyCode.RightAlt});
		public static readonly System.Collections.Generic.List<UnityEngine.KeyCode> LongMoveKeys = System.Linq.Enumerable.ToList<UnityEngine.KeyCode>(new UnityEngine.KeyCode[]{UnityEngine.KeyCode.LeftShift, UnityEngine.KeyCode.RightShift});
		public static readonly KeyCode YesKey = global::Externals.Brabedex.Common.Scripts.Constants.CommonControlsConstants.YesKey;
		public static readonly KeyCode CancelKey = global::Externals.Brabedex.Common.Scripts.Constants.CommonControlsConstants.CancelKey;
		public static readonly KeyCode CreateText = UnityEngine.KeyCode.T;
		public static readonly KeyCode CreateRectangle = UnityEngine.KeyCode.R;
		public static readonly KeyCode CreateArtboard = UnityEngine.KeyCode.A;
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination CreateSymbol = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.S);
		/// <summary>
		/// Bound to the key-down state, so holding Return fires it once rather than every frame.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ItemAction = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Return, Assets.Telriren.UnityUtils.InputProcessing.KeyState.Down);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ToggleRecord = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.R);
		public static readonly KeyCode[] LayerToEnd = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly Assets.Telriren.UnityUtils.UnityConstants.MouseButton ContextMenuButton = Assets.Telriren.UnityUtils.UnityConstants.MouseButton.Right;
		public static readonly KeyCode PropertyEndEdit = UnityEngine.KeyCode.Return;
		public static readonly KeyCode BindingForwardPixel = UnityEngine.KeyCode.RightBracket;
		public static readonly KeyCode BindingBackwardPixel = UnityEngine.KeyCode.LeftBracket;
		public static readonly KeyCode[] BindingFastPixelMovement = new KeyCode[]{KeyCode.LeftShift, KeyCode.RightShift};
		/// <summary>
		/// V is listed with Escape, so pressing V during item creation cancels it.
		/// </summary>
		public static readonly KeyCode[] CancelItemCreationKeys = new KeyCode[]{KeyCode.Escape, KeyCode.V};
		/// <summary>
		/// Both left and right pointer buttons select, so a right click selects before the context
		/// menu opens.
		/// </summary>
		public static readonly System.Collections.Generic.List<UnityEngine.EventSystems.PointerEventData.InputButton> SelectionButtons = System.Linq.Enumerable.ToList(new UnityEngine.EventSystems.PointerEventData.InputButton[]{UnityEngine.EventSystems.PointerEventData.InputButton.Left, UnityEngine.EventSystems.PointerEventData.InputButton.Right});
		public static readonly UnityEngine.KeyCode MirrorExit = UnityEngine.KeyCode.Escape;
		/// <summary>
		/// The number keys 1 to 5 pick easing presets by position in this array; reordering it
		/// remaps the presets.
		/// </summary>
		public static readonly KeyCode[] EasingPreset = new KeyCode[]{KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5};
		/// <summary>
		/// Bound on key down, so holding Tab toggles transitions only once.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ToggleTransitions = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Tab, Assets.Telriren.UnityUtils.InputProcessing.KeyState.Down);
		public static readonly KeyCode[] SnapAnchorKeys = new KeyCode[]{KeyCode.LeftShift, KeyCode.RightShift};
		/// <summary>
		/// The four flags after the key are modifier switches; only the fourth is set for plain
		/// undo, and Redo sets the third as well on the same Z key.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Undo = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Z, false, false, false, true);
		/// <summary>
		/// An array so more than one combination can trigger redo; today it holds one.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination[] Redo = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination[]
{
new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Z, false, false, true, true)};
		/// <summary>
		/// Group and Ungroup share G and differ only in the third modifier flag.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Group = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.G, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Ungroup = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.G, false, false, true, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination SelectAll = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.A, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Duplicate = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.D, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination LayerDown = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.LeftBracket, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination LayerUp = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.RightBracket, false, false, false, true);
		/// <summary>
		/// The "to end" layer moves add the third modifier flag to the same bracket keys as
		/// LayerDown and LayerUp.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination LayerDownToEnd = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.LeftBracket, false, false, true, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination LayerUpToEnd = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.RightBracket, false, false, true, true);
		public static readonly KeyCode[] SelectChildItemKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ZoomIn = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Equals, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ZoomOut = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Minus, false, false, false, true);
		public static readonly KeyCode[] ZoomKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		/// <summary>
		/// Scroll input multiplier.
		/// </summary>
		public static readonly float ScrollSensitivity = 1.3f;
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination FitToScreen = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Alpha0, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ZoomToDefault = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Alpha1, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination FitToObject = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Alpha2, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Copy = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.C, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Paste = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.V, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Cut = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.X, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination Save = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.S, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination SaveAs = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.S, false, false, true, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination EndEdit = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.Return, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination BoldText = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.B, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination ItalicText = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.I, false, false, false, true);
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination NewFile = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.N, false, false, false, true);
		public static readonly KeyCode[] RotateKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		public static readonly KeyCode[] SkipSnapKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination BreakSymbol = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.B, false, false, true, true);
		/// <summary>
		/// The only combination here with the first modifier flag set, next to the third and
		/// fourth.
		/// </summary>
		public static readonly Assets.Telriren.UnityUtils.InputProcessing.KeyCombination OpenSettings = new Assets.Telriren.UnityUtils.InputProcessing.KeyCombination(UnityEngine.KeyCode.O, true, false, true, true);
	}
}
