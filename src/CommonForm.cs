/*
 * Base user control that gives derived screens a shared skin. Decorate adds a full-size background
 * picture and moves selected child controls onto it, and Blink flashes one control's text colour
 * through repeated timer ticks. ChangeLanguage reapplies localized resources to the controls.
 * ChangeLanguage reads the background field, so a derived control must call Decorate before it.
 * Blink and its Tick handler share the single timer field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ClipExtractor.Business.Controls;
using ClipExtractor.Business.Tools;

namespace YoutubeGrabber
{
    public class CommonForm : UserControl
    {
        /// <summary>
        /// A new one is created by each AddBackground call; after Decorate it is the parent of the
        /// moved controls.
        /// </summary>
        private PictureBox background;

        /// <summary>
        /// Non-null only while a blink is running; it is cleared when the run ends.
        /// </summary>
        private BlinkTimer timer;

        protected void Decorate(Control where)
        {
            AddBackground();
            // Membership is tested with the exact runtime type, so a control derived from a listed
            // type is moved only if its own type is listed too.
            List<Type> decoratedTypeList = new List<Type>();
            decoratedTypeList.Add(typeof(Label));
            decoratedTypeList.Add(typeof(LinkLabel));
            decoratedTypeList.Add(typeof(PictureBox));
            decoratedTypeList.Add(typeof(GroupBox));
            decoratedTypeList.Add(typeof(Button));
            decoratedTypeList.Add(typeof(RadioButton));
            decoratedTypeList.Add(typeof(CheckBox));
            decoratedTypeList.Add(typeof(BlinkableLinkLabel));
            // The moves wait until the loop ends because setting Parent takes the control out of
            // where.Controls, which would change the collection while it is being enumerated.
            List<Control> controlsToMove = new List<Control>();
            foreach (Control c in where.Controls)
            {
                if (c == background) continue;
                if (decoratedTypeList.Contains(c.GetType())) controlsToMove.Add(c);
            }
            foreach (Control c in controlsToMove)
            {
                // A Tag of "NotDecorate" keeps the control's own BackColor, but the control is
                // still moved onto the background.
                if (c.Tag == null || c.Tag.ToString() != "NotDecorate")
                {
                    c.BackColor = Color.Transparent;
                }
                c.Parent = background;
            }
        }

        public void Blink(Control control)
        {
            // Only one blink runs at a time; a call made while one is running is ignored, even
            // when it is for another control.
            if (timer != null) return;
            timer = new BlinkTimer(control);
            timer.Interval = 100;
            timer.Tick += new EventHandler(BlinkTimer_Tick);
            timer.Start();    
        }

        void BlinkTimer_Tick(object sender, EventArgs e)
        {
            timer.BlinkCount++;
            // With a BlinkCountMax of 4, ticks 1 to 4 toggle the colour. Tick 5 restores OwnColor
            // and clears timer so that Blink can start again.
            if (timer.BlinkCount > timer.BlinkCountMax)
            {
                timer.Stop();
                timer.Control.ForeColor = timer.OwnColor;
                timer = null;
            }
            else
            {
                // A control showing BlinkColor goes back to OwnColor, and any other colour
                // switches to BlinkColor.
                timer.Control.ForeColor = timer.Control.ForeColor == timer.BlinkColor ? timer.OwnColor : timer.BlinkColor;
            }
        }

        private void AddBackground()
        {
            background = new PictureBox();
            background.Image = YoutubeGrabber.Properties.Resources.background;
            background.Location = new Point(0, 0);
            background.Name = "background";
            background.Size = new Size(308, 468);
            background.TabIndex = 0;
            background.TabStop = false;
            // It is added to this control, not to the control passed to Decorate.
            Controls.Add(background);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CommonForm
            // 
            this.Name = "CommonForm";
            this.ResumeLayout(false);

        }

        protected void ChangeLanguage(CultureInfo culture)
        {
            // The UI culture is set first because ApplyResources without a culture argument
            // resolves values with the current UI culture.
            Thread.CurrentThread.CurrentUICulture = culture;
            ResourceDispatcher.Current.Culture = culture;

            System.ComponentModel.ComponentResourceManager res =
                new System.ComponentModel.ComponentResourceManager(GetType());

            // Direct children and the controls that Decorate moved onto background are both
            // visited, one level deep only; nested children keep their old text.
            foreach (Control control in Controls)
            {
                res.ApplyResources(control, control.Name);
            }

            foreach (Control control in background.Controls)
            {
                res.ApplyResources(control, control.Name);
            }
        }
    }
}
