/*
 * Hosts the application's views, each added under a string key, and picks the first one from the
 * start type given to the constructor. Other views such as Download reach it through the static
 * Instance to add or pop views. In Normal mode it checks for updates once in the background and
 * shows a tray balloon if any are found. Clicking the tray icon, the balloon or the menu item
 * launches the updater.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using YoutubeGrabber.Trial;
using System.Configuration;
using YoutubeGrabber.Updates;
using ClipExtractor.Business.Controls;
using ClipExtractor.Business.Multimedia;
using ClipExtractor.Business.FormBase;
using System.Threading;
using RingtoneMaker;

namespace YoutubeGrabber
{
	public class FormsContainer : FormsContainerBase
	{
        /// <summary>
        /// Selects the first view: Normal shows Start, Ringtone downloads the given URL as a
        /// ringtone right away, and RingtoneOnly opens the ringtone editor.
        /// </summary>
        public enum StartType
        {
            Normal,
            Ringtone,
            RingtoneOnly
        }

        #region Members
        private static FormsContainer instance;

        /// <summary>
        /// Assigned from outside this class; views call Add and Pop through it, so it must be set
        /// before they run.
        /// </summary>
        public static FormsContainer Instance
        {
            get { return FormsContainer.instance; }
            set { FormsContainer.instance = value; }
        }

        /// <summary>
        /// Raised from CheckForUpdates(object), which runs on a timer thread, when updates are
        /// found.
        /// </summary>
        public event EventHandler UpdatesFound;
        private System.Threading.Timer updatesTimer;

        private bool asRingtone;
        StartType startType;
        string url;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NotifyIcon notifyIconCE;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpdates;
        #endregion

        #region Constructors

        /// <summary>
        /// The URL is passed to the first view; the parameterless constructor uses an empty URL and
        /// Normal.
        /// </summary>
        public FormsContainer(string url, StartType startType)
        {
            this.url = url;
            this.startType = startType;
            InitializeComponent();
        }

        public FormsContainer()
            :this("", StartType.Normal)
        {
        }

        #endregion

        void OnUpdatesFound(object sender, EventArgs e)
        {
            if(this.UpdatesFound!=null)
                this.UpdatesFound(sender, e);
        }

        private void Container_Load(object sender, EventArgs e)
		{
		    // The window title comes from the appName app setting and replaces the designer text.
		    this.Text = ConfigurationManager.AppSettings["appName"];

            if (this.startType == StartType.Ringtone)
            {
                // Downloads into the user's application data folder as "ringtone", with format id
                // 6, the first resolution, no resolution choice and asRingtone set.
                Add("download", new Download(url, FormatCollection.Instance.GetById(6), ResolutionCollection.Instance[0], System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ringtone", false, true));
            }
            else if (this.startType == StartType.Normal)
            {
                Add("start", new Start(this.url));
                // The first check runs after 10 s. CheckForUpdates disposes the timer on that
                // first run, so the 30 s period never repeats it.
                this.updatesTimer = new System.Threading.Timer(new TimerCallback(CheckForUpdates), null, 10000, 30000);
            }
            else if(this.startType == StartType.RingtoneOnly)
            {
                // The ringtone editor gets 0 when the trial is activated and 30 otherwise.
                int maxRingtoneLength = TrialManager.IsActivated ? 0 : 30;
                Add("ringtone", new RingtoneMakerControl(maxRingtoneLength));
            }
		}

        /// <summary>
        /// Timer callback on a thread-pool thread; it fires once, and only a positive check raises
        /// UpdatesFound and shows the balloon.
        /// </summary>
        void CheckForUpdates(object s)
        {
            this.updatesTimer.Dispose();
            UpdatesManager updatesManager = new UpdatesManager();
            if (updatesManager.AreThereNewUpdates())
            {
                OnUpdatesFound(this, new EventArgs());
                notifyIconCE.Visible = true;
                notifyIconCE.ShowBalloonTip(10000, "Clip Extractor", "Updates available. Click here for more details.", ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// Launches the external updater; a false return shows an error message.
        /// </summary>
        void CheckForUpdates()
        {
            if(!new UpdatesManager().RunUpdater())
                GMessageBox.ShowExclamation("Unable to launch Updater. Try re-installing the program.");
        }

        /// <summary>
        /// Only left clicks launch the updater; the context menu is attached to the icon
        /// separately.
        /// </summary>
        private void NotifyIconClickHandler(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
                CheckForUpdates();
        }

        private void UpdatesBalloonClickHandler(object sender, EventArgs e)
        {
            CheckForUpdates();
        }

        private void MenuItemUpdatesClickHandler(object sender, EventArgs e)
        {
            CheckForUpdates();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormsContainer));
            this.notifyIconCE = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIconCE
            // 
            this.notifyIconCE.ContextMenuStrip = this.contextMenuStrip;
            this.notifyIconCE.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconCE.Icon")));
            this.notifyIconCE.Visible = true;
            this.notifyIconCE.BalloonTipClicked += new System.EventHandler(this.UpdatesBalloonClickHandler);
            this.notifyIconCE.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIconClickHandler);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUpdates});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(171, 48);
            // 
            // toolStripMenuItemUpdates
            // 
            this.toolStripMenuItemUpdates.Name = "toolStripMenuItemUpdates";
            this.toolStripMenuItemUpdates.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItemUpdates.Text = "Check for updates";
            this.toolStripMenuItemUpdates.Click += new System.EventHandler(this.MenuItemUpdatesClickHandler);
            // 
            // FormsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 466);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormsContainer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "YouTube Clip Extractor Lite";
            this.Load += new System.EventHandler(this.Container_Load);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
	}
}
