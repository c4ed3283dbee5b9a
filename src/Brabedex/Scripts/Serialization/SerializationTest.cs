/*
 * On Awake, finds the child InputField and fills it with the JSON text of a sample workspace, so
 * the serializer's output for a small document can be inspected in the scene. The sample has one
 * symbol in the list and another as root, each with one artboard holding a rectangle whose
 * properties are a color and a width.
 */
using UnityEngine.UI;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.UI;

namespace Brabedex.Scripts.Serialization
{
    public class SerializationTest : RectTransformBehaviour
    {
        private InputField _inputField;

        protected override void Awake()
        {
            base.Awake();
            _inputField = GetComponentInChildren<InputField>();
            // TestColor is not called here; calling it instead shows the output for a default
            // SerializableColor on its own.
            TestFullData();
        }

        private void TestColor()
        {
            SerializableColor color = new SerializableColor();
            _inputField.text = BrabedexJsonUtil.SerializeToText(color);
        }

        private void TestFullData()
        {
            var data = new WorkspaceData();

            SymbolData symbolData = CreateSymbol();
            data.Symbols.Add(symbolData);

            data.Root = CreateSymbol();

            _inputField.text = BrabedexJsonUtil.SerializeToText(data);
        }

        private static SymbolData CreateSymbol()
        {
	        SymbolData symbolData  = new SymbolData();

            ArtboardData artboardData = new ArtboardData();

            ArtboardsRootData artboardsRootData = new ArtboardsRootData();
            symbolData.Artboards = artboardsRootData;
            artboardsRootData.Children.Add(artboardData);

            var rectangleData = new RectangleData();
            rectangleData.PropertyValues.Add("Color", new SerializableColor(255, 255, 255, 255));
            rectangleData.PropertyValues.Add("Width", 317);
            artboardData.Children.Add(rectangleData);

            return symbolData;
        }
    }
}
