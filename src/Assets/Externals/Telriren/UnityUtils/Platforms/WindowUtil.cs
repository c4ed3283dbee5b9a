/*
 * Window helpers with no platform behaviour here: the title and foreground calls only log an
 * error, and GetWindowRect always throws.
 */
using System;
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Platforms {
    public static class WindowUtil {
        public static void SetWindowTitle(string name) {
            Debug.LogError("SetWindowTitle is not implemented on current platform");
        }

        public static Rect GetWindowRect() {
            throw new Exception("GetWindowRect is not implemented on this platform");
        }

        public static void SetForegroundWindow() {
            Debug.LogError("SetForegroundWindow is not implemented on current platform");
        }
    }
}
