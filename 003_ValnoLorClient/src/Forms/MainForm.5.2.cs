/*
 * Holds the main form's nested enums, private delegate signatures and the ArbMarker class.
 * ArbMarker records an arb's current and previous ROI, a colour marker, a tick count, both
 * participants and the bet type. Instances are immutable. A later state is expressed by building a
 * new marker from an old one with a fresh tick count. Markers sort by ROI, highest first, through
 * CompareTo.
 */
using System;
using System.Data;
using System.Security;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Client.Common;
using ValnoLor.Common.Encryption;
using ValnoLor.Client.Controller;
using ValnoLor.Client.Core;
using ValnoLor.Client.Dialogs;
using ValnoLor.Client.Forms.BetShortCut;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.Profile;
using ValnoLor.Client.Forms.ValueBets;
using ValnoLor.Client.Forms.Results;
using ValnoLor.Client.Forms.Translate;
using ValnoLor.Client.Forms.Watchlist;
using ValnoLor.Client.PlugIns;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Converter;
using ValnoLor.Common.Exceptions;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Logging;
using ValnoLor.Client.Forms.Training;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm : XtraForm
    {
        #region Enums

        public enum MainFormMode
        {
            Arbs,
            Bet
        }

        internal enum GetArbsResultEnum
        {
            Success,
            Skipped,
            Failed
        }

        public enum UpdateModeEnum
        {
            UpdateThenStart,
            OnlyUpdate,
            NoUpdate
        }

        public enum YesNoQuit
        {
            Yes,
            No,
            Quit
        }

        internal enum LoopMode
        {
            Login,
            GetArbs,
            SubscriptionNeeded
        }

        #endregion

        #region Delegates

        private delegate void ShowMessageBoxDelegate(string msg, string title, MessageBoxButtons buttons,
                                                     MessageBoxIcon icon);

        private delegate void ShowOptionsDelegate(OptionsFormNew.OptionPageEnum startPage);

        private delegate void UpdateLoginStatusDelegate(bool success, string error);

        private delegate void EndGetArbDetailsUpdateGUIDelgate(ArbTransportData arbTransportData);

        private delegate void GetArbStatusDelegate(IWin32Window owner, DataStatus status);

        private delegate void NewVersionDelegate(bool newVersionExists, string fileName, string newVersion);

        private delegate void VoidDelegate();

        private delegate void PrintStatusDelegate(string msg, bool onlyInDebugMode);

        private delegate void EventTableParameterDelegate(DataView arbView);

        private delegate void StatusDelegate(IWin32Window owner, SessionState state, bool firstLogin);

        private delegate GetArbsResultEnum GetArbsDelegate();
        
        /// <summary>
        /// The bool return reports the outcome, and any error text comes back through the out
        /// parameter.
        /// </summary>
        private delegate bool LoginDelegate(bool firstLogin, out string error);

        #endregion

        /// <summary>
        /// All fields are readonly, so a marker never changes after construction. Code that needs a
        /// different tick must build a replacement with the copying constructor.
        /// </summary>
        public class ArbMarker : IComparable<ArbMarker>
        {
            public readonly ArbMarkerEnum Marker;
            public readonly decimal ROI;
            public readonly decimal OldROI;
            public readonly int Tick;
            public readonly string Participant1;
            public readonly string Participant2;
            public readonly string BetType;

            #region Constructors

            /// <summary>
            /// Chains with an old ROI of 0, so Diff returns the ROI itself: a roi of 2.5 gives Diff
            /// 2.5. The marker is taken as passed rather than derived from the two ROI values.
            /// </summary>
            public ArbMarker(ArbMarkerEnum marker, decimal roi, int ticks, string participant1, string participant2, string betType)
                : this(marker, roi, 0, ticks, participant1, participant2, betType)
            {
            }

            /// <summary>
            /// Derives the marker from the two ROI values. For example, roi 4 with oldRoi 3 gives
            /// Red, roi 3 with oldRoi 4 gives Green, and equal values give None.
            /// </summary>
            public ArbMarker(decimal roi, decimal oldRoi, int ticks, string participant1, string participant2, string betType)
            {
                this.ROI = roi;
                OldROI = oldRoi;
                Tick = ticks;
                Participant1 = participant1;
                Participant2 = participant2;
                BetType = betType;

                if (roi > oldRoi)
                {
                    this.Marker = ArbMarkerEnum.Red;
                }
                else if (roi < oldRoi)
                {
                    this.Marker = ArbMarkerEnum.Green;
                }
                else
                {
                    this.Marker = ArbMarkerEnum.None;
                }
            }

            /// <summary>
            /// Copies marker, both ROI values, participants and bet type, replacing only Tick. The
            /// marker is carried over unchanged, not recomputed from the ROI values.
            /// </summary>
            public ArbMarker(ArbMarker arbMarker, int newTicks)
                : this(arbMarker.Marker, arbMarker.ROI, arbMarker.OldROI, newTicks, arbMarker.Participant1, arbMarker.Participant2, arbMarker.BetType)
            {
            }

            public ArbMarker(ArbMarkerEnum marker, decimal roi, decimal oldRoi, int ticks, string participant1, string participant2, string betType)
            {
                Marker = marker;
                ROI = roi;
                OldROI = oldRoi;
                Tick = ticks;
                Participant1 = participant1;
                Participant2 = participant2;
                BetType = betType;
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Positive when ROI rose since the old value and negative when it fell. This matches
            /// the Red and Green choice made in the deriving constructor.
            /// </summary>
            public decimal Diff()
            {
                return ROI - OldROI;
            }

            #endregion

            #region IComparable<ArbMarker> Members

            /// <summary>
            /// For example, with ROI 5 and 3, sorting places 5 first. Equal ROI values compare as
            /// 0, and no other field breaks the tie, so those markers' relative order depends on
            /// the sort used.
            /// </summary>
            public int CompareTo(ArbMarker other)
            {
                // Reversed comparison to sort decending
                return other.ROI.CompareTo(ROI);
            }

            #endregion
        }

    }
}
