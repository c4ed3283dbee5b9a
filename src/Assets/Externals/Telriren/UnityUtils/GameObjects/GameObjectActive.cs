/*
 * Activates a GameObject for the span of a using block and then puts its own activeSelf back to
 * what it was before.
 */
using System;
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.GameObjects {
    public struct GameObjectActive : IDisposable {
        private readonly GameObject _gameObject;
        private readonly bool _wasActive;

        public GameObjectActive(GameObject gameObject) {
            _gameObject = gameObject;
            // This is the object's own flag, not activeInHierarchy, so an inactive parent is left
            // as it was.
            _wasActive = _gameObject.activeSelf;
            _gameObject.SetActive(true);
        }

        public void Dispose() {
            _gameObject.SetActive(_wasActive);
        }
    }
}
