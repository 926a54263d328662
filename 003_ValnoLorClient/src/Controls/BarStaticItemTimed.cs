/*
 * Shows queued status messages one at a time, each for a set lifetime. Setting Caption enqueues
 * the text, raises CaptionSet and calls ShowMessage, which dequeues one entry, adds it to a
 * timestamped tooltip history, flickers the item and starts a worker that only sleeps. When the
 * worker completes, ShowMessage runs again to show the next entry, or disables the item once the
 * queue is empty. queueLock guards the queue shared by the setter and ShowMessage.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.Utils;
using System.Collections;
using ValnoLor.Common;
using ValnoLor.Client.Properties;
using System.Diagnostics;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Controls {
    public class BarStaticItemTimed : BarStaticItem {
        public class CaptionSetEventArgs : EventArgs {
            public string Message;
            public CaptionSetEventArgs(string msg) {
                Message = msg;
            }
        }
        public int MaxLines { get; set; }

        private IContainer components;
        
        internal BackgroundWorker worker = new BackgroundWorker();
        internal SuperToolTip superTip = new SuperToolTip();
        private EventHandler<CaptionSetEventArgs> captionSetEvent;
        string m_text = string.Empty;
        int m_messageLifetime = 4000;
        int m_flash = 5;
        readonly Queue m_queue = new Queue();
        readonly Object queueLock = new Object();
        string m_ToolTip = "";
        readonly Object captionSetLock = new Object();

        public BarStaticItemTimed() {
            MaxLines = 9;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                    worker.DoWork -= SleepInBackground;
                    worker.RunWorkerCompleted -= BackgroundWorkComplete;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            worker.DoWork += SleepInBackground;
            worker.RunWorkerCompleted += BackgroundWorkComplete;
            this.SuperTip = superTip;
        }
        #endregion
        
        private void UpdateTooltip(string latestMessage) {
            // m_ToolTip ends with a newline, so the split yields one trailing empty piece after
            // the last line; with MaxLines 9 the trim starts once 10 pieces come back.
            var a = m_ToolTip.Split('\n');
            if(a.Length > MaxLines) {
                m_ToolTip = "";
                // Starting at index 1 drops the oldest piece and keeps the next MaxLines pieces.
                for(int i = 1;i <= MaxLines;i ++) {
                    m_ToolTip += a[i] + "\n";
                }
            }
            m_ToolTip += DateTime.Now.ToString(Constants.Format.TIME_HMS) + " " + latestMessage + "\n";
            if(this.SuperTip != null) {
                this.SuperTip.Items.Clear();
                var toolTipItem1 = new ToolTipItem();
                toolTipItem1.Appearance.Font = new System.Drawing.Font(toolTipItem1.Appearance.Font, System.Drawing.FontStyle.Bold);
                toolTipItem1.Text = strings.BarStaticItemTimed_Latest_messages;
                this.SuperTip.Items.Add(toolTipItem1);
                this.SuperTip.Items.Add(m_ToolTip);
            }
        }

        private void StartFlash() {
            this.Enabled = false;
            this.Refresh();
        }

        private void StopFlash() {
            this.Enabled = true;
            this.Refresh();
        }

        /// <summary>
        /// Milliseconds since midnight, ignoring the date; for 01:02:03.004 it gives 3,600,000 +
        /// 120,000 + 3,000 + 4 = 3,723,004.
        /// </summary>
        private static int GetTotalMilliseconds(DateTime datum) {
            return datum.Hour * 60 * 60 * 1000
                + datum.Minute * 60 * 1000
                + datum.Second * 1000
                + datum.Millisecond;
        }

        public int Time {
            get { return m_messageLifetime; }
            set { m_messageLifetime = value; }
        }

        public int FlashTime {
            get { return m_flash; }
            set { m_flash = value; }
        }

        [DebuggerNonUserCode]
        public override string Caption {
            get { return m_text; }
            set {
                // Text equal to the item's Name, empty text, or any text while Name is empty is
                // not queued; only the designer shows such text directly.
                if ((value == Name || Name == string.Empty) || value == string.Empty) {
                    if(DesignMode) {
                        m_text = value;
                        Refresh();
                    }
                    return;
                }
                lock (queueLock) {
                    m_queue.Enqueue(value);
                    // Subscribers run while queueLock is still held.
                    OnCaptionSet(new CaptionSetEventArgs(value));
                }
                ShowMessage();
            }
        }

        private void ShowMessage() {
            if(IsDisposing) return;
            if (Environment.HasShutdownStarted) return;
            // A running worker means a message is still within its lifetime; queued text waits
            // until the completion handler calls back here.
            if(worker.IsBusy) return;

            bool b = true;

            lock(queueLock) {
                b = m_queue.Count > 0;
            }

            if (b) {
                lock(queueLock) {
                    m_text = (string)m_queue.Dequeue();
                    var count = m_queue.Count;
                    if(count > 0) {
                        // The suffix counts messages still waiting: with three queued, the first
                        // shows as "text [2]"; Caption's getter returns this suffixed text.
                        m_text = m_text + " [" + count.ToString() + "]";
                    }
                }
                base.Caption = m_text;
                UpdateTooltip(m_text);
                // Toggling Enabled with a refresh each time makes the item flicker three times.
                for (int i = 0; i < 3; i++) {
                    StartFlash();
                    StopFlash();
                }
                Enabled = true;
                Refresh();
                if (!worker.IsBusy) worker.RunWorkerAsync();
            } else {
                // Once the queue is drained the item is disabled at run time while its last text
                // stays set.
                if (!DesignMode) {
                    Enabled = false;
                    Refresh();
                }
            }
        }

        private void BackgroundWorkComplete(object sender, RunWorkerCompletedEventArgs e) {
            ShowMessage();
        }

        private void SleepInBackground(object sender, DoWorkEventArgs e) {
            // The worker does nothing but wait, so its completion acts as a timer that ends the
            // current message's lifetime.
            Thread.Sleep(m_messageLifetime);
        }

        public event EventHandler<CaptionSetEventArgs> CaptionSet {
            add { lock (captionSetLock) { captionSetEvent += value; } }
            remove { lock (captionSetLock) { captionSetEvent -= value; } }
        }

        protected virtual void OnCaptionSet(CaptionSetEventArgs e) {
            EventHandler<CaptionSetEventArgs> handler;
            // The delegate is copied under the lock and invoked outside it, so a concurrent add or
            // remove cannot change it between the null check and the call.
            lock (captionSetLock) { handler = captionSetEvent; }
            if (handler != null) {
                handler(this, e);
            }
        }
    }
}
