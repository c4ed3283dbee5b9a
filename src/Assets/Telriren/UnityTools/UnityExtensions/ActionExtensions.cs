/*
 * Null-safe delegate calls and predicate checks, plus forwarding to MainThread. Dispatch invokes a
 * delegate only when it has subscribers. IsNullOrTrue treats a missing predicate as a pass.
 * InvokeInMainThread and ToMainThread pass their delegate on to MainThread unchanged; ToMainThread
 * has no this parameter, so it is called as an ordinary static method.
 */
using System;
using JetBrains.Annotations;
using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.Threading;

namespace Assets.Telriren.UnityTools.UnityExtensions {
    public static class ActionExtensions {
        public static void Dispatch<T>(this Action<T> value, T argument) {
            // The event arrives as a parameter, a copy of the delegate, so an unsubscribe on
            // another thread cannot make it null between this check and the call.
            if (value != null) {
                value(argument);
            }
        }

        public static void Dispatch<T1, T2>([CanBeNull] this Action<T1, T2> value, T1 argument1, T2 argument2) {
            if (value != null) {
                value(argument1, argument2);
            }
        }

        public static void Dispatch<T1, T2, T3>(this Action<T1, T2, T3> value, T1 argument1, T2 argument2, T3 argument3) {
            if (value != null) {
                value(argument1, argument2, argument3);
            }
        }

        public static void Dispatch(this Action value) {
            if (value != null) {
                value();
            }
        }

        public static void InvokeInMainThread(this Action value) {
            MainThread.Execute(value);
        }

        public static bool IsNullOrTrue<T>(this Predicate<T> predicate, T value) {
            // A null predicate counts as true, so an unset filter accepts every value.
            return predicate == null || predicate(value);
        }

        public static bool IsNullOrTrue<T>(this Func<T, bool> predicate, T value) {
            return predicate == null || predicate(value);
        }

        public static Task<T> ToMainThread<T>(Func<T> func) {
            return MainThread.ExecuteTask(func);
        }
    }
}
