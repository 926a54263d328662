/*
 * Declares the types nested inside the main form: a window-size helper, private delegate
 * signatures, and small enums for results and modes. WindowSizes keeps one writable normal-mode
 * size and four fixed mini-mode widths. Its two read-only properties choose between the widths by
 * comparing the application code passed to its constructor with "VB". The delegates and enums have
 * no behaviour of their own. They only fix the signatures and values that the rest of the partial
 * class works with.
 */
#region using
using System.Web;
using System.Collections.Generic;
using System.Windows.Forms;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Service;
using ValnoLor.AutoUpdate;
using DevExpress.XtraLayout;
using ValnoLor.Logging;
using ValnoLor.Client.Properties;
using DevExpress.XtraEditors;
using System.Drawing;
using ValnoLor.BetfairAPI;
using ValnoLor.Common.Controls;
using DevExpress.Data.Filtering;
// ReSharper disable RedundantUsingDirective

#endregion

namespace ValnoLor.Client.Forms
{
    /// <summary>
    /// Main form for ValnoLor
    /// </summary>
    public sealed partial class MainForm : XtraForm
    {
        /// <summary>
        /// Custom form sizes. Used when switching between normal and mini modes.
        /// </summary>
        public class WindowSizes
        {
            /// <summary>
            /// Public and writable, so callers can store a size here. It starts at 100 by 100 until
            /// something assigns it.
            /// </summary>
            public Size NormalModeSize = new Size(100, 100);

            /// <summary>
            /// The width fields are private and no member of this class changes them, so their only
            /// variation is the VB or non-VB choice made in the properties below.
            /// </summary>
            private int MiniModeWidthNonVB = 850;
            private int MiniModeWidthVB = 725;

            /// <summary>
            /// The panel adds 270 pixels to the non-VB width (850 to 1120) and 285 to the VB width
            /// (725 to 1010).
            /// </summary>
            private int MiniModeWidthWithPanelNonVB = 1120;
            private int MiniModeWidthWithPanelVB = 1010;

            /// <summary>
            /// ApplicationCode: NB | RB | VB
            /// </summary>
            public WindowSizes(string applicationCode)
            {
                // Stored exactly as given, with no validation. The setter is private, so the code
                // is fixed for the object's lifetime.
                this.ApplicationCode = applicationCode;
            }

            /// <summary>
            /// ApplicationCode: NB | RB | VB
            /// </summary>
            public string ApplicationCode { get; private set; }

            /// <summary>
            /// Gets the width for mini mode without panel
            /// </summary>
            public int MiniModeWidth
            {
                get
                {
                    // The string comparison is ordinal and case-sensitive. Only exactly "VB"
                    // returns 725. "vb", "NB", "RB" or null all fall through to 850.
                    if (this.ApplicationCode == "VB")
                        return this.MiniModeWidthVB;
                    
                    return this.MiniModeWidthNonVB;
                }
            }
            
            /// <summary>
            /// Gets the width for mini mode with panel
            /// </summary>
            public int MiniModeWidthWithPanel
            {
                get 
                {
                    // Same rule as MiniModeWidth: "VB" gives 1010, and any other value, including
                    // null, gives 1120.
                    if (this.ApplicationCode == "VB")
                        return this.MiniModeWidthWithPanelVB;

                    return this.MiniModeWidthWithPanelNonVB;
                }
            }
        }

        private delegate void EndGetArbDetailsUpdateGUIDelgate(ValnoLor.Client.Service.ArbTransportData arbTransportData);
        private delegate void EventTableParameterDelegate(System.Collections.Generic.List<ValnoLor.LightWeightModel.LightWeightEntityClasses.IBetEntityLight> arbView);
        private delegate void GetArbStatusDelegate(IWin32Window owner, DataStatus status);

        /// <summary>
        /// The three-way result lets a caller tell a fetch that was deliberately skipped from one
        /// that failed.
        /// </summary>
        private delegate GetArbsResultEnum GetArbsDelegate();
    
        internal enum GetArbsResultEnum { Success, Skipped, Failed };

        /// <summary>
        /// The error text comes back through the out parameter, next to the boolean success result.
        /// </summary>
        private delegate bool LoginDelegate(bool firstLogin, out string error);
        internal enum LoopMode { Login, GetArbs, SubscriptionNeeded }
        private delegate void NewVersionDelegate(bool newVersionExists,string fileName, string newVersion);
        private delegate void PrintStatusDelegate(string msg,bool onlyInDebugMode);
        private delegate void ShowMessageBoxDelegate(string msg, string title, MessageBoxButtons buttons, MessageBoxIcon icon);
        private delegate void ShowOptionsDelegate(OptionsFormNew.OptionPageEnum startPage);
        private delegate void StatusDelegate(IWin32Window owner, SessionState state, bool firstLogin);
        private delegate void UpdateLoginStatusDelegate(bool success, string error);
        private delegate void VoidDelegate();

        /// <summary>
        /// Behaviour when autoupdate downloads new version
        /// </summary>
        public enum UpdateModeEnum { UpdateThenStart, OnlyUpdate, NoUpdate}

        /// <summary>
        /// Used for confirmation messages
        /// </summary>
        public enum YesNoQuit { Yes, No, Quit }
    }
}
