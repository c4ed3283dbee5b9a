/*
 * Keeps the notification view below the symbols path and closes it when commands change. Awake
 * finds the child view, sibling Workspace and starting position, and Start subscribes to path and
 * command events.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.Commands;
using UnityEngine;

namespace Brabedex.Scripts.Notification
{
    public class NotificationPanel : BehaviourBase
    {
        public NotificationView NotificationView { get; private set; }

        public Workspace Workspace { get; private set; }

        private Vector3 _initialPosition;

        protected override void Awake()
        {
            base.Awake();
            NotificationView = GetComponentInChildren<NotificationView>(true);
            Workspace = this.GetComponentInSibling<Workspace>();
            _initialPosition = transform.localPosition;
        }

        protected override void Start()
        {
            base.Start();
            Workspace.SymbolsController.Path.ChangeEvent += OnPathChange;
            Workspace.CommandsChangeEvent += OnCommandChange;
        }

        private void OnCommandChange(Command command)
        {
            // Skips hiding when the notification was shown this same frame, so a message raised
            // alongside a command stays up.
            NotificationView.HideIfNotJustOpened();
        }

        private void OnPathChange()
        {
            // Starts from the Awake position each time, so repeated path changes never accumulate;
            // a visible path pushes the panel down by its height.
            var position = _initialPosition;
            if (Workspace.SymbolsController.Path.IsVisible)
            {
                position.y -= Workspace.SymbolsController.Path.RectTransform.rect.size.y;
            }

            transform.SetLocalPosition(null, position.y);
        }
    }
}
