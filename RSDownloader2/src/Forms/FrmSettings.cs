/*
 * Edits Program.CurrentConfiguration through a tabbed dialog. On Load, LoadConfiguration copies
 * the stored values into the controls, the plugin list, the language list and the category combo.
 * SaveConfiguration writes them back, applies the thread limit and plugin register/unregister
 * changes, saves to Program.ConfigFile and then reloads the form. Category paths are edited
 * through cmbPaths, which is bound to FavoritePaths, and leaving txtPath saves the whole
 * configuration. Most failures are only logged through Trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Edapi.Managers;
using Edapi.Pluging;
using Plugin = Edapi.Pluging.PluginBase;
using RSDownloader2.Config;

namespace RSDownloader2.Forms
{
	public partial class FrmSettings : LocalizingForm
	{		
		ImageList _pluginImages = new ImageList();
		
		public FrmSettings()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Opens the dialog on a given tab; if the index assignment throws, the error is logged and
		/// the form keeps its designer default tab.
		/// </summary>
		public FrmSettings(int tabID)
		{
			InitializeComponent();
			
			try {
				tbsTabs.SelectedIndex = tabID;
			} catch (Exception ex) {
				Trace.WriteLine("Could not select tab nr. " + tabID + "@" + ex);
			}
		}
		
		/// <summary>
		/// Builds one row per loaded plugin. Tag keeps the plugin object so that SaveConfiguration
		/// and the double-click handler can read it back. The item's own text stays empty, so its
		/// checkbox fills the narrow first column, and the name and version go into the next two.
		/// </summary>
		void FillPluginList()
		{
			lstPlugins.Items.Clear();
			
			ListViewItem item;
			
			foreach (Plugin p in PluginProcessor.Instance.Plugins)
			{
				item = new ListViewItem();
				item.Tag = p;
				item.Checked = p.Enabled;
				item.SubItems.Add(p.Name);
				item.SubItems.Add(p.Version);
				
				lstPlugins.Items.Add(item);
			}
		}
		
		/// <summary>
		/// "english" becomes "English". An empty string stays empty.
		/// </summary>
		private static string TurnFirstToUpper(string input)
		{
			// Returns early because Substring(0, 1) would throw on an empty string.
			if (input == "") return input;
			string firstLetter = input.Substring(0, 1);
			
			// Only the first character changes case; "dUTCH" becomes "DUTCH".
			return firstLetter.ToUpper() + input.Remove(0, 1);
		}
		
		private void LoadLanguages()
		{
			cmbLanguage.Items.Clear();
			cmbLanguage.Text = "";
			
			// Every .xml file in the languages folder becomes an entry, for example "english.xml"
			// becomes "English".
			DirectoryInfo languagesFolder = new DirectoryInfo(Path.Combine(Program.AppFolder, "languages"));
			
			foreach(FileInfo fi in languagesFolder.GetFiles("*.xml"))
			{
				cmbLanguage.Items.Add(TurnFirstToUpper(fi.Name.Replace(".xml", "")));
			}
		}
		
		private void LoadConfiguration()
		{
			try {
				LoadLanguages();
				
				txtDirectory.Text = Program.CurrentConfiguration.Destination;
				
				txtPassword.Text = Program.CurrentConfiguration.Password;
				txtUserID.Text = Program.CurrentConfiguration.UserID;
				nudThreads.Text = Program.CurrentConfiguration.ThreadCount.ToString();
				
				// The stored language carries the .xml suffix, so it is stripped and capitalised
				// here to match the entries LoadLanguages added.
				cmbLanguage.SelectedText = TurnFirstToUpper(Program.CurrentConfiguration.Language.Replace(".xml", ""));
				
				chbProxyEnabled.Checked = Program.CurrentConfiguration.EnableProxy;
				txtProxyHost.Text = Program.CurrentConfiguration.ProxyHost;
				txtProxyUser.Text = Program.CurrentConfiguration.ProxyUsername;
				txtProxyPassword.Text = Program.CurrentConfiguration.ProxyPassword;
				txtProxyPort.Text = Program.CurrentConfiguration.ProxyPort.ToString();
				
				// Binding the list raises SelectedValueChanged and so calls ChangeTheme; during
				// the first load this does nothing because _themesLoaded is still false.
				cmbStyles.DataSource = Program.CurrentConfiguration.Themes;
				cmbStyles.DisplayMember = "Name";
				cmbStyles.ValueMember = "Me";
				cmbStyles.SelectedItem = Program.CurrentConfiguration.CurrentTheme;
				
				chbAutoLogin.Checked = Program.CurrentConfiguration.AutoLogin;
				
				FillPluginList();
				
				BindPathCategories();
			} catch (Exception ex) {
				Trace.WriteLine("Couldn't read configuration @" + ex);
			}
			
			// Reached even when loading failed partway, so from here on each theme selection
			// changes the palette live.
			_themesLoaded = true;
		}
		
		private void SelectSaveFolder()
		{
			try {
				using (FolderBrowserDialog fbd = new FolderBrowserDialog())
				{
					DialogResult result = fbd.ShowDialog();
					
					if(result == DialogResult.OK)
					{
						txtDirectory.Text = fbd.SelectedPath;
					}
				}
			} catch (Exception ex) {
				Trace.WriteLine("Could not select save folder.@" + ex);
			}
		}
		
		/// <summary>
		/// Returns true after writing to disk. Returns false after showing the error, for example
		/// when the thread or port text is not numeric. Values assigned before the failure stay
		/// changed in memory but are not written to disk.
		/// </summary>
		private bool SaveConfiguration()
		{
			try
			{
				Program.CurrentConfiguration.Destination = txtDirectory.Text;
				Program.CurrentConfiguration.Password = txtPassword.Text;
				Program.CurrentConfiguration.UserID = txtUserID.Text;
				Program.CurrentConfiguration.ThreadCount = int.Parse(nudThreads.Text);
				// Passes the new limit on to the running download manager, so it takes effect
				// without a restart.
				Program.DownloadManager.MaxThreads = Program.CurrentConfiguration.ThreadCount;
				
				Program.CurrentConfiguration.EnableProxy = chbProxyEnabled.Checked;
				Program.CurrentConfiguration.ProxyHost = txtProxyHost.Text;
				Program.CurrentConfiguration.ProxyUsername = txtProxyUser.Text;
				Program.CurrentConfiguration.ProxyPassword = txtProxyPassword.Text;
				Program.CurrentConfiguration.ProxyPort = Convert.ToInt32(txtProxyPort.Text);
				
				if (cmbLanguage.SelectedItem != null)
				{
					// The selected item is the capitalised name, so "English" is stored as
					// "English.xml" and loaded from "languages/English.xml".
					Program.CurrentConfiguration.Language = cmbLanguage.SelectedItem + ".xml";
					LocalizingForm.LocMan.LoadLanguage("languages/" + Program.CurrentConfiguration.Language); // xml is added to the languagestrings!
				}
				
				if (cmbStyles.SelectedValue != null)
				{
					// ThemeID is set from the combo index, which matches the position in Themes
					// because the combo is bound to that list; it only changes when the chosen
					// name differs from the current one.
					if (Program.CurrentConfiguration.CurrentTheme.Name != ((Theme)cmbStyles.SelectedValue).Name)
					{
						Program.CurrentConfiguration.ThemeID = cmbStyles.SelectedIndex;
					}
				}
				
				Program.CurrentConfiguration.AutoLogin = chbAutoLogin.Checked;
				
				try {
					// Any error here is swallowed so that the category path cannot stop the rest
					// of the save.
					if (cmbPaths.SelectedValue != null)
					{
						((PathFavorite)cmbPaths.SelectedValue).Path = txtPath.Text;
					}	
				} catch (Exception) {
				}
				
				// Each plugin's state is stored by FileName. Register or Unregister is only called
				// when the checkbox differs from the current state, and Enabled is then updated so
				// the next save sees the new state.
				foreach (ListViewItem item in lstPlugins.Items)
				{
					Plugin p = (Plugin)item.Tag;
					
					Program.CurrentConfiguration.EnabledPlugins[p.FileName] = item.Checked;
					
					if (item.Checked && !p.Enabled) { p.Register(); }
					if (!item.Checked && p.Enabled) { p.Unregister(); }
					
					p.Enabled = item.Checked;
				}
				
				Configuration.SaveConfiguration(Program.CurrentConfiguration, Program.ConfigFile);

				LoadConfiguration();
				
				Trace.WriteLine("Settings saved.");
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Couldn't save settings.@" + ex);
				MessageBox.Show("Couldn't save configuration, check your input." + Environment.NewLine + ex, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}
		
		void FrmSettings_Load(object sender, System.EventArgs e)
		{
			LoadConfiguration();
		}
		
		/// <summary>
		/// Shows the selected category's path. While the combo is unbound or empty, the cast or the
		/// member access fails and the box is cleared.
		/// </summary>
		void cmbPaths_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try {
				txtPath.Text = ((PathFavorite)cmbPaths.SelectedValue).Path;
			} catch {
				txtPath.Text = "";
			}
		}
		
		/// <summary>
		/// An empty name is ignored. The combo is unbound before the list changes and rebound by
		/// LoadConfiguration, and then the last entry is selected so the new category can get a
		/// path.
		/// </summary>
		private void AddCategoryPath(string name)
		{
			if (name != "")
			{
				cmbPaths.DataSource = null;
				Program.CurrentConfiguration.FavoritePaths.Add(new PathFavorite(name, ""));
				LoadConfiguration();
				cmbPaths.SelectedIndex = cmbPaths.Items.Count - 1;
			}
		}
		
		private static string ShowInputDialog()
		{
			using (FrmCategoryInput d = new FrmCategoryInput())
			{
				d.ShowDialog();
		
				return d.CategoryName;
			}
		}
		
		/// <summary>
		/// The selection is captured first, because clearing DataSource empties SelectedValue. The
		/// removal is written to disk at once, and because the combo is unbound at that point,
		/// SaveConfiguration skips the category path update.
		/// </summary>
		public void RemovePath()
		{
			try
			{
				if (cmbPaths.SelectedValue != null)
				{
					PathFavorite pf = (PathFavorite)cmbPaths.SelectedValue;
					
					cmbPaths.DataSource = null;
					Program.CurrentConfiguration.FavoritePaths.Remove(pf);
					SaveConfiguration();
					LoadConfiguration();
				}
			}
			catch (Exception) {
				MessageBox.Show("Unknown error", "Could not remove this category path.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// Does nothing without a selected category. The chosen folder only goes into txtPath; it
		/// reaches the PathFavorite when txtPath is left or when the form is saved.
		/// </summary>
		private void SelectCategoryFolder()
		{
			if (cmbPaths.SelectedValue != null)
			{
				try {
					using (FolderBrowserDialog fbd = new FolderBrowserDialog())
					{
						DialogResult result = fbd.ShowDialog();
						
						if(result == DialogResult.OK)
						{
							txtPath.Text = fbd.SelectedPath;
						}
					}
				} catch (Exception ex) {
					Trace.WriteLine("Could not select category folder.@"+ ex); ;
				}
			}
		}

		void BtnAddCategoryClick(object sender, System.EventArgs e)
		{
			AddCategoryPath(ShowInputDialog());
		}
		
		void BtnCloseClick(object sender, System.EventArgs e)
		{
			Close();
		}

		private void BtnSaveClick(object sender, System.EventArgs e)
		{
			if (SaveConfiguration())
			{
				MessageBox.Show("Configuration saved to disk.", "Save succeeded.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				BindPathCategories();
			}
		}
		
		private void BindPathCategories()
		{
			cmbPaths.DataSource = null;
			cmbPaths.DataSource = Program.CurrentConfiguration.FavoritePaths;
			cmbPaths.DisplayMember = "Title";
			cmbPaths.ValueMember = "Me";
			
		}
		
		bool _themesLoaded = false;

		private void ChangeTheme()
		{
			if (_themesLoaded)
			{
				IPalette palette = ((Theme)cmbStyles.SelectedValue).Palette;
				
				if (palette != kryptonManager1.GlobalPalette)
				{
					kryptonManager1.GlobalPalette = palette;
				}
			}
		}

		void BtnRemoveCategoryClick(object sender, System.EventArgs e)
		{
			RemovePath();
		}
		
		void BtnBrowseFolderClick(object sender, System.EventArgs e)
		{
			SelectCategoryFolder();
			// Focusing the box means that leaving it later raises TxtPathLeave, which stores and
			// saves the chosen path.
			txtPath.Focus();
		}
		
		/// <summary>
		/// Process.Start with a folder path opens that folder through the Windows shell; an empty
		/// path is skipped.
		/// </summary>
		private static void GotoFolder(string folder)
		{
			if (folder != "")
			{
				try {
					Process.Start(folder);
				} catch (Exception ex) {
					Trace.WriteLine("Could not go to folder " + folder + "@" + ex);
				}
			}
		}
		
		void BtnGotoFolderClick(object sender, System.EventArgs e)
		{
			GotoFolder(txtPath.Text);
		}
		
		void ButtonSpecAny10Click(object sender, EventArgs e)
		{
			GotoFolder(txtDirectory.Text);
		}
		
		void ButtonSpecAny9Click(object sender, EventArgs e)
		{
			SelectSaveFolder();
		}

		/// <summary>
		/// Cycles through the range 1 to 25: 24 becomes 25, and 25 wraps to 1.
		/// </summary>
		void BtnMoreThreadsClick(object sender, EventArgs e)
		{
			int threads = int.Parse(nudThreads.Text);
			
			if (threads <= 24)
			{
				nudThreads.Text = (++threads).ToString();
			}
			else
			{
				nudThreads.Text = "1";
			}
		}

		/// <summary>
		/// Cycles the other way: 2 becomes 1, and 1 or less wraps to 25.
		/// </summary>
		void BtnFewerThreadsClick(object sender, EventArgs e)
		{
			int threads = int.Parse(nudThreads.Text);
			
			if (threads >= 2)
			{
				nudThreads.Text = (--threads).ToString();
			}
			else
			{
				nudThreads.Text = "25";
			}
		}

		void CmbStylesSelectedValueChanged(object sender, EventArgs e)
		{
			ChangeTheme();
		}
		
		/// <summary>
		/// Writes the edited text into the selected PathFavorite; with no selection the cast fails
		/// and nothing changes.
		/// </summary>
		private void SaveCurrentPath()
		{
			try
			{
				((PathFavorite)cmbPaths.SelectedValue).Path = txtPath.Text;
			}
			catch(Exception){}
		}

		/// <summary>
		/// Each time the path box loses focus, the whole configuration is written to disk and the
		/// form is reloaded.
		/// </summary>
		void TxtPathLeave(object sender, EventArgs e)
		{
			SaveCurrentPath();
			SaveConfiguration();
			LoadConfiguration();
		}

		//localizing stuff
		public override void Localize()
		{
			// The base translation runs first; after that, tab titles and button-spec tooltips are
			// set by explicit keys, because they are set apart from the general control text
			// translation.
			base.Localize();
			
			LocMan.TranslateControlTexts(this);
			
			Text = LocMan.Translate("FrmSettings__text");
			tabAccount.Text = LocMan.Translate("FrmSettings_tabAccount_text");
			tabPreferences.Text = LocMan.Translate("FrmSettings_tabPreferences_text");
			tabProxy.Text = LocMan.Translate("FrmSettings_tabProxy_text");
			tabPlugins.Text = LocMan.Translate("FrmSettings_tabPlugins_text");
			tabCategories.Text = LocMan.Translate("FrmSettings_tabCategories_text");

			
			btnRemoveCategory.ToolTipBody = LocMan.Translate("FrmSettings_AddCategory_tooltiptext");
			btnAddCategory.ToolTipBody = LocMan.Translate("FrmSettings_RemoveCategory_tooltiptext");
			
			btnGotoFolder.ToolTipBody = LocMan.Translate("FrmSettings_GotoFolder_tooltiptext");
			btnBrowseFolder.ToolTipBody = LocMan.Translate("FrmSettings_BrowseFolder_tooltiptext");
			
			btnGotoFolderPref.ToolTipBody = LocMan.Translate("FrmSettings_GotoFolder_tooltiptext");
			btnBrowseFolderPref.ToolTipBody = LocMan.Translate("FrmSettings_BrowseFolder_tooltiptext");
		}
		
		/// <summary>
		/// Shows details for the first selected plugin; a double-click with nothing selected does
		/// nothing.
		/// </summary>
		void LstPluginsMouseDoubleClick(object sender, MouseEventArgs e)
		{
			//first check if there are currently selected idexes.
			if (lstPlugins.SelectedIndices.Count > 0)
			{
				((Plugin)lstPlugins.SelectedItems[0].Tag).ShowDetails();
			}
		}

		void BtnGotoFolderPrefClick(object sender, EventArgs e)
		{
			GotoFolder(txtDirectory.Text);
		}

		void BtnBrowseFolderPrefClick(object sender, EventArgs e)
		{
			SelectSaveFolder();
		}
	}
}
