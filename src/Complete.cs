/*
 * Shows the screen that follows a finished download and acts on the saved file. The file can be
 * opened with its associated program, falling back to Windows Media Player, or handed to a
 * ringtone maker. The screen also starts a new download, opens a mail draft or tell-a-friend link,
 * and offers buying or entering an activation code. The constructor stores the output path, builds
 * the controls, then hides the purchase links once the product is activated. On Load, Decorate
 * moves the controls onto the shared background.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using YoutubeGrabber.Trial;
using ClipExtractor.Business.Taf;
using RingtoneMaker;
using ErrorHandler;

namespace YoutubeGrabber
{
    public class Complete : CommonForm
    {
        string outputFile;
        string linkToMovie;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox2;
        private LinkLabel openLink;
        private PictureBox startNewPicture;
        private LinkLabel reasonsLink;
        private LinkLabel tellFriendsLink;
        private LinkLabel linkLabelEmailVideo;
        private PictureBox makeRingtonePicture;
        private PictureBox openVideoPicture;
        private LinkLabel buyLink;
        private ClipExtractor.Business.Controls.BlinkableLinkLabel enterCodeLinkLabel;

        public Complete(string outputFile, string linkToMovie)
        {
            this.outputFile = outputFile;

            this.linkToMovie = linkToMovie;

            this.InitializeComponent();

            SetupControlsDependingOnBuildType();
        }

        /// <summary>
        /// Setup the controls depending on the build type
        /// </summary>
        private void SetupControlsDependingOnBuildType()
        {
            // This runs after InitializeComponent in the constructor, because the links it hides
            // are created there.
            if (TrialManager.IsActivated)
            {
                this.buyLink.Visible = false;
                this.enterCodeLinkLabel.Visible = false;
            }
        }

        private void Complete_Load(object sender, EventArgs e)
        {
            Decorate(this);
        }

        private void startNewPicture_Click(object sender, EventArgs e)
        {
            FormsContainer.Instance.Pop("start");
        }

        private bool OpenMovieWithWM()
        {
            string wmPlayerPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            wmPlayerPath += "\\Windows Media Player\\wmplayer.exe";
            // Returns false rather than throwing when the player is absent, so the caller can
            // report the failure.
            if (!System.IO.File.Exists(wmPlayerPath))
            {
                return false;
            }

            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = wmPlayerPath;
            // The quotes keep a path with spaces as a single argument.
            psi.Arguments = "\"" + outputFile + "\"";

            Process p = new Process();
            p.StartInfo = psi;
            p.Start();
            // Disposing releases only this Process object; the started player keeps running.
            p.Dispose();
            return true;
        }

        private void EmailVideoClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenMailClient(GetMailingString());
        }

        private void OpenMailClient(string mailingString)
        {
            Process p = new Process();
            p.StartInfo.FileName = mailingString;
            // Shell execution lets the system hand the mailto: URI to the default mail client
            // instead of running it as a file.
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.RedirectStandardOutput = false;
            p.Start();
            p.Dispose();
        }

        private string GetMailingString()
        {
            // The mailto URI has no recipient, so the draft opens with an empty To field and only
            // a subject and body. A missing appName setting concatenates as empty text.
            StringBuilder sb = new StringBuilder();
            sb.Append("mailto:");
            sb.Append("?subject=Get your FREE copy of " + ConfigurationManager.AppSettings["appName"] + " today at ");
            sb.Append("&body=Install AllaVik and http://www.AllaVik.example");
            return sb.ToString();
        }

        private void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new TafManager().OpenTafLink();
        }

        /// <summary>
        /// This handler is also wired to the open-video picture's Click. The file is first opened
        /// by its associated program, and any failure to start it falls back to Windows Media
        /// Player. The outer catch reports any other exception through ErrorManager.
        /// </summary>
        private void openLink_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(outputFile))
                {
                    try
                    {
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.FileName = outputFile;

                        Process p = new Process();
                        p.StartInfo = psi;
                        p.Start();
                        p.Dispose();
                    }
                    catch
                    {
                        if (!OpenMovieWithWM())
                        {
                            ErrorManager.Current.HandleError("Can't open video with WMP", "Can't open video", false);
                        }
                    }
                }
                else
                {
                    ErrorManager.Current.HandleError("NA", "Video file doesn't exist", false);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Current.HandleError(ex.StackTrace, ex.Message, false);
            }
        }

        private void MakeRingtoneClickHandler(object sender, EventArgs e)
        {
            // Activated builds pass 0 and trial builds pass 30 to the ringtone maker.
            RingtoneMakerControl m = TrialManager.IsActivated ?
                new RingtoneMakerControl(0) : new RingtoneMakerControl(30);

            // The control is registered before its source file is set, so it stays added even when
            // the file is missing or the import fails.
            FormsContainer.Instance.Add("ringtone", m);
            if (File.Exists(outputFile))
            {
                try
                {
                    m.SourceFileName = outputFile;
                }
                catch
                {
                    ErrorManager.Current.HandleError("Can't open video with RM", "Can't open video with RM", false);
                }
            }
            else
            {
                ErrorManager.Current.HandleError("NA", "Video file doesn't exist to import in ringtone maker.", false);
            }
        }

        private void BuyClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TrialManager.Buy();
        }

        private void EnterCodeClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TrialManager.EnterCode();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every control is added directly to this control here; at Load, Decorate moves the listed
        /// types onto the background.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Complete));
            this.openLink = new System.Windows.Forms.LinkLabel();
            this.reasonsLink = new System.Windows.Forms.LinkLabel();
            this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
            this.linkLabelEmailVideo = new System.Windows.Forms.LinkLabel();
            this.makeRingtonePicture = new System.Windows.Forms.PictureBox();
            this.startNewPicture = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.openVideoPicture = new System.Windows.Forms.PictureBox();
            this.buyLink = new System.Windows.Forms.LinkLabel();
            this.enterCodeLinkLabel = new ClipExtractor.Business.Controls.BlinkableLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.makeRingtonePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startNewPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openVideoPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // openLink
            // 
            resources.ApplyResources(this.openLink, "openLink");
            this.openLink.BackColor = System.Drawing.Color.Transparent;
            this.openLink.LinkColor = System.Drawing.Color.White;
            this.openLink.Name = "openLink";
            this.openLink.TabStop = true;
            this.openLink.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // reasonsLink
            // 
            resources.ApplyResources(this.reasonsLink, "reasonsLink");
            this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
            this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.reasonsLink.LinkColor = System.Drawing.Color.White;
            this.reasonsLink.Name = "reasonsLink";
            this.reasonsLink.TabStop = true;
            // 
            // tellFriendsLink
            // 
            resources.ApplyResources(this.tellFriendsLink, "tellFriendsLink");
            this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
            this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
            this.tellFriendsLink.Name = "tellFriendsLink";
            this.tellFriendsLink.TabStop = true;
            this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
            // 
            // linkLabelEmailVideo
            // 
            resources.ApplyResources(this.linkLabelEmailVideo, "linkLabelEmailVideo");
            this.linkLabelEmailVideo.LinkColor = System.Drawing.Color.White;
            this.linkLabelEmailVideo.Name = "linkLabelEmailVideo";
            this.linkLabelEmailVideo.TabStop = true;
            this.linkLabelEmailVideo.VisitedLinkColor = System.Drawing.Color.White;
            this.linkLabelEmailVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmailVideoClickHandler);
            // 
            // makeRingtonePicture
            // 
            resources.ApplyResources(this.makeRingtonePicture, "makeRingtonePicture");
            this.makeRingtonePicture.BackColor = System.Drawing.Color.Transparent;
            this.makeRingtonePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.makeRingtonePicture.Image = global::YoutubeGrabber.Properties.Resources.make_ringtone1;
            this.makeRingtonePicture.Name = "makeRingtonePicture";
            this.makeRingtonePicture.TabStop = false;
            this.makeRingtonePicture.Click += new System.EventHandler(this.MakeRingtoneClickHandler);
            // 
            // startNewPicture
            // 
            resources.ApplyResources(this.startNewPicture, "startNewPicture");
            this.startNewPicture.BackColor = System.Drawing.Color.Transparent;
            this.startNewPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startNewPicture.Image = global::YoutubeGrabber.Properties.Resources.start_new_download;
            this.startNewPicture.Name = "startNewPicture";
            this.startNewPicture.TabStop = false;
            this.startNewPicture.Click += new System.EventHandler(this.startNewPicture_Click);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::YoutubeGrabber.Properties.Resources.completed;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // openVideoPicture
            // 
            resources.ApplyResources(this.openVideoPicture, "openVideoPicture");
            this.openVideoPicture.BackColor = System.Drawing.Color.Transparent;
            this.openVideoPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.openVideoPicture.Image = global::YoutubeGrabber.Properties.Resources.open_video;
            this.openVideoPicture.Name = "openVideoPicture";
            this.openVideoPicture.TabStop = false;
            this.openVideoPicture.Click += new System.EventHandler(this.openLink_LinkClicked);
            // 
            // buyLink
            // 
            resources.ApplyResources(this.buyLink, "buyLink");
            this.buyLink.BackColor = System.Drawing.Color.Transparent;
            this.buyLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buyLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.buyLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buyLink.LinkColor = System.Drawing.Color.White;
            this.buyLink.Name = "buyLink";
            this.buyLink.TabStop = true;
            this.buyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.BuyClickHandler);
            // 
            // enterCodeLinkLabel
            // 
            resources.ApplyResources(this.enterCodeLinkLabel, "enterCodeLinkLabel");
            this.enterCodeLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.enterCodeLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.enterCodeLinkLabel.Name = "enterCodeLinkLabel";
            this.enterCodeLinkLabel.TabStop = true;
            this.enterCodeLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.enterCodeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EnterCodeClickHandler);
            // 
            // Complete
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.enterCodeLinkLabel);
            this.Controls.Add(this.buyLink);
            this.Controls.Add(this.openVideoPicture);
            this.Controls.Add(this.makeRingtonePicture);
            this.Controls.Add(this.linkLabelEmailVideo);
            this.Controls.Add(this.reasonsLink);
            this.Controls.Add(this.tellFriendsLink);
            this.Controls.Add(this.startNewPicture);
            this.Controls.Add(this.openLink);
            this.Controls.Add(this.pictureBox2);
            this.Name = "Complete";
            this.Load += new System.EventHandler(this.Complete_Load);
            ((System.ComponentModel.ISupportInitialize)(this.makeRingtonePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startNewPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openVideoPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
