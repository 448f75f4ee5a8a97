using System;
using System.Windows.Forms;


namespace NeedfulThings
{
    public static class Functions
    {
        /// <summary>
        /// Raises the event with the given objects as one object array in sender
        /// (the subscribers read them back with "sender as object[]").
        /// </summary>
        /// <param name="e">Event to raise, nothing happens if no one subscribed</param>
        /// <param name="o">Objects handed to the subscribers</param>
        public static void RaiseEvent(EventHandler e, params object[] o)
        {
            EventHandler handler = e;
            if (handler != null)
            {
                handler(o, null);
            }
        }

        /// <summary>
        /// Takes the check box from one node of a tree view with CheckBoxes: the node can no longer be ticked.
        /// (Mono's managed tree view knows no message that hides the box of a single node, so the box stays
        /// drawn and the tree refuses every check of this node.)
        /// </summary>
        /// <param name="param_TreeViewHandle">Window handle of the tree view</param>
        /// <param name="param_TreeNodeHandle">Handle of the node within that tree</param>
        public static void RemoveCheckBoxFromTreeNode(IntPtr param_TreeViewHandle, IntPtr param_TreeNodeHandle)
        {
            TreeView tree = (TreeView)Control.FromHandle(param_TreeViewHandle);
            TreeNode node = TreeNode.FromHandle(tree, param_TreeNodeHandle);
            tree.BeforeCheck += (sender, e) => { if (e.Node == node) e.Cancel = true; };
        }

        /// <summary>
        /// Enables the close button (X) of a window (Mono's managed forms have no system menu: the control box is shown).
        /// </summary>
        public static void EnableXButton(IntPtr param_WindowHandle)
        {
            ((Form)Control.FromHandle(param_WindowHandle)).ControlBox = true;
        }

        /// <summary>
        /// Disables the close button (X) of a window (Mono's managed forms have no system menu: the control box is hidden).
        /// </summary>
        public static void DisableXButton(IntPtr param_WindowHandle)
        {
            ((Form)Control.FromHandle(param_WindowHandle)).ControlBox = false;
        }

        /// <summary>
        /// Plays the tones one after the other, each with its frequency in Hz and its duration in ms.
        /// </summary>
        public static void Beep(int[] param_Frequencies, int[] param_Durations)
        {
            for (int i = 0; i < param_Frequencies.Length; i++)
            {
                Console.Beep(param_Frequencies[i], param_Durations[i]);
            }
        }
    }
}
