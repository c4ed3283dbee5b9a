/*
 * Three header toggles switch a ViewStack between hierarchy, library and assets views. Awake finds
 * the views and toggles by child path and adds listeners that make a view current when its toggle
 * turns on. The library is shown during Awake and hidden again in Start.
 */
using Assets.Brabedex.Scripts.UI.Hierarchy;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine.Events;

namespace Assets.Brabedex.Scripts.Library
{
    public class HierarchyAndLibrary : RectTransformBehaviour
    {
        public ToggleParts DocumentToggle { get; private set; }
        public ToggleParts LibraryToggle { get; private set; }
        public ToggleParts ResourcesToggle { get; private set; }

        private HierarchyView _hierarchy;
        private LibraryView _library;
        private AssetsView _assets;

        private ViewStack _viewStack;

        protected override void Awake()
        {
            base.Awake();

            _viewStack = this.GetComponent<ViewStack>("ViewStack");
            
            _hierarchy = _viewStack.GetComponent<HierarchyView>("Hierarchy");
            _library = _viewStack.GetComponent<LibraryView>("Library");
            _assets = _viewStack.GetComponent<AssetsView>("Assets");

            // AssetsView's own Start sets this back to false.
            _assets.IsVisible = true;

            DocumentToggle = this.GetComponent<ToggleParts>("Header/DocumentToggle");
            // Each listener captures its own view, and all three share OnToggleChanged.
            DocumentToggle.Toggle.onValueChanged.AddListener(value => OnToggleChanged(value, _hierarchy));

            LibraryToggle = this.GetComponent<ToggleParts>("Header/LibraryToggle");
            LibraryToggle.Toggle.onValueChanged.AddListener(value => OnToggleChanged(value, _library));

            ResourcesToggle = this.GetComponent<ToggleParts>("Header/AssetsToggle");
            ResourcesToggle.Toggle.onValueChanged.AddListener(value => OnToggleChanged(value, _assets));

            // Shown during Awake and hidden again in this class's Start.
            _library.IsVisible = true;
        }

        protected override void Start()
        {
            base.Start();
            _library.IsVisible = false;
        }

        private void OnToggleChanged(bool value, RectTransformBehaviour view)
        {
            // Only a toggle turning on changes the view, because the toggle turning off fires with
            // false and is ignored.
            if (value)
            {
                _viewStack.CurrentView = view.gameObject;
            }
        }
    }
}
