/*
 * Two UI pieces of the text item. TextItemContent lets the content area report the parent
 * TextItem's selectable. TextItemInputField is an InputField that replaces the base rebuild: at
 * the late pre-render stage it builds its own caret or selection mesh into a renderer placed
 * beside the text component. Rebuild calls UpdateGeometry, which calls OnFillVBO, which picks
 * GenerateCaret or GenerateHighlight. Both map character indices to lines and convert
 * text-generator pixels to local units by dividing by pixelsPerUnit.
 */
using System.Linq;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Externals.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
    public class TextItemContent : RectTransformBehaviour, ISelectableProvider
    {
        private TextItem _item;

        protected override void Awake()
        {
            base.Awake();
            // Searches upward, so the content must sit under a TextItem.
            _item = GetComponentInParent<TextItem>();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
        }

        public ISelectable Selectable
        {
            get { return _item.Selectable; }
        }
    }

}

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
	public class TextItemInputField : InputField
    {
        /// <summary>
        /// True when the caret and the selection anchor differ, meaning some text is selected.
        /// </summary>
        private bool hasSelection
        {
            get
            {
                return caretPositionInternal != caretSelectPositionInternal;
            }
        }

        /// <summary>
        /// Input of the current event system's module, or null when there is no event system or no
        /// module.
        /// </summary>
        private BaseInput input
        {
            get
            {
                if (EventSystem.current && EventSystem.current.currentInputModule)
                    return EventSystem.current.currentInputModule.input;
                return null;
            }
        }

        /// <summary>
        /// Does no work at other canvas update stages and never calls the base rebuild, so only
        /// this class's caret and selection drawing runs here.
        /// </summary>
        public override void Rebuild(CanvasUpdate update)
        {
            if (update == CanvasUpdate.LatePreRender)
            {
                UpdateGeometry();
            }
        }

        /// <summary>
        /// Renderer and rect of the caret object this class creates. Both are made once in
        /// UpdateGeometry and reused.
        /// </summary>
        private CanvasRenderer m_CachedInputRenderer2;

        private RectTransform caretRectTrans2;

        /// <summary>
        /// Returns early outside play mode or when shouldHideMobileInput is off. On first use it
        /// creates the caret object as the first sibling of the text component's parent, so it
        /// draws before the text. The object is excluded from layout and not saved with the scene.
        /// </summary>
        private void UpdateGeometry()
        {
            if (!Application.isPlaying || !shouldHideMobileInput)
                return;

            if (m_CachedInputRenderer2 == null && m_TextComponent != null)
            {
                var go = new GameObject(transform.name + " Input Caret", typeof(RectTransform), typeof(CanvasRenderer));
                go.hideFlags = HideFlags.DontSave;
                go.transform.SetParent(m_TextComponent.transform.parent);
                go.transform.SetAsFirstSibling();
                go.layer = gameObject.layer;

                caretRectTrans2 = go.GetComponent<RectTransform>();
                m_CachedInputRenderer2 = go.GetComponent<CanvasRenderer>();
                m_CachedInputRenderer2.SetMaterial(m_TextComponent.GetModifiedMaterial(Graphic.defaultGraphicMaterial), Texture2D.whiteTexture);

                // Needed as if any layout is present we want the caret to always be the same as the text area.
                go.AddComponent<LayoutElement>().ignoreLayout = true;

                AssignPositioningIfNeeded();
            }

            // Still null when there is no text component, so nothing is drawn.
            if (m_CachedInputRenderer2 == null)
                return;

            // The mesh is regenerated and uploaded on every rebuild.
            OnFillVBO(mesh);
            m_CachedInputRenderer2.SetMesh(mesh);
        }

        /// <summary>
        /// Copies the text component's full rect placement onto the caret rect whenever any part of
        /// it differs, so that caret coordinates computed in text space land in the right place.
        /// </summary>
        private void AssignPositioningIfNeeded()
        {
            if (m_TextComponent != null && caretRectTrans2 != null &&
            (caretRectTrans2.localPosition != m_TextComponent.rectTransform.localPosition ||
            caretRectTrans2.localRotation != m_TextComponent.rectTransform.localRotation ||
            caretRectTrans2.localScale != m_TextComponent.rectTransform.localScale ||
            caretRectTrans2.anchorMin != m_TextComponent.rectTransform.anchorMin ||
            caretRectTrans2.anchorMax != m_TextComponent.rectTransform.anchorMax ||
            caretRectTrans2.anchoredPosition != m_TextComponent.rectTransform.anchoredPosition ||
            caretRectTrans2.sizeDelta != m_TextComponent.rectTransform.sizeDelta ||
            caretRectTrans2.pivot != m_TextComponent.rectTransform.pivot))
            {
                caretRectTrans2.localPosition = m_TextComponent.rectTransform.localPosition;
                caretRectTrans2.localRotation = m_TextComponent.rectTransform.localRotation;
                caretRectTrans2.localScale = m_TextComponent.rectTransform.localScale;
                caretRectTrans2.anchorMin = m_TextComponent.rectTransform.anchorMin;
                caretRectTrans2.anchorMax = m_TextComponent.rectTransform.anchorMax;
                caretRectTrans2.anchoredPosition = m_TextComponent.rectTransform.anchoredPosition;
                caretRectTrans2.sizeDelta = m_TextComponent.rectTransform.sizeDelta;
                caretRectTrans2.pivot = m_TextComponent.rectTransform.pivot;
            }
        }

        /// <summary>
        /// An unfocused field gets an empty mesh, which clears any earlier caret or highlight. Both
        /// generators receive the text's pixel-snapping offset.
        /// </summary>
        private void OnFillVBO(Mesh vbo)
        {
            using (var helper = new VertexHelper())
            {
                if (!isFocused)
                {
                    helper.FillMesh(vbo);
                    return;
                }

                var roundingOffset = m_TextComponent.PixelAdjustPoint(Vector2.zero);
                if (!hasSelection)
                    GenerateCaret(helper, roundingOffset);
                else
                    GenerateHighlight(helper, roundingOffset);

                helper.FillMesh(vbo);
            }
        }

        /// <summary>
        /// Draws nothing while m_CaretVisible is false.
        /// </summary>
        private void GenerateCaret(VertexHelper vbo, Vector2 roundingOffset)
        {
            if (!m_CaretVisible)
                return;

            if (m_CursorVerts == null)
            {
                CreateCursorVerts();
            }

            float width = caretWidth;
            // Caret index relative to the first drawn character, floored at 0.
            var adjustedPos = Mathf.Max(0, caretPositionInternal - m_DrawStart);

            var generator = m_TextComponent.cachedTextGenerator;

            if (generator == null)
                return;

            if (generator.lineCount == 0)
                return;

            Vector2 startPosition = Vector2.zero;

            // Calculate startPosition
            if (adjustedPos < generator.characters.Count)
            {
                var cursorChar = generator.characters[adjustedPos];
                startPosition.x = cursorChar.cursorPos.x;
            }
             startPosition.x /= m_TextComponent.pixelsPerUnit;
            
            // Keeps the caret from drawing beyond the right edge of the text rect.
            if (startPosition.x > m_TextComponent.rectTransform.rect.xMax)
                startPosition.x = m_TextComponent.rectTransform.rect.xMax;

            var characterLine = DetermineCharacterLine(adjustedPos, generator);
            startPosition.y = generator.lines[characterLine].topY/m_TextComponent.pixelsPerUnit;
            var height = generator.lines[characterLine].height /m_TextComponent.pixelsPerUnit;

            for (int i = 0; i < m_CursorVerts.Length; i++)
            {
                m_CursorVerts[i].color = caretColor;
            }

            // The quad runs from the line's top down by the line height and is caretWidth wide.
            m_CursorVerts[0].position = new Vector3(startPosition.x, startPosition.y - height, 0.0f);
            m_CursorVerts[1].position = new Vector3(startPosition.x + width, startPosition.y - height, 0.0f);
            m_CursorVerts[2].position = new Vector3(startPosition.x + width, startPosition.y, 0.0f);
            m_CursorVerts[3].position = new Vector3(startPosition.x, startPosition.y, 0.0f);

            if (roundingOffset != Vector2.zero)
            {
                for (int i = 0; i < m_CursorVerts.Length; i++)
                {
                    UIVertex uiVertex = m_CursorVerts[i];
                    uiVertex.position.x += roundingOffset.x;
                    uiVertex.position.y += roundingOffset.y;
                    m_CursorVerts[i] = uiVertex;
                }
            }

            vbo.AddUIVertexQuad(m_CursorVerts);

            // Converts the caret y for IME composition by subtracting it from the screen height.
            // When the canvas targets a valid secondary display, that display's rendering height
            // is used instead.
            var screenHeight = Screen.height;
            var displayIndex = m_TextComponent.canvas.targetDisplay;
            if (displayIndex > 0 && displayIndex < Display.displays.Length)
            {
                screenHeight = Display.displays[displayIndex].renderingHeight;
            }
            startPosition.y = screenHeight - startPosition.y;
            input.compositionCursorPos = startPosition;


        }

        private float PixelsPerUnit
        {
            get { return m_TextComponent.pixelsPerUnit;}
        }

        private int DetermineCharacterLine(int charPos, TextGenerator generator)
        {
            for (int i = 0; i < generator.lineCount - 1; ++i)
            {
                if (generator.lines[i + 1].startCharIdx > charPos)
                    return i;
            }

            return generator.lineCount - 1;
        }

        /// <summary>
        /// Four white vertices with zero UVs, reused for every caret quad.
        /// </summary>
        private void CreateCursorVerts()
        {
            m_CursorVerts = new UIVertex[4];
            for (int i = 0; i < m_CursorVerts.Length; i++)
            {
                m_CursorVerts[i] = UIVertex.simpleVert;
                m_CursorVerts[i].uv0 = Vector2.zero;
            }
        }

        /// <summary>
        /// Emits one rectangle per line the selection covers. Each runs from the first selected
        /// character's cursor x to the right edge of the line's last selected character.
        /// </summary>
        private void GenerateHighlight(VertexHelper vbo, Vector2 roundingOffset)
        {
            var startChar = Mathf.Max(0, caretPositionInternal - m_DrawStart);
            var endChar = Mathf.Max(0, caretSelectPositionInternal - m_DrawStart);

            // A selection may run backwards, so the ends are swapped to make startChar the lower
            // one.
            if (startChar > endChar)
            {
                var temp = startChar;
                startChar = endChar;
                endChar = temp;
            }
            // The selection end is exclusive, so this turns it into the last selected index. For
            // example, caret 3 and anchor 8 select characters 3 to 7.
            endChar -= 1;

            var generator = m_TextComponent.cachedTextGenerator;

            if (generator.lineCount <= 0)
                return;

            var currentLineIndex = DetermineCharacterLine(startChar, generator);
            var lineEndCharIdx = GetLineEndPosition(generator, currentLineIndex);

            var vert = UIVertex.simpleVert;
            vert.uv0 = Vector2.zero;
            vert.color = selectionColor;

            for (int i = startChar; i <= endChar; ++i)
            {
                if (i >= generator.characterCount)
                    break;

                // A rectangle is closed at the end of each line or at the last selected character.
                // The next one then starts at the following character on the next line.
                if (i == lineEndCharIdx || i == endChar)
                {
                    var startCharInfo = generator.characters[startChar];
                    var endCharInfo = generator.characters[i];
                    var lineHeight = generator.lines[currentLineIndex].height / m_TextComponent.pixelsPerUnit;

                    var startPosition = new Vector2(startCharInfo.cursorPos.x / m_TextComponent.pixelsPerUnit,
                        generator.lines[currentLineIndex].topY / m_TextComponent.pixelsPerUnit);
                    var endPosition = new Vector2((endCharInfo.cursorPos.x + endCharInfo.charWidth) / m_TextComponent.pixelsPerUnit,
                        startPosition.y - lineHeight);

                    // An end outside the text rect on either side is moved to the right edge.
                    if (endPosition.x > m_TextComponent.rectTransform.rect.xMax || endPosition.x < m_TextComponent.rectTransform.rect.xMin)
                    {
                        endPosition.x = m_TextComponent.rectTransform.rect.xMax;
                    }
                    var startIndex = vbo.currentVertCount;

                    vert.position = new Vector3(startPosition.x, endPosition.y, 0) + (Vector3)roundingOffset;
                    vbo.AddVert(vert);

                    vert.position = new Vector3(endPosition.x, endPosition.y, 0) + (Vector3)roundingOffset;
                    vbo.AddVert(vert);

                    vert.position = new Vector3(endPosition.x, startPosition.y, 0) + (Vector3)roundingOffset;
                    vbo.AddVert(vert);

                    vert.position = new Vector3(startPosition.x, startPosition.y, 0) + (Vector3)roundingOffset;
                    vbo.AddVert(vert);

                    // Two triangles over the four corners added above form the rectangle.
                    vbo.AddTriangle(startIndex, startIndex + 1, startIndex + 2);
                    vbo.AddTriangle(startIndex + 2, startIndex + 3, startIndex + 0);

                    startChar = i + 1;
                    currentLineIndex += 1;
                    lineEndCharIdx = GetLineEndPosition(generator, currentLineIndex);
                }
            }
        }

        static private int GetLineEndPosition(TextGenerator gen, int line)
        {
            line = Mathf.Max(line, 0);
            if (line + 1 < gen.lines.Count)
                return gen.lines[line + 1].startCharIdx - 1;
            return gen.characterCountVisible;
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
        }
	}
}
