/*
 * Shows a window that lists the given resolutions as radio buttons and records which one the user
 * picks. The constructor builds the designer controls, adds one radio button per resolution to the
 * panel, then wires the OK button. Each radio button carries its resolution in Tag. Checking one
 * sets a flag and copies that value into Selection. OK closes the form only after some button has
 * been checked; otherwise it shows an exclamation message, so Selection is meaningful once the
 * form has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resolution = MovieFinder.ExtendedFinder.Resolution;
using ClipExtractor.Business.Controls;

namespace YoutubeGrabber
{
    public class ResolutionSelectorPopup : Form
    {
        /// <summary>
        /// Stays false until any radio button raises CheckedChanged and is not reset afterwards, so
        /// once it is set, OK always closes the form.
        /// </summary>
        private bool selectionDone = false;
        private Resolution selection;
        public ResolutionSelectorPopup(Resolution[] availableResolutions)
        {
            // InitializeComponent has to run first because FillInResolutionsList adds controls to
            // panelRadio, which it creates.
            InitializeComponent();
            FillInResolutionsList(availableResolutions);
            buttonOk.Click += new EventHandler(OkClickHandler);
        }
        
        private void OkClickHandler(object sender, EventArgs e)
        {
            if (this.selectionDone)
            {
                this.Close();
            }
            else
            {
                GMessageBox.ShowExclamation("Please make your selection");
            }
        }

        private void FillInResolutionsList(Resolution[] availableResolutions)
        {
            // Buttons stack vertically 30 pixels apart inside the panel, starting at (30, 30), so
            // the third resolution lands at top 90. With an empty array the panel stays empty, and
            // OK keeps showing the message because the flag is never set.
            int top = 30, left = 30;
            foreach (Resolution resolution in availableResolutions)
            {
                RadioButton rb = new RadioButton();
                // Tag holds the enum value so the CheckedChanged handler can recover it from the
                // sender without any lookup.
                rb.Tag = resolution;
                rb.Top = top;
                rb.Left = left;
                rb.Width = 200;
                rb.Text = GetResolutionDisplayText(resolution);
                rb.CheckedChanged += new EventHandler(RadioButtonCheckedChangedHandler);
                panelRadio.Controls.Add(rb);
                top += 30;
            }
        }

        /// <summary>
        /// Runs on every change of any radio button's Checked state, both on and off, and each time
        /// it overwrites Selection with the sender's Tag.
        /// </summary>
        private void RadioButtonCheckedChangedHandler(object sender, EventArgs e)
        {
            this.selectionDone = true;
            this.Selection = (Resolution)(sender as RadioButton).Tag;
        }

        /// <summary>
        /// Maps each known enum value to a width x height label; any other value shows as Unknown.
        /// </summary>
        private string GetResolutionDisplayText(Resolution resolution)
        {
            switch (resolution)
            {
                case Resolution.HD:
                    return "1280 x 720 (HD)";
                case Resolution.Resolution_1080p:
                    return "1920 x 1080 (Full HD)";
                case Resolution.Resolution_144:
                    return "400 x 226";
                case Resolution.Resolution_360:
                    return "640 x 360";
                case Resolution.Resolution_480:
                    return "854 x 480";
                default:
                    return "Unknown";
            }
        }
        /// <summary>
        /// Set from the radio handler; if no button was ever checked, it keeps the default enum
        /// value.
        /// </summary>
        public Resolution Selection
        {
            get { return selection; }
            set { selection = value; }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent, so the child controls are
            // released through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panelRadio = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(268, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please select an HQ resolution to download";
            // 
            // panelRadio
            // 
            this.panelRadio.Location = new System.Drawing.Point(6, 45);
            this.panelRadio.Name = "panelRadio";
            this.panelRadio.Size = new System.Drawing.Size(275, 186);
            this.panelRadio.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(109, 237);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // ResolutionSelectorPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 273);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.panelRadio);
            this.Controls.Add(this.label1);
            this.Name = "ResolutionSelectorPopup";
            this.Text = "Resolution selector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private Label label1;
        private Panel panelRadio;
        private Button buttonOk;
        private System.ComponentModel.IContainer components = null;
    }
}
