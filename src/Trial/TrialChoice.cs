/*
 * Presents the trial options screen with buy, enter-code and continue-trial image buttons. On Load
 * it styles itself through Decorate, hides the continue button when TrialManager reports the limit
 * reached, and shows the recorded count. Continuing consumes one recorded action and then calls
 * the handler the caller passed in, passing null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace YoutubeGrabber.Trial
{
    public class TrialChoice : CommonForm
    {
        private System.ComponentModel.IContainer components;

        public TrialChoice(Action<object> continueTrialHandler)
        {
            components = null;
            EventHandler DlgLoadHandler = null;
            this.InitializeComponent();
            // The work is attached to the Load event so that the count is read when the form is
            // shown rather than when it is constructed.
            if (DlgLoadHandler == null) DlgLoadHandler = delegate(object sender, EventArgs e)
            {
                this.Decorate(this);
                TrialManager manager = new TrialManager();
                // With zero or fewer recorded actions left, the continue option disappears,
                // leaving only buying or entering a code.
                if (manager.IsActionsLimitReached())
                {
                    this.continueTrialButton.Visible = false;
                }
                // The label shows the stored count as is; for example, a fresh trial of 3 shows "2
                // downloads left" after one continue.
                int currentActionsCount = manager.GetRecordedActionsCount();
                downloadsRemainingLabel.Text = currentActionsCount + " downloads left";
            };
            Load += DlgLoadHandler;
            // Load runs only once the form is shown, so the handler is in place before any click
            // can reach it.
            ContinueTrialHandler = continueTrialHandler;
        }



        private void ContinueTrialClickHandler(object sender, EventArgs e)
        {
            // The decrement is saved before the callback runs, so the count is already lower if
            // the handler reopens this form.
            new TrialManager().DecrementAction();
            this.ContinueTrialHandler(null);
        }

        private void EnterCodeClickHandler(object sender, EventArgs e)
        {
            TrialManager.EnterCode();
        }

        private void BuyClickHandler(object sender, EventArgs e)
        {
            TrialManager.Buy();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialChoice));
            this.buyButton = new System.Windows.Forms.PictureBox();
            this.enterCodeButton = new System.Windows.Forms.PictureBox();
            this.continueTrialButton = new System.Windows.Forms.PictureBox();
            this.downloadsRemainingLabel = new System.Windows.Forms.Label();
            this.labelNotice = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.buyButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterCodeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.continueTrialButton)).BeginInit();
            this.SuspendLayout();
            // 
            // buyButton
            // 
            resources.ApplyResources(this.buyButton, "buyButton");
            this.buyButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buyButton.Name = "buyButton";
            this.buyButton.TabStop = false;
            this.buyButton.Click += new System.EventHandler(this.BuyClickHandler);
            // 
            // enterCodeButton
            // 
            resources.ApplyResources(this.enterCodeButton, "enterCodeButton");
            this.enterCodeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.enterCodeButton.Name = "enterCodeButton";
            this.enterCodeButton.TabStop = false;
            this.enterCodeButton.Click += new System.EventHandler(this.EnterCodeClickHandler);
            // 
            // continueTrialButton
            // 
            resources.ApplyResources(this.continueTrialButton, "continueTrialButton");
            this.continueTrialButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.continueTrialButton.Name = "continueTrialButton";
            this.continueTrialButton.TabStop = false;
            this.continueTrialButton.Click += new System.EventHandler(this.ContinueTrialClickHandler);
            // 
            // downloadsRemainingLabel
            // 
            resources.ApplyResources(this.downloadsRemainingLabel, "downloadsRemainingLabel");
            this.downloadsRemainingLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.downloadsRemainingLabel.Name = "downloadsRemainingLabel";
            // 
            // labelNotice
            // 
            resources.ApplyResources(this.labelNotice, "labelNotice");
            this.labelNotice.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelNotice.Name = "labelNotice";
            // 
            // TrialChoice
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.labelNotice);
            this.Controls.Add(this.downloadsRemainingLabel);
            this.Controls.Add(this.continueTrialButton);
            this.Controls.Add(this.enterCodeButton);
            this.Controls.Add(this.buyButton);
            this.Name = "TrialChoice";
            ((System.ComponentModel.ISupportInitialize)(this.buyButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterCodeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.continueTrialButton)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private PictureBox buyButton;
        private PictureBox enterCodeButton;
        private PictureBox continueTrialButton;
        private Label downloadsRemainingLabel;
        private Label labelNotice;



        /// <summary>
        /// Invoked with null by the continue button; it must be set, because the click handler
        /// calls it without checking.
        /// </summary>
        public Action<object> ContinueTrialHandler { get; set; }
    }
}
