/*
 * Runs an action on the thread that owns a control, directly when already there and otherwise
 * through a blocking Invoke.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MetroApp {
    public static class ExtensionMethods {
        public static void ThreadSafeUpdate(this ISynchronizeInvoke sync, Action action) {
            if (!sync.InvokeRequired) {
                action();
            }
            else sync.Invoke(action, new object[] { });
        }
    }
}
