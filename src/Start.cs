/*
 * Holds the start screen where the user enters a page URL, picks an output format, a resolution
 * and a destination folder, then starts a download. The constructor wires the handlers, and the
 * Load handler fills the format list, reads saved settings and applies them along with the saved
 * language. The resolution list is rebuilt from the selected format each time the format changes,
 * so any code that sets a format index resets the resolution choice too. The start click checks
 * the inputs, then builds a download form at once when activated, or passes that builder to a
 * trial choice form otherwise. Settings are written back when the hosting form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Globalization;
using System.Xml.Serialization;
using System.Threading;
using System.Diagnostics;
using ClipExtractor.Business;
using ClipExtractor.Business.Multimedia;
using ClipExtractor.Business.Controls;
using ClipExtractor.Business.Controls.InputBox;
using ClipExtractor.Business.Taf;
using ClipExtractor.Business.Tools;
using ClipExtractor.Shared.Utilities;

namespace YoutubeGrabber
{
	/// <summary>
	/// Form whose combo contents, folder box and one-shot file name are the state read when a
	/// download is started.
	/// </summary>
	public class Start : CommonForm
	{
		/// <summary>
		/// Set whenever the folder text box is filled by code or by browsing.
		/// </summary>
		private string currentPath;
		/// <summary>
		/// Null until settings are read, or when none were returned; SaveDefaultSettings creates a
		/// fresh instance in that case.
		/// </summary>
		private DefaultSettings dSettings;
        private LinkLabel tellFriendsLink;
        private LinkLabel buyLink;
        private TextBox url;
        private Label urlLink;
        private Label urlExplainLink;
        private ComboBox formatCombo;
        private Label formatLink;
        private Label destinationLink;
        private PictureBox startPicture;
        private TextBox textBoxFolder;
        private Button buttonBrowse;
        private ComboBox comboBoxResolution;
        private Label labelSize;
        private LinkLabel linkLabelSupportedSites;
        private LinkLabel linkLabelUpgrade;
        private LanguageBar languageBarStart;
        private LinkLabel linkLabelSetFileName;
        private Label labelBuildNo;
        private CheckBox checkBoxHd;
        private LinkLabel linkLabelTutorial;
        private BlinkableLinkLabel linkLabelUpdates;
        private BlinkableLinkLabel enterCodeLinkLabel;
		/// <summary>
		/// Custom name for the next download only: empty means none was chosen, and it is cleared
		/// again once a download form has been built.
		/// </summary>
		private string destinationFileName = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Start(string url)
		{
			InitializeComponent();
            DisableUpgradeLink();
            HideHdCheckbox();

            // An empty argument, which the parameterless constructor passes, means the address is
            // taken from the active Internet Explorer window instead.
            if (url == "")
                this.url.Text = IEutilities.GetActiveIEUrl();
            else
                this.url.Text = url;

            buttonBrowse.Click += new EventHandler(ButtonBrowseClickHandler);
            formatCombo.SelectedIndexChanged += new EventHandler(FormatChangedHandler);
            ParentChanged += new EventHandler(Start_ParentChanged);
            FormsContainer.Instance.UpdatesFound += new EventHandler(UpdatesFoundHandler);
            SetupControlsDependingOnBuildType();
		}

        private void SetupControlsDependingOnBuildType()
        {
            // Exactly one pair of links stays visible: tell-a-friend and updates for activated
            // copies, buy and enter-code for trial copies.
            if (!YoutubeGrabber.Trial.TrialManager.IsActivated)
            {
                tellFriendsLink.Visible = false;
                linkLabelUpdates.Visible = false;
            }
            else
            {
                buyLink.Visible = false;
                enterCodeLinkLabel.Visible = false;
            }
        }

        private void Start_ParentChanged(object sender, EventArgs e)
        {
            // ParentForm is only available once the control sits inside a form, so closing is
            // hooked here rather than in the constructor.
            if (ParentForm != null)
                ParentForm.FormClosing += new FormClosingEventHandler(ParentFormFormClosingHandler);
        }

        private void ParentFormFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            SaveDefaultSettings();
        }

        public Start() : this("")
		{
		}

        private void FormatChangedHandler(object sender, EventArgs e)
        {
            comboBoxResolution.Items.Clear();
            // The resolution list depends on the format position: 7 gets the 3gp list, 8 and 9 get
            // only the first entry of the default list, 3, 5 and 6 get the WP7 list with its last
            // entry selected, and every other index gets the HD list with the first entry
            // selected.
            if (formatCombo.SelectedIndex == 7)
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.Instance3gp.ToArray());
                comboBoxResolution.SelectedIndex = 0;
            }
            else if (formatCombo.SelectedIndex == 8 || formatCombo.SelectedIndex == 9)
            {
                comboBoxResolution.Items.Add(ResolutionCollection.Instance[0]);
                comboBoxResolution.SelectedIndex = 0;
            }
            else if (formatCombo.SelectedIndex == 5 || formatCombo.SelectedIndex == 6 || formatCombo.SelectedIndex == 3) //wp7
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.InstanceWP7.ToArray());
                comboBoxResolution.SelectedIndex = comboBoxResolution.Items.Count - 1;
            }
            else
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.InstanceHD.ToArray());
                comboBoxResolution.SelectedIndex = 0;
            }
        }

		private void ButtonBrowseClickHandler(object sender, EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();

			// Starts the dialog at the folder currently typed in the box.
			dialog.SelectedPath = textBoxFolder.Text;

			try
			{
				if(dialog.ShowDialog() == DialogResult.OK)
				{
					currentPath = dialog.SelectedPath;
					textBoxFolder.Text = currentPath;
				}
			}
			catch (Exception ex)
			{
                // On a dialog failure the message is shown and the box falls back to the Personal
                // (My Documents) folder.
                GMessageBox.ShowExclamation(ex.Message);
				SetFilePathInTextBox();
			}
			dialog.Dispose();
		}

        /// <summary>
        /// Formats must be populated before the saved settings are applied, because
        /// SetDownloadDefaults selects indexes inside the format combo.
        /// </summary>
        private void Start_Load(object sender, System.EventArgs e)
		{
			Decorate(this);

			// populate combos
            PopulateFormats();

			// set downloads path to my documents
            ReadDefaultSettings();
            SetDownloadDefaults();
            SetBuildNumber();
		}

        private void SetBuildNumber()
        {
            // Shows the version of the assembly defining this form's runtime type.
            labelBuildNo.Text = "Build: "+this.GetType().Assembly.GetName().Version.ToString();
        }

        private void PopulateFormats()
        {
            formatCombo.Items.Clear();

            Format[] formats = FormatCollection.Instance.ToArray();
            formatCombo.Items.AddRange(formats);
            // Selecting index 0 raises FormatChangedHandler, which fills the resolution combo for
            // the first format.
            formatCombo.SelectedIndex = 0;
        }

        private void ReadDefaultSettings()
        {
            dSettings = XmlUtilities.GetDefaultSettings();
        }

        private void SaveDefaultSettings()
        {
            if (dSettings == null)
                dSettings = new DefaultSettings();

            dSettings.DownloadQualityIndex = comboBoxResolution.SelectedIndex;
            // The folder the box shows is stored, typed by hand or browsed.
            dSettings.DownloadSaveInPath = textBoxFolder.Text;
            dSettings.DownloadVideoFormatIndex = formatCombo.SelectedIndex;
            // Stores the culture name of the UI thread, which ChangeLanguage is expected to have
            // set.
            dSettings.Culture = Thread.CurrentThread.CurrentUICulture.Name;

            XmlUtilities.SaveDefaultSettings(dSettings);
        }

        private void SetDownloadDefaults()
        {
            CultureInfo ci;
            if (dSettings != null)
            {
                ci = new CultureInfo(dSettings.Culture);

                // A saved index beyond the current list, for example 12 when only 10 formats
                // exist, falls back to 0 instead of throwing.
                if (dSettings.DownloadVideoFormatIndex > formatCombo.Items.Count - 1)
                    dSettings.DownloadVideoFormatIndex = 0;

                // Setting the format first refills the resolution combo, so the quality bound
                // check below uses the resolution count of that format: with format 7 and a saved
                // quality of 5 against a shorter 3gp list, quality becomes 0.
                formatCombo.SelectedIndex = dSettings.DownloadVideoFormatIndex;
                SetFilePathInTextBox(dSettings.DownloadSaveInPath);

                if (dSettings.DownloadQualityIndex > comboBoxResolution.Items.Count - 1)
                    dSettings.DownloadQualityIndex = 0;

                comboBoxResolution.SelectedIndex = dSettings.DownloadQualityIndex;
            }
            else
            {
                ci = CultureInfo.InstalledUICulture;
                SetFilePathInTextBox();
                formatCombo.SelectedIndex = 0;
            }

            // Runs in both branches, so the language is always applied after the combos are set;
            // the handler keeps the selections made here.
            LanguageSelectedHandler(ci);
        }

        private void SetFilePathInTextBox()
        {
            SetFilePathInTextBox(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        }

        private void SetFilePathInTextBox(string path)
        {
            textBoxFolder.Text = path;
            // currentPath mirrors the text box at this point. Validation and saving read the text
            // box itself.
            currentPath = textBoxFolder.Text;
        }

        private Format GetSelectedFormat()
        {
            if (formatCombo.SelectedIndex == -1)
                return null;

            return ((Format)formatCombo.Items[formatCombo.SelectedIndex]);
        }

        private void StartPicture_Click(object sender, EventArgs e)
		{
            string folder = textBoxFolder.Text;
            Format format = GetSelectedFormat();

            if (string.Empty == url.Text)
            {
                Blink(urlLink);
                return;
            }
            // Rejects a folder that is empty or does not exist on disk; the label blinks instead
            // of a message being shown.
            if (folder == string.Empty || !Directory.Exists(folder))
            {
                Blink(destinationLink);
                return;
            }
            if (format == null)
            {
                MessageBox.Show(ResourceDispatcher.Current.GetResourceValue("SelectCorrectFormatMessage"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Folder and format are captured at click time, but the URL text, resolution and HD
            // checkbox are read only when the builder runs, which for trial copies happens later,
            // from the trial choice form.
            Action<object> buildForm = (state) =>
                {
                    FormsContainer.Instance.Add("download",
                        new Download(CheckForHttps(url.Text), format, GetResolution(), folder, destinationFileName, checkBoxHd.Checked));
                    // Cleared so a custom name applies to this one download only.
                    destinationFileName = "";
                };

            if (YoutubeGrabber.Trial.TrialManager.IsActivated)
                buildForm(null);
            else
                FormsContainer.Instance.Add("trialChoice", new YoutubeGrabber.Trial.TrialChoice(buildForm));
		}

        private string CheckForHttps(string url)
        {
            if (url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
                url = "http://" + url.Remove(0, 8);

            return url;
        }

        private Resolution GetResolution()
        {
            // Returns null when the combo has no selection.
            if (comboBoxResolution.SelectedIndex == -1)
                return null;

            return ((Resolution)comboBoxResolution.Items[comboBoxResolution.SelectedIndex]);
        }

        private void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new TafManager().OpenTafLink();
        }

        private void linkLabelSupportedSites_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinksMaster.OpenLink(LinksMaster.LinkTypes.SupportedSites);
        }

        private void DisableUpgradeLink()
        { 
            linkLabelUpgrade.Visible = false;
        }

        private void HideHdCheckbox()
        {
        }


        private void UpgradeClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(ConfigurationManager.AppSettings["upgradePage"]);
        }

        private void LanguageSelectedHandler(CultureInfo ci)
        {
            ChangeLanguage(ci);

            // PopulateFormats resets the format to index 0, which rebuilds the resolution list, so
            // both indexes are saved first. The format is restored before the resolution because
            // restoring the format rebuilds the resolution list again.
            int tmpFormatIndex = formatCombo.SelectedIndex;
            int tmpResolutionIndex = comboBoxResolution.SelectedIndex;
            PopulateFormats();
            formatCombo.SelectedIndex = tmpFormatIndex;
            comboBoxResolution.SelectedIndex = tmpResolutionIndex;
            SetBuildNumber();
        }

        private void SetFileNameLinkClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InputBoxResult res = InputBox.Show(ResourceDispatcher.Current.GetResourceValue("ProvideFileName"),
                ResourceDispatcher.Current.GetResourceValue("ProvideFileNameTitle"),
                destinationFileName,
                SetFileNameBoxValidatingHandler);

            // A cancelled box leaves the previous name untouched; an accepted one is stored as
            // typed, untrimmed.
            if (res.OK)
                destinationFileName = res.Text;
        }

        private void SetFileNameBoxValidatingHandler(object sender, InputBoxValidatingArgs e)
        {
            // Whitespace-only input is rejected and the box stays open with the Required message.
            if (e.Text.Trim().Length == 0)
            {
                e.Cancel = true;
                e.Message = ResourceDispatcher.Current.GetResourceValue("Required");
            }
        }

        private void TutorialClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string tutorialLink = ConfigurationManager.AppSettings["tutorialLink"];

            // Does nothing when the setting is missing or empty.
            if (!string.IsNullOrEmpty(tutorialLink))
                Process.Start(tutorialLink);
        }


        private void UpdatesFoundHandler(object sender, EventArgs e)
        {
            // BeginInvoke queues the label change onto the form's own thread, so it works
            // whichever thread raises the event.
            this.BeginInvoke(new EventHandler(BlinkUpdatesLink));
        }

        private void BlinkUpdatesLink(object sender, EventArgs e)
        {
            linkLabelUpdates.Text = "Updates available"; 
        }

        private void CheckForUpdatesClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A false result from RunUpdater is reported to the user; nothing else changes.
            if (!new YoutubeGrabber.Updates.UpdatesManager().RunUpdater())
                GMessageBox.ShowExclamation("Unable to launch Updater. Try re-installing the program.");
        }

        private void BuyClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            YoutubeGrabber.Trial.TrialManager.Buy();
        }

        private void EnterCodeClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            YoutubeGrabber.Trial.TrialManager.EnterCode();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Start));
            this.linkLabelUpdates = new ClipExtractor.Business.Controls.BlinkableLinkLabel();
            this.linkLabelTutorial = new System.Windows.Forms.LinkLabel();
            this.checkBoxHd = new System.Windows.Forms.CheckBox();
            this.labelBuildNo = new System.Windows.Forms.Label();
            this.linkLabelSetFileName = new System.Windows.Forms.LinkLabel();
            this.languageBarStart = new ClipExtractor.Business.Controls.LanguageBar();
            this.linkLabelUpgrade = new System.Windows.Forms.LinkLabel();
            this.linkLabelSupportedSites = new System.Windows.Forms.LinkLabel();
            this.labelSize = new System.Windows.Forms.Label();
            this.comboBoxResolution = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.startPicture = new System.Windows.Forms.PictureBox();
            this.destinationLink = new System.Windows.Forms.Label();
            this.formatLink = new System.Windows.Forms.Label();
            this.formatCombo = new System.Windows.Forms.ComboBox();
            this.urlExplainLink = new System.Windows.Forms.Label();
            this.urlLink = new System.Windows.Forms.Label();
            this.url = new System.Windows.Forms.TextBox();
            this.buyLink = new System.Windows.Forms.LinkLabel();
            this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
            this.enterCodeLinkLabel = new ClipExtractor.Business.Controls.BlinkableLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.startPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLabelUpdates
            // 
            resources.ApplyResources(this.linkLabelUpdates, "linkLabelUpdates");
            this.linkLabelUpdates.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelUpdates.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelUpdates.Name = "linkLabelUpdates";
            this.linkLabelUpdates.TabStop = true;
            this.linkLabelUpdates.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelUpdates.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CheckForUpdatesClickHandler);
            // 
            // linkLabelTutorial
            // 
            resources.ApplyResources(this.linkLabelTutorial, "linkLabelTutorial");
            this.linkLabelTutorial.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelTutorial.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelTutorial.Name = "linkLabelTutorial";
            this.linkLabelTutorial.TabStop = true;
            this.linkLabelTutorial.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelTutorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TutorialClickHandler);
            // 
            // checkBoxHd
            // 
            resources.ApplyResources(this.checkBoxHd, "checkBoxHd");
            this.checkBoxHd.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxHd.ForeColor = System.Drawing.Color.White;
            this.checkBoxHd.Name = "checkBoxHd";
            this.checkBoxHd.UseVisualStyleBackColor = false;
            // 
            // labelBuildNo
            // 
            resources.ApplyResources(this.labelBuildNo, "labelBuildNo");
            this.labelBuildNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.labelBuildNo.Name = "labelBuildNo";
            // 
            // linkLabelSetFileName
            // 
            resources.ApplyResources(this.linkLabelSetFileName, "linkLabelSetFileName");
            this.linkLabelSetFileName.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelSetFileName.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelSetFileName.Name = "linkLabelSetFileName";
            this.linkLabelSetFileName.TabStop = true;
            this.linkLabelSetFileName.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelSetFileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetFileNameLinkClickHandler);
            // 
            // languageBarStart
            // 
            resources.ApplyResources(this.languageBarStart, "languageBarStart");
            this.languageBarStart.BackColor = System.Drawing.Color.Transparent;
            this.languageBarStart.Name = "languageBarStart";
            this.languageBarStart.LanguageSelected += new ClipExtractor.Business.Controls.LanguageSelectionHandler(this.LanguageSelectedHandler);
            // 
            // linkLabelUpgrade
            // 
            resources.ApplyResources(this.linkLabelUpgrade, "linkLabelUpgrade");
            this.linkLabelUpgrade.ActiveLinkColor = System.Drawing.Color.Maroon;
            this.linkLabelUpgrade.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelUpgrade.ForeColor = System.Drawing.Color.Black;
            this.linkLabelUpgrade.LinkColor = System.Drawing.Color.White;
            this.linkLabelUpgrade.Name = "linkLabelUpgrade";
            this.linkLabelUpgrade.TabStop = true;
            this.linkLabelUpgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.UpgradeClickHandler);
            // 
            // linkLabelSupportedSites
            // 
            resources.ApplyResources(this.linkLabelSupportedSites, "linkLabelSupportedSites");
            this.linkLabelSupportedSites.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelSupportedSites.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelSupportedSites.Name = "linkLabelSupportedSites";
            this.linkLabelSupportedSites.TabStop = true;
            this.linkLabelSupportedSites.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(30)))));
            this.linkLabelSupportedSites.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSupportedSites_LinkClicked);
            // 
            // labelSize
            // 
            resources.ApplyResources(this.labelSize, "labelSize");
            this.labelSize.BackColor = System.Drawing.Color.Transparent;
            this.labelSize.ForeColor = System.Drawing.Color.White;
            this.labelSize.Name = "labelSize";
            // 
            // comboBoxResolution
            // 
            resources.ApplyResources(this.comboBoxResolution, "comboBoxResolution");
            this.comboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResolution.FormattingEnabled = true;
            this.comboBoxResolution.Name = "comboBoxResolution";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // textBoxFolder
            // 
            resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
            this.textBoxFolder.Name = "textBoxFolder";
            // 
            // startPicture
            // 
            resources.ApplyResources(this.startPicture, "startPicture");
            this.startPicture.BackColor = System.Drawing.Color.Transparent;
            this.startPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startPicture.Image = global::YoutubeGrabber.Properties.Resources.start_download;
            this.startPicture.Name = "startPicture";
            this.startPicture.TabStop = false;
            this.startPicture.Click += new System.EventHandler(this.StartPicture_Click);
            // 
            // destinationLink
            // 
            resources.ApplyResources(this.destinationLink, "destinationLink");
            this.destinationLink.BackColor = System.Drawing.Color.Transparent;
            this.destinationLink.ForeColor = System.Drawing.Color.White;
            this.destinationLink.Name = "destinationLink";
            // 
            // formatLink
            // 
            resources.ApplyResources(this.formatLink, "formatLink");
            this.formatLink.BackColor = System.Drawing.Color.Transparent;
            this.formatLink.ForeColor = System.Drawing.Color.White;
            this.formatLink.Name = "formatLink";
            // 
            // formatCombo
            // 
            resources.ApplyResources(this.formatCombo, "formatCombo");
            this.formatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatCombo.FormattingEnabled = true;
            this.formatCombo.Name = "formatCombo";
            // 
            // urlExplainLink
            // 
            resources.ApplyResources(this.urlExplainLink, "urlExplainLink");
            this.urlExplainLink.BackColor = System.Drawing.Color.Transparent;
            this.urlExplainLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.urlExplainLink.Name = "urlExplainLink";
            // 
            // urlLink
            // 
            resources.ApplyResources(this.urlLink, "urlLink");
            this.urlLink.BackColor = System.Drawing.Color.Transparent;
            this.urlLink.ForeColor = System.Drawing.Color.White;
            this.urlLink.Name = "urlLink";
            // 
            // url
            // 
            resources.ApplyResources(this.url, "url");
            this.url.Name = "url";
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
            // tellFriendsLink
            // 
            resources.ApplyResources(this.tellFriendsLink, "tellFriendsLink");
            this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
            this.tellFriendsLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
            this.tellFriendsLink.Name = "tellFriendsLink";
            this.tellFriendsLink.TabStop = true;
            this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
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
            // Start
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.enterCodeLinkLabel);
            this.Controls.Add(this.linkLabelUpdates);
            this.Controls.Add(this.linkLabelTutorial);
            this.Controls.Add(this.checkBoxHd);
            this.Controls.Add(this.labelBuildNo);
            this.Controls.Add(this.linkLabelSetFileName);
            this.Controls.Add(this.languageBarStart);
            this.Controls.Add(this.linkLabelUpgrade);
            this.Controls.Add(this.linkLabelSupportedSites);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.comboBoxResolution);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.startPicture);
            this.Controls.Add(this.destinationLink);
            this.Controls.Add(this.formatLink);
            this.Controls.Add(this.formatCombo);
            this.Controls.Add(this.urlExplainLink);
            this.Controls.Add(this.urlLink);
            this.Controls.Add(this.url);
            this.Controls.Add(this.buyLink);
            this.Controls.Add(this.tellFriendsLink);
            this.Name = "Start";
            this.Load += new System.EventHandler(this.Start_Load);
            ((System.ComponentModel.ISupportInitialize)(this.startPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
