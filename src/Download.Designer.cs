namespace YoutubeGrabber
{
	partial class Download
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Download));
			this.reasonsLink = new System.Windows.Forms.LinkLabel();
			this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
			this.progressImage = new System.Windows.Forms.PictureBox();
			this.movieNameLink = new System.Windows.Forms.Label();
			this.sizeLink = new System.Windows.Forms.Label();
			this.timeLink = new System.Windows.Forms.Label();
			this.descriptionLink = new System.Windows.Forms.Label();
			this.sizeValue = new System.Windows.Forms.Label();
			this.percentLabel = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.zeroLink = new System.Windows.Forms.Label();
			this.handredLink = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelRemaining = new System.Windows.Forms.Label();
			this.linkLabelCancel = new System.Windows.Forms.LinkLabel();
			this.technicalBrowser = new MovieFinder.ExtendedSolutions.YouTubeDecryptor.VideoBrowser();
			((System.ComponentModel.ISupportInitialize)(this.progressImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// reasonsLink
			// 
			resources.ApplyResources(this.reasonsLink, "reasonsLink");
			this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
			this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
			this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.reasonsLink.LinkColor = System.Drawing.Color.White;
			this.reasonsLink.Name = "reasonsLink";
			this.reasonsLink.TabStop = true;
			// 
			// tellFriendsLink
			// 
			resources.ApplyResources(this.tellFriendsLink, "tellFriendsLink");
			this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
			this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
			this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
			this.tellFriendsLink.Name = "tellFriendsLink";
			this.tellFriendsLink.TabStop = true;
			this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
			// 
			// progressImage
			// 
			this.progressImage.Image = global::YoutubeGrabber.Properties.Resources.progress;
			resources.ApplyResources(this.progressImage, "progressImage");
			this.progressImage.Name = "progressImage";
			this.progressImage.TabStop = false;
			// 
			// movieNameLink
			// 
			resources.ApplyResources(this.movieNameLink, "movieNameLink");
			this.movieNameLink.BackColor = System.Drawing.Color.Transparent;
			this.movieNameLink.ForeColor = System.Drawing.Color.LightGray;
			this.movieNameLink.Name = "movieNameLink";
			// 
			// sizeLink
			// 
			resources.ApplyResources(this.sizeLink, "sizeLink");
			this.sizeLink.BackColor = System.Drawing.Color.Transparent;
			this.sizeLink.ForeColor = System.Drawing.Color.LightGray;
			this.sizeLink.Name = "sizeLink";
			// 
			// timeLink
			// 
			resources.ApplyResources(this.timeLink, "timeLink");
			this.timeLink.BackColor = System.Drawing.Color.Transparent;
			this.timeLink.ForeColor = System.Drawing.Color.LightGray;
			this.timeLink.Name = "timeLink";
			// 
			// descriptionLink
			// 
			resources.ApplyResources(this.descriptionLink, "descriptionLink");
			this.descriptionLink.BackColor = System.Drawing.Color.Transparent;
			this.descriptionLink.ForeColor = System.Drawing.Color.LightGray;
			this.descriptionLink.Name = "descriptionLink";
			// 
			// sizeValue
			// 
			resources.ApplyResources(this.sizeValue, "sizeValue");
			this.sizeValue.BackColor = System.Drawing.Color.Transparent;
			this.sizeValue.ForeColor = System.Drawing.Color.White;
			this.sizeValue.Name = "sizeValue";
			// 
			// percentLabel
			// 
			this.percentLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.percentLabel, "percentLabel");
			this.percentLabel.ForeColor = System.Drawing.Color.White;
			this.percentLabel.Name = "percentLabel";
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Tag = "NotDecorate";
			// 
			// zeroLink
			// 
			resources.ApplyResources(this.zeroLink, "zeroLink");
			this.zeroLink.BackColor = System.Drawing.Color.Transparent;
			this.zeroLink.ForeColor = System.Drawing.Color.White;
			this.zeroLink.Name = "zeroLink";
			// 
			// handredLink
			// 
			resources.ApplyResources(this.handredLink, "handredLink");
			this.handredLink.BackColor = System.Drawing.Color.Transparent;
			this.handredLink.ForeColor = System.Drawing.Color.White;
			this.handredLink.Name = "handredLink";
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.ForeColor = System.Drawing.Color.White;
			this.labelName.Name = "labelName";
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.ForeColor = System.Drawing.Color.White;
			this.labelDescription.Name = "labelDescription";
			// 
			// labelRemaining
			// 
			resources.ApplyResources(this.labelRemaining, "labelRemaining");
			this.labelRemaining.ForeColor = System.Drawing.Color.White;
			this.labelRemaining.Name = "labelRemaining";
			// 
			// linkLabelCancel
			// 
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			this.linkLabelCancel.LinkColor = System.Drawing.Color.Red;
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.TabStop = true;
			this.linkLabelCancel.VisitedLinkColor = System.Drawing.Color.Red;
			this.linkLabelCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CancelClickHandler);
			// 
			// technicalBrowser
			// 
			this.technicalBrowser.BestUrl = null;
			this.technicalBrowser.EventBoundMovie = null;
			resources.ApplyResources(this.technicalBrowser, "technicalBrowser");
			((System.Windows.Forms.Control)(this.technicalBrowser)).Name = "technicalBrowser";
			this.technicalBrowser.PageContent = null;
			this.technicalBrowser.PlayerUrl = null;
			this.technicalBrowser.SEndIndex = 0;
			this.technicalBrowser.Sindex = 0;
			this.technicalBrowser.Title = null;
			// 
			// Download
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.Controls.Add(this.technicalBrowser);
			this.Controls.Add(this.linkLabelCancel);
			this.Controls.Add(this.labelRemaining);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.handredLink);
			this.Controls.Add(this.zeroLink);
			this.Controls.Add(this.percentLabel);
			this.Controls.Add(this.sizeValue);
			this.Controls.Add(this.descriptionLink);
			this.Controls.Add(this.timeLink);
			this.Controls.Add(this.sizeLink);
			this.Controls.Add(this.movieNameLink);
			this.Controls.Add(this.progressImage);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.reasonsLink);
			this.Controls.Add(this.tellFriendsLink);
			this.Name = "Download";
			this.Load += new System.EventHandler(this.Download_Load);
			((System.ComponentModel.ISupportInitialize)(this.progressImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.LinkLabel reasonsLink;
		private System.Windows.Forms.LinkLabel tellFriendsLink;
		private System.Windows.Forms.PictureBox progressImage;
		private System.Windows.Forms.Label movieNameLink;
		private System.Windows.Forms.Label sizeLink;
		private System.Windows.Forms.Label timeLink;
		private System.Windows.Forms.Label descriptionLink;
		private System.Windows.Forms.Label sizeValue;
		private System.Windows.Forms.Label percentLabel;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label zeroLink;
		private System.Windows.Forms.Label handredLink;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelRemaining;
		private System.Windows.Forms.LinkLabel linkLabelCancel;
		private MovieFinder.ExtendedSolutions.YouTubeDecryptor.VideoBrowser technicalBrowser;
	}
}
