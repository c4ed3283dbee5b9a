/*
 * Declares the editor's keyboard and mouse bindings as static fields. These are single KeyCodes;
 * arrays or lists where either the left or the right modifier key counts; MouseButtons;
 * KeyCombinations for shortcuts with Shift, Command or Control; and a few timing and scroll
 * values. Fields are set in textual order on first use. MaxClickTime copies LongPressTime, and the
 * Yes and Cancel keys copy CommonControlsConstants.
 */
using System.Collections.Generic;
using Assets.Telriren.UnityUtils.InputProcessing;
using Assets.Telriren.UnityUtils.UnityConstants;
using Externals.Brabedex.Common.Scripts.Constants;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Brabedex.Scripts.Constants
{
	public static class ControlsConstants
	{
		/// <summary>
		/// Each Alt-pair field is a separate array, so editing one binding leaves the others alone.
		/// readonly fixes only the reference: any caller can still change the elements of these
		/// arrays and lists.
		/// </summary>
		public static readonly KeyCode[] ExpandTreeNodeKeys = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly MouseButton MainButton = MouseButton.Left;
		public static readonly MouseButton CancelItemCreationButton = MouseButton.Right;
		public static readonly KeyCode[] CreateImmediateObject = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly MouseButton ContextButton = MouseButton.Right;
		public static readonly float LongPressTime = 0.5f;
		/// <summary>
		/// Copies LongPressTime, so a press up to 0.5 s counts as a click. It must stay below
		/// LongPressTime, because above it the field would read 0.
		/// </summary>
		public static readonly float MaxClickTime = LongPressTime;
		/// <summary>
		/// Escape is also bound in ExitKey, EndEditSoloKey, MirrorExit and CancelItemCreationKeys.
		/// </summary>
		public static readonly KeyCode HierarchyUpKey = KeyCode.Escape;
		public static readonly KeyCombination ExitKey = new KeyCombination(KeyCode.Escape);
		public static readonly List<KeyCode> ProportionalResizeKeys = new List<KeyCode> {KeyCode.LeftShift, KeyCode.RightShift};
		public static readonly List<KeyCode> DeleteKeys = new List<KeyCode> {KeyCode.Delete, KeyCode.Backspace};
		public static readonly List<KeyCode> DragDuplicateKeys = new List<KeyCode> {KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly KeyCode[] LockToAxis = new KeyCode[]{KeyCode.LeftShift, KeyCode.RightShift};
		public static readonly KeyCode[] SymmetricalResizeKeys = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly List<KeyCode> MultiselectKeys = new List<KeyCode> {KeyCode.LeftShift, KeyCode.RightShift};
		/// <summary>
		/// Shift or Control enables hierarchy multiselect, but only Control is in
		/// HierarchyMultiselectOneByOne. So Shift falls in the first set and not in the second.
		/// </summary>
		public static readonly List<KeyCode> HierarchyEnableMultiselectKeys = new List<KeyCode> {KeyCode.LeftShift, KeyCode.RightShift, KeyCode.LeftControl, KeyCode.RightControl};
		public static readonly List<KeyCode> HierarchyMultiselectOneByOne = new List<KeyCode> {KeyCode.LeftControl, KeyCode.RightControl};
		public static readonly KeyCode WorkspaceDragKey = KeyCode.Space;
		public static readonly MouseButton WorkspaceDragButton = MouseButton.Middle;
		public static readonly KeyCode EndEditSoloKey = KeyCode.Escape;
		public static readonly List<KeyCode> MeasurementKeys = new List<KeyCode> {KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly List<KeyCode> LongMoveKeys = new List<KeyCode> {KeyCode.LeftShift, KeyCode.RightShift};
		/// <summary>
		/// Copied from CommonControlsConstants when this class is initialized, so later changes
		/// there do not reach this field.
		/// </summary>
		public static readonly KeyCode YesKey = CommonControlsConstants.YesKey;
		public static readonly KeyCode CancelKey = CommonControlsConstants.CancelKey;
		/// <summary>
		/// Plain letter keys with no modifier. R also serves ToggleRecord, as a KeyCombination
		/// without modifiers.
		/// </summary>
		public static readonly KeyCode CreateText = KeyCode.T;
		public static readonly KeyCode CreateRectangle = KeyCode.R;
		public static readonly KeyCode CreateArtboard = KeyCode.A;
		public static readonly KeyCombination CreateSymbol = new KeyCombination(KeyCode.S);
		/// <summary>
		/// ItemAction and ToggleTransitions are the only combinations here built with an explicit
		/// KeyState.Down.
		/// </summary>
		public static readonly KeyCombination ItemAction = new KeyCombination(KeyCode.Return, KeyState.Down);
		public static readonly KeyCombination ToggleRecord = new KeyCombination(KeyCode.R);
		public static readonly KeyCode[] LayerToEnd = new KeyCode[]{KeyCode.LeftAlt, KeyCode.RightAlt};
		public static readonly MouseButton ContextMenuButton = MouseButton.Right;
		public static readonly KeyCode PropertyEndEdit = KeyCode.Return;
		/// <summary>
		/// The brackets alone are binding pixel steps; with Command they become LayerDown and
		/// LayerUp.
		/// </summary>
		public static readonly KeyCode BindingForwardPixel = KeyCode.RightBracket;
		public static readonly KeyCode BindingBackwardPixel = KeyCode.LeftBracket;
		public static readonly KeyCode[] BindingFastPixelMovement = new KeyCode[]{KeyCode.LeftShift, KeyCode.RightShift};
		/// <summary>
		/// Either Escape or V cancels item creation, next to the right mouse button in
		/// CancelItemCreationButton.
		/// </summary>
		public static readonly KeyCode[] CancelItemCreationKeys = new KeyCode[]{KeyCode.Escape, KeyCode.V};
		/// <summary>
		/// Uses PointerEventData.InputButton from Unity's EventSystems rather than MouseButton, so
		/// it matches against UI pointer events.
		/// </summary>
		public static readonly List<PointerEventData.InputButton> SelectionButtons = new List<PointerEventData.InputButton> {PointerEventData.InputButton.Left, PointerEventData.InputButton.Right};
		public static readonly KeyCode MirrorExit = KeyCode.Escape;
		/// <summary>
		/// Alpha1 to Alpha5 in order, so index 0 holds the 1 key and index 4 the 5 key.
		/// </summary>
		public static readonly KeyCode[] EasingPreset = new KeyCode[]{KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5};
		public static readonly KeyCombination ToggleTransitions = new KeyCombination(KeyCode.Tab, KeyState.Down);
		public static readonly KeyCode[] SnapAnchorKeys = new KeyCode[]{KeyCode.LeftShift, KeyCode.RightShift};
		/// <summary>
		/// Command+Z; Redo adds Shift on the same Z key.
		/// </summary>
		public static readonly KeyCombination Undo = new KeyCombination(KeyCode.Z, command: true);
		/// <summary>
		/// An array, unlike Undo, so more redo combinations can be listed; it holds one now.
		/// </summary>
		public static readonly KeyCombination[] Redo = {new KeyCombination(KeyCode.Z, shift: true, command: true)};
		/// <summary>
		/// Group and Ungroup share G and differ only in Shift.
		/// </summary>
		public static readonly KeyCombination Group = new KeyCombination(KeyCode.G, command: true);
		public static readonly KeyCombination Ungroup = new KeyCombination(KeyCode.G, shift: true, command: true);
		public static readonly KeyCombination SelectAll = new KeyCombination(KeyCode.A, command: true);
		public static readonly KeyCombination Duplicate = new KeyCombination(KeyCode.D, command: true);
		public static readonly KeyCombination LayerDown = new KeyCombination(KeyCode.LeftBracket, command: true);
		public static readonly KeyCombination LayerUp = new KeyCombination(KeyCode.RightBracket, command: true);
		/// <summary>
		/// The "to end" layer moves add Shift to the same bracket keys as
		/// LayerDown and LayerUp.
		/// </summary>
		public static readonly KeyCombination LayerDownToEnd = new KeyCombination(KeyCode.LeftBracket, shift: true, command: true);
		public static readonly KeyCombination LayerUpToEnd = new KeyCombination(KeyCode.RightBracket, shift: true, command: true);
		public static readonly KeyCode[] SelectChildItemKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		/// <summary>
		/// Zoom in uses the Equals key, not a plus keycode.
		/// </summary>
		public static readonly KeyCombination ZoomIn = new KeyCombination(KeyCode.Equals, command: true);
		public static readonly KeyCombination ZoomOut = new KeyCombination(KeyCode.Minus, command: true);
		public static readonly KeyCode[] ZoomKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		/// <summary>
		/// A factor above 1, so each scroll step counts 1.3 times its raw amount.
		/// </summary>
		public static readonly float ScrollSensitivity = 1.3f;
		/// <summary>
		/// Command with 0, 1 and 2 picks fit to screen, default zoom and fit to object.
		/// </summary>
		public static readonly KeyCombination FitToScreen = new KeyCombination(KeyCode.Alpha0, command: true);
		public static readonly KeyCombination ZoomToDefault = new KeyCombination(KeyCode.Alpha1, command: true);
		public static readonly KeyCombination FitToObject = new KeyCombination(KeyCode.Alpha2, command: true);
		public static readonly KeyCombination Copy = new KeyCombination(KeyCode.C, command: true);
		public static readonly KeyCombination Paste = new KeyCombination(KeyCode.V, command: true);
		public static readonly KeyCombination Cut = new KeyCombination(KeyCode.X, command: true);
		public static readonly KeyCombination Save = new KeyCombination(KeyCode.S, command: true);
		public static readonly KeyCombination SaveAs = new KeyCombination(KeyCode.S, shift: true, command: true);
		/// <summary>
		/// Command+Return ends editing, while plain Return in PropertyEndEdit ends property
		/// editing.
		/// </summary>
		public static readonly KeyCombination EndEdit = new KeyCombination(KeyCode.Return, command: true);
		/// <summary>
		/// Command+B is bold text, and Shift+Command+B is BreakSymbol.
		/// </summary>
		public static readonly KeyCombination BoldText = new KeyCombination(KeyCode.B, command: true);
		public static readonly KeyCombination ItalicText = new KeyCombination(KeyCode.I, command: true);
		public static readonly KeyCombination NewFile = new KeyCombination(KeyCode.N, command: true);
		/// <summary>
		/// RotateKeys and SkipSnapKeys both use Command, as do SelectChildItemKeys and ZoomKeys.
		/// </summary>
		public static readonly KeyCode[] RotateKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		public static readonly KeyCode[] SkipSnapKeys = new KeyCode[]{KeyCode.LeftCommand, KeyCode.RightCommand};
		public static readonly KeyCombination BreakSymbol = new KeyCombination(KeyCode.B, shift: true, command: true);
		/// <summary>
		/// The only combination here with Control, next to Shift and Command.
		/// </summary>
		public static readonly KeyCombination OpenSettings = new KeyCombination(KeyCode.O, control: true, shift: true, command: true);
	}
}
