/*
 * Returns the element at the index Maths.Random gives for the array length.
 */
using System;
using Telriren.Utils;

namespace Assets.Telriren.UnityTools.UnityExtensions {
    public static class ArrayExtensions {
        public static T RandomItem<T>( this T[] array) {
            return array[Maths.Random(array.Length)];
        }
    }
}
