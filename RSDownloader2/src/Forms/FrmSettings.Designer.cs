namespace RSDownloader2.Forms
{
	partial class FrmSettings
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tbsTabs;
		private System.Windows.Forms.TabPage tabAccount;
		private System.Windows.Forms.TabPage tabPreferences;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblPassword;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblUserID;
		private System.Windows.Forms.TabPage tabCategories;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblCategoryPath;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblCategoryPaths;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbPaths;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnClose;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnAddCategory;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnSave;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnRemoveCategory;
		private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager1;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblTheme;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblThreads;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtPath;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnBrowseFolder;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnGotoFolder;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtUserID;
		private ComponentFactory.Krypton.Toolkit.KryptonMaskedTextBox txtPassword;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbStyles;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox nudThreads;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnFewerThreads;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnMoreThreads;
		private System.Windows.Forms.TabPage tabProxy;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblProxyPassword;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblProxyUser;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblProxyHost;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chbProxyEnabled;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblProxyPort;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtProxyPort;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny buttonSpecAny5;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny buttonSpecAny6;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtProxyPassword;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtProxyUser;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtProxyHost;
		private System.Windows.Forms.ImageList imgMenu;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtDirectory;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnGotoFolderPref;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecAny btnBrowseFolderPref;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDestination;
		private System.Windows.Forms.TabPage tabPlugins;
		private System.Windows.Forms.PictureBox pcbRapidshareLogo;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chbAutoLogin;
		private System.Windows.Forms.ListView lstPlugins;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblLanguage;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbLanguage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSettings));
			this.tbsTabs = new System.Windows.Forms.TabControl();
			this.tabAccount = new System.Windows.Forms.TabPage();
			this.pcbRapidshareLogo = new System.Windows.Forms.PictureBox();
			this.chbAutoLogin = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.txtPassword = new ComponentFactory.Krypton.Toolkit.KryptonMaskedTextBox();
			this.txtUserID = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.lblPassword = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblUserID = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.tabPreferences = new System.Windows.Forms.TabPage();
			this.lblLanguage = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.cmbLanguage = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.txtDirectory = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.btnGotoFolderPref = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.btnBrowseFolderPref = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.lblDestination = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.nudThreads = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.btnFewerThreads = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.btnMoreThreads = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.cmbStyles = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.lblTheme = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblThreads = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.tabCategories = new System.Windows.Forms.TabPage();
			this.txtPath = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.btnGotoFolder = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.btnBrowseFolder = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.lblCategoryPath = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblCategoryPaths = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.cmbPaths = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.btnRemoveCategory = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.btnAddCategory = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.tabProxy = new System.Windows.Forms.TabPage();
			this.txtProxyPassword = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.txtProxyUser = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.txtProxyHost = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.txtProxyPort = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.buttonSpecAny5 = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.buttonSpecAny6 = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.lblProxyPort = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblProxyPassword = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblProxyUser = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblProxyHost = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.chbProxyEnabled = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.tabPlugins = new System.Windows.Forms.TabPage();
			this.lstPlugins = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnSave = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonManager1 = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
			this.imgMenu = new System.Windows.Forms.ImageList(this.components);
			this.tbsTabs.SuspendLayout();
			this.tabAccount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcbRapidshareLogo)).BeginInit();
			this.tabPreferences.SuspendLayout();
			this.tabCategories.SuspendLayout();
			this.tabProxy.SuspendLayout();
			this.tabPlugins.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbsTabs
			// 
			this.tbsTabs.Controls.Add(this.tabAccount);
			this.tbsTabs.Controls.Add(this.tabPreferences);
			this.tbsTabs.Controls.Add(this.tabCategories);
			this.tbsTabs.Controls.Add(this.tabProxy);
			this.tbsTabs.Controls.Add(this.tabPlugins);
			this.tbsTabs.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbsTabs.ImageList = this.imgMenu;
			this.tbsTabs.Location = new System.Drawing.Point(0, 0);
			this.tbsTabs.Name = "tbsTabs";
			this.tbsTabs.SelectedIndex = 0;
			this.tbsTabs.Size = new System.Drawing.Size(323, 221);
			this.tbsTabs.TabIndex = 0;
			// 
			// tabAccount
			// 
			this.tabAccount.Controls.Add(this.pcbRapidshareLogo);
			this.tabAccount.Controls.Add(this.chbAutoLogin);
			this.tabAccount.Controls.Add(this.txtPassword);
			this.tabAccount.Controls.Add(this.txtUserID);
			this.tabAccount.Controls.Add(this.lblPassword);
			this.tabAccount.Controls.Add(this.lblUserID);
			this.tabAccount.ImageKey = "user";
			this.tabAccount.Location = new System.Drawing.Point(4, 23);
			this.tabAccount.Name = "tabAccount";
			this.tabAccount.Padding = new System.Windows.Forms.Padding(3);
			this.tabAccount.Size = new System.Drawing.Size(315, 194);
			this.tabAccount.TabIndex = 0;
			this.tabAccount.Text = "Account";
			this.tabAccount.UseVisualStyleBackColor = true;
			// 
			// pcbRapidshareLogo
			// 
			this.pcbRapidshareLogo.Image = ((System.Drawing.Image)(resources.GetObject("pcbRapidshareLogo.Image")));
			this.pcbRapidshareLogo.Location = new System.Drawing.Point(150, 18);
			this.pcbRapidshareLogo.Name = "pcbRapidshareLogo";
			this.pcbRapidshareLogo.Size = new System.Drawing.Size(154, 117);
			this.pcbRapidshareLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pcbRapidshareLogo.TabIndex = 15;
			this.pcbRapidshareLogo.TabStop = false;
			// 
			// chbAutoLogin
			// 
			this.chbAutoLogin.Location = new System.Drawing.Point(9, 152);
			this.chbAutoLogin.Name = "chbAutoLogin";
			this.chbAutoLogin.Size = new System.Drawing.Size(76, 19);
			this.chbAutoLogin.TabIndex = 14;
			this.chbAutoLogin.Text = "Auto login";
			this.chbAutoLogin.Values.ExtraText = "";
			this.chbAutoLogin.Values.Image = null;
			this.chbAutoLogin.Values.Text = "Auto login";
			// 
			// txtPassword
			// 
			this.txtPassword.AlwaysActive = false;
			this.txtPassword.Culture = new System.Globalization.CultureInfo("nl-BE");
			this.txtPassword.Location = new System.Drawing.Point(9, 96);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '●';
			this.txtPassword.PromptChar = '_';
			this.txtPassword.Size = new System.Drawing.Size(125, 22);
			this.txtPassword.TabIndex = 11;
			this.txtPassword.UseSystemPasswordChar = true;
			// 
			// txtUserID
			// 
			this.txtUserID.AlwaysActive = false;
			this.txtUserID.Location = new System.Drawing.Point(9, 33);
			this.txtUserID.Name = "txtUserID";
			this.txtUserID.Size = new System.Drawing.Size(126, 22);
			this.txtUserID.TabIndex = 10;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(3, 74);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(57, 19);
			this.lblPassword.TabIndex = 1;
			this.lblPassword.Text = "Password";
			this.lblPassword.Values.ExtraText = "";
			this.lblPassword.Values.Image = null;
			this.lblPassword.Values.Text = "Password";
			// 
			// lblUserID
			// 
			this.lblUserID.Location = new System.Drawing.Point(4, 12);
			this.lblUserID.Name = "lblUserID";
			this.lblUserID.Size = new System.Drawing.Size(44, 19);
			this.lblUserID.TabIndex = 0;
			this.lblUserID.Text = "UserID";
			this.lblUserID.Values.ExtraText = "";
			this.lblUserID.Values.Image = null;
			this.lblUserID.Values.Text = "UserID";
			// 
			// tabPreferences
			// 
			this.tabPreferences.Controls.Add(this.lblLanguage);
			this.tabPreferences.Controls.Add(this.cmbLanguage);
			this.tabPreferences.Controls.Add(this.txtDirectory);
			this.tabPreferences.Controls.Add(this.lblDestination);
			this.tabPreferences.Controls.Add(this.nudThreads);
			this.tabPreferences.Controls.Add(this.cmbStyles);
			this.tabPreferences.Controls.Add(this.lblTheme);
			this.tabPreferences.Controls.Add(this.lblThreads);
			this.tabPreferences.Location = new System.Drawing.Point(4, 23);
			this.tabPreferences.Name = "tabPreferences";
			this.tabPreferences.Padding = new System.Windows.Forms.Padding(3);
			this.tabPreferences.Size = new System.Drawing.Size(315, 194);
			this.tabPreferences.TabIndex = 1;
			this.tabPreferences.Text = "Preferences";
			this.tabPreferences.UseVisualStyleBackColor = true;
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(4, 131);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(59, 19);
			this.lblLanguage.TabIndex = 17;
			this.lblLanguage.Text = "Language";
			this.lblLanguage.Values.ExtraText = "";
			this.lblLanguage.Values.Image = null;
			this.lblLanguage.Values.Text = "Language";
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.AlwaysActive = false;
			this.cmbLanguage.DropDownWidth = 121;
			this.cmbLanguage.FormattingEnabled = false;
			this.cmbLanguage.Location = new System.Drawing.Point(8, 156);
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.Size = new System.Drawing.Size(174, 22);
			this.cmbLanguage.TabIndex = 16;
			// 
			// txtDirectory
			// 
			this.txtDirectory.AllowButtonSpecToolTips = true;
			this.txtDirectory.AlwaysActive = false;
			this.txtDirectory.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
									this.btnGotoFolderPref,
									this.btnBrowseFolderPref});
			this.txtDirectory.Location = new System.Drawing.Point(8, 94);
			this.txtDirectory.Name = "txtDirectory";
			this.txtDirectory.Size = new System.Drawing.Size(299, 24);
			this.txtDirectory.TabIndex = 15;
			// 
			// btnGotoFolderPref
			// 
			this.btnGotoFolderPref.ExtraText = "";
			this.btnGotoFolderPref.Image = ((System.Drawing.Image)(resources.GetObject("btnGotoFolderPref.Image")));
			this.btnGotoFolderPref.Text = "";
			this.btnGotoFolderPref.ToolTipBody = "Open folder in explorer";
			this.btnGotoFolderPref.UniqueName = "35BDF02D8CDE46E335BDF02D8CDE46E3";
			this.btnGotoFolderPref.Click += new System.EventHandler(this.BtnGotoFolderPrefClick);
			// 
			// btnBrowseFolderPref
			// 
			this.btnBrowseFolderPref.ExtraText = "";
			this.btnBrowseFolderPref.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseFolderPref.Image")));
			this.btnBrowseFolderPref.Text = "";
			this.btnBrowseFolderPref.ToolTipBody = "Browse folders";
			this.btnBrowseFolderPref.UniqueName = "8AA2D032A1EE47888AA2D032A1EE4788";
			this.btnBrowseFolderPref.Click += new System.EventHandler(this.BtnBrowseFolderPrefClick);
			// 
			// lblDestination
			// 
			this.lblDestination.Location = new System.Drawing.Point(4, 69);
			this.lblDestination.Name = "lblDestination";
			this.lblDestination.Size = new System.Drawing.Size(105, 19);
			this.lblDestination.TabIndex = 14;
			this.lblDestination.Text = "Default destination";
			this.lblDestination.Values.ExtraText = "";
			this.lblDestination.Values.Image = null;
			this.lblDestination.Values.Text = "Default destination";
			// 
			// nudThreads
			// 
			this.nudThreads.AllowButtonSpecToolTips = true;
			this.nudThreads.AlwaysActive = false;
			this.nudThreads.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
									this.btnFewerThreads,
									this.btnMoreThreads});
			this.nudThreads.Location = new System.Drawing.Point(188, 34);
			this.nudThreads.Name = "nudThreads";
			this.nudThreads.Size = new System.Drawing.Size(119, 22);
			this.nudThreads.TabIndex = 11;
			this.nudThreads.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnFewerThreads
			// 
			this.btnFewerThreads.ExtraText = "";
			this.btnFewerThreads.Image = ((System.Drawing.Image)(resources.GetObject("btnFewerThreads.Image")));
			this.btnFewerThreads.Text = "";
			this.btnFewerThreads.ToolTipBody = "-";
			this.btnFewerThreads.UniqueName = "9ACDB5F081C24B839ACDB5F081C24B83";
			this.btnFewerThreads.Click += new System.EventHandler(this.BtnFewerThreadsClick);
			// 
			// btnMoreThreads
			// 
			this.btnMoreThreads.ExtraText = "";
			this.btnMoreThreads.Image = ((System.Drawing.Image)(resources.GetObject("btnMoreThreads.Image")));
			this.btnMoreThreads.Text = "";
			this.btnMoreThreads.ToolTipBody = "+";
			this.btnMoreThreads.UniqueName = "A48EF905FEE14118A48EF905FEE14118";
			this.btnMoreThreads.Click += new System.EventHandler(this.BtnMoreThreadsClick);
			// 
			// cmbStyles
			// 
			this.cmbStyles.AlwaysActive = false;
			this.cmbStyles.DropDownWidth = 121;
			this.cmbStyles.FormattingEnabled = false;
			this.cmbStyles.Location = new System.Drawing.Point(8, 34);
			this.cmbStyles.Name = "cmbStyles";
			this.cmbStyles.Size = new System.Drawing.Size(174, 22);
			this.cmbStyles.TabIndex = 10;
			this.cmbStyles.SelectedValueChanged += new System.EventHandler(this.CmbStylesSelectedValueChanged);
			// 
			// lblTheme
			// 
			this.lblTheme.Location = new System.Drawing.Point(4, 12);
			this.lblTheme.Name = "lblTheme";
			this.lblTheme.Size = new System.Drawing.Size(44, 19);
			this.lblTheme.TabIndex = 8;
			this.lblTheme.Text = "Theme";
			this.lblTheme.Values.ExtraText = "";
			this.lblTheme.Values.Image = null;
			this.lblTheme.Values.Text = "Theme";
			// 
			// lblThreads
			// 
			this.lblThreads.Location = new System.Drawing.Point(186, 12);
			this.lblThreads.Name = "lblThreads";
			this.lblThreads.Size = new System.Drawing.Size(50, 19);
			this.lblThreads.TabIndex = 0;
			this.lblThreads.Text = "Threads";
			this.lblThreads.Values.ExtraText = "";
			this.lblThreads.Values.Image = null;
			this.lblThreads.Values.Text = "Threads";
			// 
			// tabCategories
			// 
			this.tabCategories.Controls.Add(this.txtPath);
			this.tabCategories.Controls.Add(this.lblCategoryPath);
			this.tabCategories.Controls.Add(this.lblCategoryPaths);
			this.tabCategories.Controls.Add(this.cmbPaths);
			this.tabCategories.Location = new System.Drawing.Point(4, 23);
			this.tabCategories.Name = "tabCategories";
			this.tabCategories.Padding = new System.Windows.Forms.Padding(3);
			this.tabCategories.Size = new System.Drawing.Size(315, 194);
			this.tabCategories.TabIndex = 2;
			this.tabCategories.Text = "Categories";
			this.tabCategories.UseVisualStyleBackColor = true;
			// 
			// txtPath
			// 
			this.txtPath.AllowButtonSpecToolTips = true;
			this.txtPath.AlwaysActive = false;
			this.txtPath.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
									this.btnGotoFolder,
									this.btnBrowseFolder});
			this.txtPath.Location = new System.Drawing.Point(8, 94);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(299, 24);
			this.txtPath.TabIndex = 8;
			this.txtPath.Leave += new System.EventHandler(this.TxtPathLeave);
			// 
			// btnGotoFolder
			// 
			this.btnGotoFolder.ExtraText = "";
			this.btnGotoFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnGotoFolder.Image")));
			this.btnGotoFolder.Text = "";
			this.btnGotoFolder.ToolTipBody = "Open folder in explorer";
			this.btnGotoFolder.UniqueName = "FDA515BDB8374B00FDA515BDB8374B00";
			this.btnGotoFolder.Click += new System.EventHandler(this.BtnGotoFolderClick);
			// 
			// btnBrowseFolder
			// 
			this.btnBrowseFolder.ExtraText = "";
			this.btnBrowseFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseFolder.Image")));
			this.btnBrowseFolder.Text = "";
			this.btnBrowseFolder.ToolTipBody = "Browse folders";
			this.btnBrowseFolder.UniqueName = "3885B0051A1747353885B0051A174735";
			this.btnBrowseFolder.Click += new System.EventHandler(this.BtnBrowseFolderClick);
			// 
			// lblCategoryPath
			// 
			this.lblCategoryPath.Location = new System.Drawing.Point(4, 72);
			this.lblCategoryPath.Name = "lblCategoryPath";
			this.lblCategoryPath.Size = new System.Drawing.Size(33, 19);
			this.lblCategoryPath.TabIndex = 2;
			this.lblCategoryPath.Text = "Path";
			this.lblCategoryPath.Values.ExtraText = "";
			this.lblCategoryPath.Values.Image = null;
			this.lblCategoryPath.Values.Text = "Path";
			// 
			// lblCategoryPaths
			// 
			this.lblCategoryPaths.Location = new System.Drawing.Point(4, 12);
			this.lblCategoryPaths.Name = "lblCategoryPaths";
			this.lblCategoryPaths.Size = new System.Drawing.Size(86, 19);
			this.lblCategoryPaths.TabIndex = 1;
			this.lblCategoryPaths.Text = "Category paths";
			this.lblCategoryPaths.Values.ExtraText = "";
			this.lblCategoryPaths.Values.Image = null;
			this.lblCategoryPaths.Values.Text = "Category paths";
			// 
			// cmbPaths
			// 
			this.cmbPaths.AllowButtonSpecToolTips = true;
			this.cmbPaths.AlwaysActive = false;
			this.cmbPaths.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
									this.btnRemoveCategory,
									this.btnAddCategory});
			this.cmbPaths.DropDownWidth = 149;
			this.cmbPaths.FormattingEnabled = false;
			this.cmbPaths.Location = new System.Drawing.Point(8, 34);
			this.cmbPaths.Name = "cmbPaths";
			this.cmbPaths.Size = new System.Drawing.Size(299, 24);
			this.cmbPaths.TabIndex = 0;
			this.cmbPaths.SelectedValueChanged += new System.EventHandler(this.cmbPaths_SelectedValueChanged);
			// 
			// btnRemoveCategory
			// 
			this.btnRemoveCategory.ExtraText = "";
			this.btnRemoveCategory.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCategory.Image")));
			this.btnRemoveCategory.Text = "";
			this.btnRemoveCategory.ToolTipBody = "Remove selected category path";
			this.btnRemoveCategory.UniqueName = "E31DE651E37247D7E31DE651E37247D7";
			this.btnRemoveCategory.Click += new System.EventHandler(this.BtnRemoveCategoryClick);
			// 
			// btnAddCategory
			// 
			this.btnAddCategory.AllowInheritToolTipTitle = false;
			this.btnAddCategory.ExtraText = "";
			this.btnAddCategory.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCategory.Image")));
			this.btnAddCategory.Text = "";
			this.btnAddCategory.ToolTipBody = "Add new category path";
			this.btnAddCategory.UniqueName = "B62978F965E24C54B62978F965E24C54";
			this.btnAddCategory.Click += new System.EventHandler(this.BtnAddCategoryClick);
			// 
			// tabProxy
			// 
			this.tabProxy.Controls.Add(this.txtProxyPassword);
			this.tabProxy.Controls.Add(this.txtProxyUser);
			this.tabProxy.Controls.Add(this.txtProxyHost);
			this.tabProxy.Controls.Add(this.txtProxyPort);
			this.tabProxy.Controls.Add(this.lblProxyPort);
			this.tabProxy.Controls.Add(this.lblProxyPassword);
			this.tabProxy.Controls.Add(this.lblProxyUser);
			this.tabProxy.Controls.Add(this.lblProxyHost);
			this.tabProxy.Controls.Add(this.chbProxyEnabled);
			this.tabProxy.Location = new System.Drawing.Point(4, 23);
			this.tabProxy.Name = "tabProxy";
			this.tabProxy.Padding = new System.Windows.Forms.Padding(3);
			this.tabProxy.Size = new System.Drawing.Size(315, 194);
			this.tabProxy.TabIndex = 3;
			this.tabProxy.Text = "Proxy";
			this.tabProxy.UseVisualStyleBackColor = true;
			// 
			// txtProxyPassword
			// 
			this.txtProxyPassword.AlwaysActive = false;
			this.txtProxyPassword.Location = new System.Drawing.Point(190, 98);
			this.txtProxyPassword.Name = "txtProxyPassword";
			this.txtProxyPassword.Size = new System.Drawing.Size(110, 22);
			this.txtProxyPassword.TabIndex = 15;
			// 
			// txtProxyUser
			// 
			this.txtProxyUser.AlwaysActive = false;
			this.txtProxyUser.Location = new System.Drawing.Point(10, 98);
			this.txtProxyUser.Name = "txtProxyUser";
			this.txtProxyUser.Size = new System.Drawing.Size(154, 22);
			this.txtProxyUser.TabIndex = 14;
			// 
			// txtProxyHost
			// 
			this.txtProxyHost.AlwaysActive = false;
			this.txtProxyHost.Location = new System.Drawing.Point(10, 33);
			this.txtProxyHost.Name = "txtProxyHost";
			this.txtProxyHost.Size = new System.Drawing.Size(154, 22);
			this.txtProxyHost.TabIndex = 13;
			// 
			// txtProxyPort
			// 
			this.txtProxyPort.AllowButtonSpecToolTips = true;
			this.txtProxyPort.AlwaysActive = false;
			this.txtProxyPort.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
									this.buttonSpecAny5,
									this.buttonSpecAny6});
			this.txtProxyPort.Location = new System.Drawing.Point(191, 33);
			this.txtProxyPort.Name = "txtProxyPort";
			this.txtProxyPort.Size = new System.Drawing.Size(109, 22);
			this.txtProxyPort.TabIndex = 12;
			this.txtProxyPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// buttonSpecAny5
			// 
			this.buttonSpecAny5.ExtraText = "";
			this.buttonSpecAny5.Image = ((System.Drawing.Image)(resources.GetObject("buttonSpecAny5.Image")));
			this.buttonSpecAny5.Text = "";
			this.buttonSpecAny5.ToolTipBody = "-";
			this.buttonSpecAny5.UniqueName = "9ACDB5F081C24B839ACDB5F081C24B83";
			// 
			// buttonSpecAny6
			// 
			this.buttonSpecAny6.ExtraText = "";
			this.buttonSpecAny6.Image = ((System.Drawing.Image)(resources.GetObject("buttonSpecAny6.Image")));
			this.buttonSpecAny6.Text = "";
			this.buttonSpecAny6.ToolTipBody = "+";
			this.buttonSpecAny6.UniqueName = "A48EF905FEE14118A48EF905FEE14118";
			// 
			// lblProxyPort
			// 
			this.lblProxyPort.Location = new System.Drawing.Point(187, 14);
			this.lblProxyPort.Name = "lblProxyPort";
			this.lblProxyPort.Size = new System.Drawing.Size(31, 19);
			this.lblProxyPort.TabIndex = 4;
			this.lblProxyPort.Text = "Port";
			this.lblProxyPort.Values.ExtraText = "";
			this.lblProxyPort.Values.Image = null;
			this.lblProxyPort.Values.Text = "Port";
			// 
			// lblProxyPassword
			// 
			this.lblProxyPassword.Location = new System.Drawing.Point(187, 76);
			this.lblProxyPassword.Name = "lblProxyPassword";
			this.lblProxyPassword.Size = new System.Drawing.Size(57, 19);
			this.lblProxyPassword.TabIndex = 3;
			this.lblProxyPassword.Text = "Password";
			this.lblProxyPassword.Values.ExtraText = "";
			this.lblProxyPassword.Values.Image = null;
			this.lblProxyPassword.Values.Text = "Password";
			// 
			// lblProxyUser
			// 
			this.lblProxyUser.Location = new System.Drawing.Point(5, 75);
			this.lblProxyUser.Name = "lblProxyUser";
			this.lblProxyUser.Size = new System.Drawing.Size(60, 19);
			this.lblProxyUser.TabIndex = 2;
			this.lblProxyUser.Text = "Username";
			this.lblProxyUser.Values.ExtraText = "";
			this.lblProxyUser.Values.Image = null;
			this.lblProxyUser.Values.Text = "Username";
			// 
			// lblProxyHost
			// 
			this.lblProxyHost.Location = new System.Drawing.Point(5, 12);
			this.lblProxyHost.Name = "lblProxyHost";
			this.lblProxyHost.Size = new System.Drawing.Size(33, 19);
			this.lblProxyHost.TabIndex = 1;
			this.lblProxyHost.Text = "Host";
			this.lblProxyHost.Values.ExtraText = "";
			this.lblProxyHost.Values.Image = null;
			this.lblProxyHost.Values.Text = "Host";
			// 
			// chbProxyEnabled
			// 
			this.chbProxyEnabled.Location = new System.Drawing.Point(10, 141);
			this.chbProxyEnabled.Name = "chbProxyEnabled";
			this.chbProxyEnabled.Size = new System.Drawing.Size(120, 19);
			this.chbProxyEnabled.TabIndex = 0;
			this.chbProxyEnabled.Text = "Enable proxy server";
			this.chbProxyEnabled.Values.ExtraText = "";
			this.chbProxyEnabled.Values.Image = null;
			this.chbProxyEnabled.Values.Text = "Enable proxy server";
			// 
			// tabPlugins
			// 
			this.tabPlugins.Controls.Add(this.lstPlugins);
			this.tabPlugins.Location = new System.Drawing.Point(4, 23);
			this.tabPlugins.Name = "tabPlugins";
			this.tabPlugins.Padding = new System.Windows.Forms.Padding(3);
			this.tabPlugins.Size = new System.Drawing.Size(315, 194);
			this.tabPlugins.TabIndex = 4;
			this.tabPlugins.Text = "Plugins";
			this.tabPlugins.UseVisualStyleBackColor = true;
			// 
			// lstPlugins
			// 
			this.lstPlugins.CheckBoxes = true;
			this.lstPlugins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader3,
									this.columnHeader1,
									this.columnHeader2});
			this.lstPlugins.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstPlugins.FullRowSelect = true;
			this.lstPlugins.GridLines = true;
			this.lstPlugins.Location = new System.Drawing.Point(3, 3);
			this.lstPlugins.Name = "lstPlugins";
			this.lstPlugins.Size = new System.Drawing.Size(309, 188);
			this.lstPlugins.TabIndex = 0;
			this.lstPlugins.UseCompatibleStateImageBehavior = false;
			this.lstPlugins.View = System.Windows.Forms.View.Details;
			this.lstPlugins.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LstPluginsMouseDoubleClick);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "";
			this.columnHeader3.Width = 25;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Title";
			this.columnHeader1.Width = 218;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Version";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(111, 227);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(102, 25);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "&Close";
			this.btnClose.Values.ExtraText = "";
			this.btnClose.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Values.Image")));
			this.btnClose.Values.ImageStates.ImageCheckedNormal = null;
			this.btnClose.Values.ImageStates.ImageCheckedPressed = null;
			this.btnClose.Values.ImageStates.ImageCheckedTracking = null;
			this.btnClose.Values.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(219, 227);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(100, 25);
			this.btnSave.TabIndex = 4;
			this.btnSave.Text = "Save";
			this.btnSave.Values.ExtraText = "";
			this.btnSave.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Values.Image")));
			this.btnSave.Values.ImageStates.ImageCheckedNormal = null;
			this.btnSave.Values.ImageStates.ImageCheckedPressed = null;
			this.btnSave.Values.ImageStates.ImageCheckedTracking = null;
			this.btnSave.Values.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.BtnSaveClick);
			// 
			// imgMenu
			// 
			this.imgMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMenu.ImageStream")));
			this.imgMenu.TransparentColor = System.Drawing.Color.Transparent;
			this.imgMenu.Images.SetKeyName(0, "preferences");
			this.imgMenu.Images.SetKeyName(1, "user");
			this.imgMenu.Images.SetKeyName(2, "category");
			this.imgMenu.Images.SetKeyName(3, "plugin");
			this.imgMenu.Images.SetKeyName(4, "network_links.png");
			// 
			// FrmSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(323, 255);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tbsTabs);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Settings";
			this.Load += new System.EventHandler(this.FrmSettings_Load);
			this.tbsTabs.ResumeLayout(false);
			this.tabAccount.ResumeLayout(false);
			this.tabAccount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcbRapidshareLogo)).EndInit();
			this.tabPreferences.ResumeLayout(false);
			this.tabPreferences.PerformLayout();
			this.tabCategories.ResumeLayout(false);
			this.tabCategories.PerformLayout();
			this.tabProxy.ResumeLayout(false);
			this.tabProxy.PerformLayout();
			this.tabPlugins.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
