/*
 * Runs the main window of a point-list editor, a menu-driven form around an editable list view
 * that opens, saves, imports and exports point files as GSI, tab-separated text, CSV or DXF and
 * passes the points to a blueprint viewer. Any action that replaces the list first calls
 * ListviewMayBeDropped, which can ask to save unsaved edits. A successful load or save sets
 * currFullPath, currFilename and currFileFormat, and New clears them. Those fields decide where
 * Save writes and what the status bar shows. ChangeLanguage fills the dialog filters and unit
 * abbreviations that the dialogs and UpdateCaption read, so it must run before either is used. The
 * display settings are read from the registry in the constructor and written back when the
 * settings dialog returns OK.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ConstructionDataManager.Blueprint;
using ConstructionDataManager.Helper;
using ConstructionDataManager.Settings;

namespace ConstructionDataManager
{
  public class MainForm : Form
  {
    /// <summary>
    /// Name of the active language. It is static so that other classes can read it through
    /// CurrLanguage. It is set from the registry at start-up and replaced whenever a language menu
    /// item is picked.
    /// </summary>
    private static string currLanguage;
    /// <summary>
    /// Unit abbreviations for the status bar, loaded in the current language by ChangeLanguage.
    /// </summary>
    private string abbrIntFeetDecimal;
    private string abbrMetre;
    private string abbrMillimetre;
    private string abbrUSFeetDecimal;
    private string abbrUSInchDecimal;
    /// <summary>
    /// Set to true in the constructor, and bShowSplashRegister is derived from it as its negation.
    /// </summary>
    private bool appIsRegistered;
    private bool bShowSplashRegister;
    public System.Windows.Forms.Button btnBlueprint;
    /// <summary>
    /// Window title captured right after InitializeComponent, so it holds the designer text
    /// "Construction Data Manager" and not the title later set by ChangeLanguage. Every message box
    /// here uses it as its caption.
    /// </summary>
    private string caption;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Filter index preselected in the open and save dialogs; it is overwritten with the index the
    /// user last chose after each successful load or save.
    /// </summary>
    private int defaultFilterIndex = 3;
    /// <summary>
    /// Format of the file last loaded or saved. Save writes in this format, and while it is DXF the
    /// File menu disables Save.
    /// </summary>
    private FileFormat currFileFormat;
    /// <summary>
    /// Full path and bare file name of the current file. Both are null for a new, unsaved list,
    /// which makes Save fall back to Save As and makes the status bar show emptyFilename.
    /// </summary>
    private string currFilename;
    private string currFullPath;
    private EditableListView editableListView;
    private string emptyFilename;
    /// <summary>
    /// Localized suffix appended to the file name in the status bar while the list has unsaved
    /// edits.
    /// </summary>
    private string fileChanged;
    /// <summary>
    /// Dialog filters in the "description (*.ext)|*.ext" form that FileDialog.Filter expects,
    /// rebuilt on each language change.
    /// </summary>
    private string fileCSVFilter;
    private string fileDXFFilter;
    private string fileGSIFilter;
    private string fileOpenDlgFilter;
    private string fileSaveDlgFilter;
    private string fileTXTFilter;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem menuEdit;
    private System.Windows.Forms.MenuItem menuEdit_Copy;
    private System.Windows.Forms.MenuItem menuEdit_Cut;
    private System.Windows.Forms.MenuItem menuEdit_Delete;
    private System.Windows.Forms.MenuItem menuEdit_Paste;
    private System.Windows.Forms.MenuItem menuEdit_SelectAll;
    private System.Windows.Forms.MenuItem menuFile;
    private System.Windows.Forms.MenuItem menuHelp;
    private System.Windows.Forms.MenuItem menuHelp_About;
    private System.Windows.Forms.MenuItem menuFile_Exit;
    private System.Windows.Forms.MenuItem menuFile_New;
    private System.Windows.Forms.MenuItem menuFile_Open;
    private System.Windows.Forms.MenuItem menuFile_Save;
    private System.Windows.Forms.MenuItem menuFile_SaveAs;
    private System.Windows.Forms.MenuItem menuFile_ShowBlueprint;
    private System.Windows.Forms.MenuItem menuImExport;
    private System.Windows.Forms.MenuItem menuImExport_Export;
    private System.Windows.Forms.MenuItem menuImExport_Export_CSV;
    private System.Windows.Forms.MenuItem menuImExport_Export_TXT;
    private System.Windows.Forms.MenuItem menuImExport_Import;
    private System.Windows.Forms.MenuItem menuImExport_Import_CSV;
    private System.Windows.Forms.MenuItem menuImExport_Import_DXF;
    private System.Windows.Forms.MenuItem menuImExport_Import_TXT;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem menuItem4;
    private System.Windows.Forms.MenuItem menuItem7;
    private System.Windows.Forms.MenuItem menuItem9;
    private System.Windows.Forms.MenuItem menuOptions;
    private System.Windows.Forms.MenuItem menuOptions_Language;
    private System.Windows.Forms.MenuItem menuOptions_UnitsAndCoorOrder;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusConnection;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusFile;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusUnits;
    /// <summary>
    /// Display settings such as unit and coordinate order, filled from the registry in the
    /// constructor and replaced by a new object when the settings dialog is confirmed.
    /// </summary>
    private Settings.General generalSettings = new Settings.General();

    public MainForm()
    {
      // The list view receives this form as its owner.
      this.editableListView = new EditableListView(this);

      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent();

      // Captured before ChangeLanguage runs, so message boxes keep the designer title.
      this.caption = this.Text;

      // Settings must be read before the list view gets them at the end of the constructor.
      RegistryAccess.ReadSettings(this.generalSettings);
      this.InitializeLanguages();
      // If a language is stored, ChangeLanguage loads its strings and also refreshes the status
      // bar. Otherwise only the status bar is refreshed, using whatever strings the fields already
      // hold.
      if (MainForm.currLanguage.Length > 0)
        this.ChangeLanguage();
      else
        this.UpdateCaption(true);

      this.appIsRegistered = true;


      // Always false here because appIsRegistered was just set to true.
      this.bShowSplashRegister = !this.appIsRegistered;


      // Replaces the settings object that InitializeComponent gave the list view with the one read
      // from the registry, and removes any limit on the point count.
      this.editableListView.MaxPoints = Int32.MaxValue;
      this.editableListView.GeneralSettings = this.generalSettings;
    }

    public static string CurrLanguage
    {
      get
      {
        // Read-only access to the static language name, which changes only through
        // ChangeCurrentLanguage.
        return MainForm.currLanguage;
      }
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static private void Main()
    {
      Control.CheckForIllegalCrossThreadCalls = false;
      try
      {
        // Any exception that escapes the message loop ends up in the catch block below and is
        // shown as a full exception text with a localized "Error" caption.
        Application.Run(new MainForm());
      }
      catch (Exception ex)
      {
        string caption = Language.GetText("E_ERROR", "Error");
        MessageBox.Show(ex.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only a managed dispose releases the designer's component container, which includes the
      // main menu. The base class then disposes the controls.
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ConstructionDataManager.Settings.General general1 = new ConstructionDataManager.Settings.General();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.editableListView = new EditableListView(this);
      this.btnBlueprint = new System.Windows.Forms.Button();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusFile = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusConnection = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusUnits = new System.Windows.Forms.ToolStripStatusLabel();
      this.menuFile_New = new System.Windows.Forms.MenuItem();
      this.menuFile_Open = new System.Windows.Forms.MenuItem();
      this.menuFile_Save = new System.Windows.Forms.MenuItem();
      this.menuFile_SaveAs = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.menuFile_ShowBlueprint = new System.Windows.Forms.MenuItem();
      this.menuItem4 = new System.Windows.Forms.MenuItem();
      this.menuItem3 = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.menuFile_Exit = new System.Windows.Forms.MenuItem();
      this.menuFile = new System.Windows.Forms.MenuItem();
      this.menuEdit_Cut = new System.Windows.Forms.MenuItem();
      this.menuEdit_Copy = new System.Windows.Forms.MenuItem();
      this.menuEdit_Paste = new System.Windows.Forms.MenuItem();
      this.menuEdit_Delete = new System.Windows.Forms.MenuItem();
      this.menuItem7 = new System.Windows.Forms.MenuItem();
      this.menuEdit_SelectAll = new System.Windows.Forms.MenuItem();
      this.menuItem9 = new System.Windows.Forms.MenuItem();
      this.menuEdit = new System.Windows.Forms.MenuItem();
      this.menuImExport_Import_CSV = new System.Windows.Forms.MenuItem();
      this.menuImExport_Import_TXT = new System.Windows.Forms.MenuItem();
      this.menuImExport_Import_DXF = new System.Windows.Forms.MenuItem();
      this.menuImExport_Import = new System.Windows.Forms.MenuItem();
      this.menuImExport_Export_CSV = new System.Windows.Forms.MenuItem();
      this.menuImExport_Export_TXT = new System.Windows.Forms.MenuItem();
      this.menuImExport_Export = new System.Windows.Forms.MenuItem();
      this.menuImExport = new System.Windows.Forms.MenuItem();
      this.menuOptions_Language = new System.Windows.Forms.MenuItem();
      this.menuOptions_UnitsAndCoorOrder = new System.Windows.Forms.MenuItem();
      this.menuOptions = new System.Windows.Forms.MenuItem();
      this.menuHelp_About = new System.Windows.Forms.MenuItem();
      this.menuHelp = new System.Windows.Forms.MenuItem();
      this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // editableListView
      // 
      this.editableListView.AllowDrop = true;
      this.editableListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      general1.CoordOrder = ConstructionDataManager.CoordOrder.EastNorth;
      general1.DisplayUnit = ConstructionDataManager.DisplayUnit.Metre;
      general1.ShowDescriptor = false;
      general1.ShowHeight = false;
      this.editableListView.GeneralSettings = general1;
      this.editableListView.IsDirty = false;
      this.editableListView.Location = new System.Drawing.Point(15, 56);
      this.editableListView.MaxPoints = 2147483647;
      this.editableListView.Name = "editableListView";
      this.editableListView.Size = new System.Drawing.Size(675, 343);
      this.editableListView.TabIndex = 2;
      this.editableListView.DirtyChanged += new System.EventHandler(this.editableListView_DirtyChanged);
      this.editableListView.Load += new System.EventHandler(this.editableListView_Load);
      // 
      // btnBlueprint
      // 
      this.btnBlueprint.Location = new System.Drawing.Point(15, 12);
      this.btnBlueprint.Name = "btnBlueprint";
      this.btnBlueprint.Size = new System.Drawing.Size(673, 24);
      this.btnBlueprint.TabIndex = 3;
      this.btnBlueprint.Text = "Data Viewer";
      this.btnBlueprint.UseVisualStyleBackColor = true;
      this.btnBlueprint.Click += new System.EventHandler(this.buttonBlueprint_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusFile,
            this.toolStripStatusConnection,
            this.toolStripStatusUnits});
      this.statusStrip1.Location = new System.Drawing.Point(0, 408);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(700, 22);
      this.statusStrip1.TabIndex = 4;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusFile
      // 
      this.toolStripStatusFile.AutoSize = false;
      this.toolStripStatusFile.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
      this.toolStripStatusFile.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
      this.toolStripStatusFile.Name = "toolStripStatusFile";
      this.toolStripStatusFile.Size = new System.Drawing.Size(200, 17);
      // 
      // toolStripStatusConnection
      // 
      this.toolStripStatusConnection.AutoSize = false;
      this.toolStripStatusConnection.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
      this.toolStripStatusConnection.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
      this.toolStripStatusConnection.Name = "toolStripStatusConnection";
      this.toolStripStatusConnection.Size = new System.Drawing.Size(200, 17);
      // 
      // toolStripStatusUnits
      // 
      this.toolStripStatusUnits.AutoSize = false;
      this.toolStripStatusUnits.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
      this.toolStripStatusUnits.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
      this.toolStripStatusUnits.Name = "toolStripStatusUnits";
      this.toolStripStatusUnits.Size = new System.Drawing.Size(200, 17);
      // 
      // menuFile_New
      // 
      this.menuFile_New.Index = 0;
      this.menuFile_New.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
      this.menuFile_New.Text = "New";
      this.menuFile_New.Click += new System.EventHandler(this.menuFile_New_Click);
      // 
      // menuFile_Open
      // 
      this.menuFile_Open.Index = 1;
      this.menuFile_Open.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
      this.menuFile_Open.Text = "&Open File...";
      this.menuFile_Open.Click += new System.EventHandler(this.menuFile_Open_Click);
      // 
      // menuFile_Save
      // 
      this.menuFile_Save.Index = 2;
      this.menuFile_Save.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
      this.menuFile_Save.Text = "&Save to File...";
      this.menuFile_Save.Click += new System.EventHandler(this.menuFile_Save_Click);
      // 
      // menuFile_SaveAs
      // 
      this.menuFile_SaveAs.Index = 3;
      this.menuFile_SaveAs.Text = "Save to File &As...";
      this.menuFile_SaveAs.Click += new System.EventHandler(this.menuFile_SaveAs_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Index = 4;
      this.menuItem2.Text = "-";
      // 
      // menuFile_ShowBlueprint
      // 
      this.menuFile_ShowBlueprint.Index = 5;
      this.menuFile_ShowBlueprint.Text = "Data Viewer";
      this.menuFile_ShowBlueprint.Click += new System.EventHandler(this.menuFile_ShowBlueprint_Click);
      // 
      // menuItem4
      // 
      this.menuItem4.Index = -1;
      this.menuItem4.Text = "-";
      // 
      // menuItem3
      // 
      this.menuItem3.Index = -1;
      this.menuItem3.Text = "-";
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 6;
      this.menuItem1.Text = "-";
      // 
      // menuFile_Exit
      // 
      this.menuFile_Exit.Index = 7;
      this.menuFile_Exit.Text = "Exit";
      this.menuFile_Exit.Click += new System.EventHandler(this.menuFile_Exit_Click);
      // 
      // menuFile
      // 
      this.menuFile.Index = 0;
      this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile_New,
            this.menuFile_Open,
            this.menuFile_Save,
            this.menuFile_SaveAs,
            this.menuItem2,
            this.menuFile_ShowBlueprint,
            this.menuItem1,
            this.menuFile_Exit});
      this.menuFile.Text = "File";
      this.menuFile.Popup += new System.EventHandler(this.menuFile_Popup);
      // 
      // menuEdit_Cut
      // 
      this.menuEdit_Cut.Index = 0;
      this.menuEdit_Cut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
      this.menuEdit_Cut.Text = "Cu&t";
      this.menuEdit_Cut.Click += new System.EventHandler(this.menuEdit_Cut_Click);
      // 
      // menuEdit_Copy
      // 
      this.menuEdit_Copy.Index = 1;
      this.menuEdit_Copy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.menuEdit_Copy.Text = "&Copy";
      this.menuEdit_Copy.Click += new System.EventHandler(this.menuEdit_Copy_Click);
      // 
      // menuEdit_Paste
      // 
      this.menuEdit_Paste.Index = 2;
      this.menuEdit_Paste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
      this.menuEdit_Paste.Text = "&Paste";
      this.menuEdit_Paste.Click += new System.EventHandler(this.menuEdit_Paste_Click);
      // 
      // menuEdit_Delete
      // 
      this.menuEdit_Delete.Index = 3;
      this.menuEdit_Delete.Shortcut = System.Windows.Forms.Shortcut.Del;
      this.menuEdit_Delete.Text = "&Delete";
      this.menuEdit_Delete.Click += new System.EventHandler(this.menuEdit_Delete_Click);
      // 
      // menuItem7
      // 
      this.menuItem7.Index = 4;
      this.menuItem7.Text = "-";
      // 
      // menuEdit_SelectAll
      // 
      this.menuEdit_SelectAll.Index = 5;
      this.menuEdit_SelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
      this.menuEdit_SelectAll.Text = "Select &All";
      this.menuEdit_SelectAll.Click += new System.EventHandler(this.menuEdit_SelectAll_Click);
      // 
      // menuItem9
      // 
      this.menuItem9.Index = 6;
      this.menuItem9.Text = "-";
      this.menuItem9.Visible = false;
      // 
      // menuEdit
      // 
      this.menuEdit.Index = 1;
      this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuEdit_Cut,
            this.menuEdit_Copy,
            this.menuEdit_Paste,
            this.menuEdit_Delete,
            this.menuItem7,
            this.menuEdit_SelectAll,
            this.menuItem9});
      this.menuEdit.Text = "Edit";
      this.menuEdit.Popup += new System.EventHandler(this.menuEdit_Popup);
      // 
      // menuImExport_Import_CSV
      // 
      this.menuImExport_Import_CSV.Index = 0;
      this.menuImExport_Import_CSV.Text = "CSV-File";
      this.menuImExport_Import_CSV.Click += new System.EventHandler(this.menuImExport_Import_CSV_Click);
      // 
      // menuImExport_Import_TXT
      // 
      this.menuImExport_Import_TXT.Index = 1;
      this.menuImExport_Import_TXT.Text = "TXT-File";
      this.menuImExport_Import_TXT.Click += new System.EventHandler(this.menuImExport_Import_TXT_Click);
      // 
      // menuImExport_Import_DXF
      // 
      this.menuImExport_Import_DXF.Index = 2;
      this.menuImExport_Import_DXF.Text = "DXF-File";
      this.menuImExport_Import_DXF.Click += new System.EventHandler(this.menuImExport_Import_DXF_Click);
      // 
      // menuImExport_Import
      // 
      this.menuImExport_Import.Index = 0;
      this.menuImExport_Import.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuImExport_Import_CSV,
            this.menuImExport_Import_TXT,
            this.menuImExport_Import_DXF});
      this.menuImExport_Import.Text = "Import";
      // 
      // menuImExport_Export_CSV
      // 
      this.menuImExport_Export_CSV.Index = 0;
      this.menuImExport_Export_CSV.Text = "CSV-File";
      this.menuImExport_Export_CSV.Click += new System.EventHandler(this.menuImExport_Export_CSV_Click);
      // 
      // menuImExport_Export_TXT
      // 
      this.menuImExport_Export_TXT.Index = 1;
      this.menuImExport_Export_TXT.Text = "Txt-File";
      this.menuImExport_Export_TXT.Click += new System.EventHandler(this.menuImExport_Export_TXT_Click);
      // 
      // menuImExport_Export
      // 
      this.menuImExport_Export.Index = 1;
      this.menuImExport_Export.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuImExport_Export_CSV,
            this.menuImExport_Export_TXT});
      this.menuImExport_Export.Text = "Export";
      // 
      // menuImExport
      // 
      this.menuImExport.Index = 2;
      this.menuImExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuImExport_Import,
            this.menuImExport_Export});
      this.menuImExport.Text = "Im/Export";
      // 
      // menuOptions_Language
      // 
      this.menuOptions_Language.Index = 0;
      this.menuOptions_Language.Text = "Language";
      this.menuOptions_Language.Click += new System.EventHandler(this.menuOptions_Language_Click);
      // 
      // menuOptions_UnitsAndCoorOrder
      // 
      this.menuOptions_UnitsAndCoorOrder.Index = 1;
      this.menuOptions_UnitsAndCoorOrder.Text = "Settings…";
      this.menuOptions_UnitsAndCoorOrder.Click += new System.EventHandler(this.menuOptions_UnitsAndCoorOrder_Click);
      // 
      // menuOptions
      // 
      this.menuOptions.Index = 3;
      this.menuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuOptions_Language,
            this.menuOptions_UnitsAndCoorOrder});
      this.menuOptions.Text = "Options";
      // 
      // menuHelp_About
      // 
      this.menuHelp_About.Index = 0;
      this.menuHelp_About.Text = "About";
      this.menuHelp_About.Click += new System.EventHandler(this.menuHelp_About_Click);
      // 
      // menuHelp
      // 
      this.menuHelp.Index = 4;
      this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelp_About});
      this.menuHelp.Text = "?";
      // 
      // mainMenu
      // 
      this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuImExport,
            this.menuOptions,
            this.menuHelp});
      // 
      // MainForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(700, 430);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.btnBlueprint);
      this.Controls.Add(this.editableListView);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Menu = this.mainMenu;
      this.MinimumSize = new System.Drawing.Size(584, 405);
      this.Name = "MainForm";
      this.Text = "Construction Data Manager";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    public void BtnBlueprint_Enable(bool enable)
    {
      this.btnBlueprint.Enabled = enable;
    }

    /// <summary>
    /// Fills two status bar fields. The file field shows the current or placeholder name, plus the
    /// changed marker while the list is dirty. The unit field shows the localized "Unit:" label and
    /// an abbreviation picked by DisplayUnit: every US feet or inch unit shares the US-feet
    /// abbreviation, and Metre and Millimetre share the metre one.
    /// </summary>
    public void UpdateCaption(bool enableDisplayContype)
    {
      string statusText = "";
      // A null file name means the list was never saved or loaded, so the localized placeholder is
      // shown instead.
      statusText += this.currFilename != null ? this.currFilename : this.emptyFilename;
      if (this.editableListView.IsDirty) { statusText += " " + this.fileChanged; }
      this.toolStripStatusFile.Text = statusText;
      statusText = Language.GetText("SET_UNIT", "Unit") + ": ";
      switch (generalSettings.DisplayUnit)
      {
        case DisplayUnit.Metre:
        case DisplayUnit.Millimetre: { statusText += this.abbrMetre; break; }
        case DisplayUnit.USFeetInch16:
        case DisplayUnit.USFeetDecimal:
        case DisplayUnit.USInch16:
        case DisplayUnit.USInchDecimal: { statusText += this.abbrUSFeetDecimal; break; }
        case DisplayUnit.IntFeetDecimal: { statusText += this.abbrIntFeetDecimal; break; }
      }
      this.toolStripStatusUnits.Text = statusText;
    }

    /// <summary>
    /// Shows a save dialog with the given filter and title, then writes the list in the format
    /// implied by the chosen file's extension. The current-file fields change only when the write
    /// succeeds, so a later Save goes to that file. Returns false if the user cancels or SaveToFile
    /// fails.
    /// </summary>
    private bool SaveFileWithDialog(string filter, string dlgTitle)
    {
      SaveFileDialog dlg = new SaveFileDialog();

      dlg.Filter = filter;
      dlg.FilterIndex = this.defaultFilterIndex;
      dlg.Title = dlgTitle;
      dlg.RestoreDirectory = true;

      // The name is proposed without its extension so that the extension of the selected filter is
      // used.
      dlg.FileName = this.currFilename != null ? Path.GetFileNameWithoutExtension(this.currFilename) : this.emptyFilename;

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        FileFormat fileFormat = this.FileFormatFromFilename(dlg.FileName);
        // The list is marked clean and the file state is taken over only after a successful write.
        // A failed write leaves the list dirty and the previous file current.
        if (this.editableListView.SaveToFile(dlg.FileName, fileFormat) == true)
        {
          this.editableListView.IsDirty = false;
          this.currFileFormat = fileFormat;
          this.currFullPath = dlg.FileName;
          this.currFilename = Path.GetFileName(dlg.FileName);
          this.defaultFilterIndex = dlg.FilterIndex;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Decides whether the list may be replaced or the form closed. A clean list returns true at
    /// once. For a dirty list the user is asked: No discards the edits, Cancel aborts, and Yes
    /// opens a GSI Save As dialog, which returns true only if that save succeeds.
    /// </summary>
    private bool ListviewMayBeDropped()
    {
      if (this.editableListView.IsDirty)
      {
        string fn = this.currFilename != null ? this.currFilename : this.emptyFilename;
        string location = Language.GetText("E_POINTS_CHANGED1", "Points in the file '$FILENAME$' have been changed.");
        location = location.Replace("$FILENAME$", fn);
        string msg = Language.GetText("E_POINTS_CHANGED2", "Store current changes?");
        msg = location + Environment.NewLine + Environment.NewLine + msg;
        DialogResult result = MessageBox.Show(this, msg, this.caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
        if (result == DialogResult.No) { return true; }
        if (result == DialogResult.Cancel) { return false; }

        // If the user cancels this dialog or the write fails, the whole action is aborted, so
        // unsaved edits are never silently lost.
        if (this.SaveFileWithDialog(this.fileGSIFilter, "Save as") == false) { return false; }
      }
      return true;
    }

    /// <summary>
    /// Maps a file name to a format by its lower-cased ending, with no dot required. For example
    /// "Site.GSI" gives GSI and "points.csv" gives CSV, while "notes.dat" or a name without an
    /// extension falls through to Text.
    /// </summary>
    private FileFormat FileFormatFromFilename(string name)
    {
      name = name.ToLower();
      if (name.EndsWith("gsi")) return FileFormat.GSI;
      if (name.EndsWith("dxf")) return FileFormat.DXF;
      if (name.EndsWith("csv")) return FileFormat.CSV;
      return FileFormat.Text;
    }

    /// <summary>
    /// Builds the Language submenu with one item per entry from Language.GetLanguageFiles. The item
    /// whose text equals the stored language is checked, and each item's Click calls
    /// menuOptions_Languageitem_click, which switches language by that text.
    /// </summary>
    private void InitializeLanguages()
    {
      MainForm.currLanguage = RegistryAccess.ReadLanguage();
      ArrayList langFiles = Language.GetLanguageFiles();

      foreach (string s in langFiles)
      {
        MenuItem item = new MenuItem();
        item.Text = s;
        item.Checked = s == MainForm.currLanguage;
        item.Click += new System.EventHandler(this.menuOptions_Languageitem_click);
        this.menuOptions_Language.MenuItems.Add(item);
      }
    }

    /// <summary>
    /// Stores the new language in the static field and the registry, moves the check mark to the
    /// item with matching text, and then reloads all strings.
    /// </summary>
    private void ChangeCurrentLanguage(string language)
    {
      MainForm.currLanguage = language;
      RegistryAccess.WriteLanguage(MainForm.currLanguage);
      foreach (MenuItem item in this.menuOptions_Language.MenuItems)
        item.Checked = item.Text == MainForm.currLanguage;

      this.ChangeLanguage();
    }

    /// <summary>
    /// Reloads every user-visible string for the current language. The filters and abbreviations it
    /// sets are read later by the dialogs and UpdateCaption, so this must run before them. It ends
    /// by refreshing the status bar and the list view's own texts.
    /// </summary>
    private void ChangeLanguage()
    {
      this.Text = "GSI Converter";
      this.emptyFilename = Language.GetText("FH_EMPTY_FILENAME", "NewFile");
      this.fileChanged = Language.GetText("FH_CHANGED_APPENDIX", "(changed)");                                       

      string txt = Language.GetText("FH_TXT_DESC", "Text files (Tabstop-separated)");
      string csv = Language.GetText("FH_CSV_DESC", "CSV files (Comma-separated)");
      string gsi = Language.GetText("FH_GSI_DESC", "GSI files");
      string dxf = Language.GetText("FH_DXF_DESC", "DXF files");
      // The full open filter lists four types and the full save filter only three, with DXF left
      // out of saving. The single-type filters below are the ones the import, export and GSI
      // dialogs use.
      this.fileOpenDlgFilter = txt + " (*.txt)|*.txt|" +
                               csv + " (*.csv)|*.csv|" +
                               gsi + " (*.gsi)|*.gsi|" +
                               dxf + " (*.dxf)|*.dxf";
      this.fileCSVFilter = csv + " (*.csv)|*.csv";
      this.fileTXTFilter = txt + " (*.txt)|*.txt";
      this.fileGSIFilter = gsi + " (*.gsi)|*.gsi";
      this.fileDXFFilter = dxf + " (*.dxf)|*.dxf";
      this.fileSaveDlgFilter = txt + " (*.txt)|*.txt|" +
                               csv + " (*.csv)|*.csv|" +
                               gsi + " (*.gsi)|*.gsi";

      this.abbrMetre = Language.GetText("ABBR_METRE", "Metre");
      this.abbrIntFeetDecimal = Language.GetText("ABBR_INTFEET", "Int.Feet");
      this.abbrUSFeetDecimal = Language.GetText("ABBR_USFEET", "US Feet");
      this.abbrMillimetre = Language.GetText("ABBR_MILLIMETRE", "Millimetre");
      this.abbrUSInchDecimal = Language.GetText("ABBR_USINCH", "US Inch");

      // For these controls the current text is passed as the fallback, so a missing key should
      // leave the control's previous text in place.
      this.btnBlueprint.Text         = Language.GetText("B_MNU_BLUEPRINT",    this.btnBlueprint.Text);
      this.menuFile.Text             = Language.GetText("B_MNU_FILE",         this.menuFile.Text);
      this.menuFile_New.Text         = Language.GetText("B_MNU_NEW",          this.menuFile_New.Text);
      this.menuFile_Open.Text        = Language.GetText("B_MNU_OPEN",         this.menuFile_Open.Text);
      this.menuFile_Save.Text        = Language.GetText("B_MNU_SAVE",         this.menuFile_Save.Text);
      this.menuFile_SaveAs.Text      = Language.GetText("B_MNU_SAVE_AS",      this.menuFile_SaveAs.Text);
      this.menuFile_ShowBlueprint.Text = Language.GetText("B_MNU_BLUEPRINT",  this.menuFile_ShowBlueprint.Text);
      this.menuFile_Exit.Text        = Language.GetText("B_MNU_EXIT",         this.menuFile_Exit.Text);
      this.menuEdit.Text             = Language.GetText("B_MNU_EDIT",         this.menuEdit.Text);
      this.menuEdit_Cut.Text         = Language.GetText("B_MNU_CUT",          this.menuEdit_Cut.Text);
      this.menuEdit_Copy.Text        = Language.GetText("B_MNU_COPY",         this.menuEdit_Copy.Text);
      this.menuEdit_Paste.Text       = Language.GetText("B_MNU_PASTE",        this.menuEdit_Paste.Text);
      this.menuEdit_Delete.Text      = Language.GetText("B_MNU_DELETE",       this.menuEdit_Delete.Text);
      this.menuEdit_SelectAll.Text   = Language.GetText("B_MNU_SELECT_ALL",   this.menuEdit_SelectAll.Text);
      this.menuOptions_UnitsAndCoorOrder.Text = Language.GetText("B_MNU_SETTINGS", this.menuOptions_UnitsAndCoorOrder.Text);
      this.menuOptions_Language.Text = Language.GetText("B_MNU_LANGUAGE",    this.menuOptions_Language.Text);

      // These entries fall back to fixed English text instead of the control's current text.
      this.menuImExport.Text         = Language.GetText("MF_IM_EX",   "Im/Export");
      this.menuImExport_Import.Text  = Language.GetText("MF_IMPORT",  "Import");
      this.menuImExport_Import_CSV.Text = Language.GetText("MF_CSV",  "CSV-File");
      this.menuImExport_Import_TXT.Text = Language.GetText("MF_TXT",  "TXT-File");
      this.menuImExport_Import_DXF.Text = Language.GetText("MF_DXF",  "DXF-File");
      this.menuImExport_Export.Text  = Language.GetText("MF_EXPORT",  "Export");
      this.menuImExport_Export_CSV.Text = Language.GetText("MF_CSV",  "CSV-File");
      this.menuImExport_Export_TXT.Text = Language.GetText("MF_TXT",  "TXT-File");
      this.menuOptions.Text          = Language.GetText("MF_OPTIONS", "Options");
      this.menuHelp_About.Text       = Language.GetText("B_MNU_ABOUT", this.menuHelp_About.Text);

      this.UpdateCaption(true);
      this.editableListView.ChangeLanguage();
    }

    private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Cancelling the close keeps the window open when the user cancels the save prompt or the
      // save fails.
      if (this.ListviewMayBeDropped() == false) { e.Cancel = true; return; }
    }

    private void menuFile_New_Click(object sender, System.EventArgs e)
    {
      if (!this.ListviewMayBeDropped()) { return; }
      // The list is cleared only after the user has agreed to drop or save it. Clearing the path
      // and name makes the next Save behave like Save As.
      this.editableListView.Clear();
      this.currFullPath = null;
      this.currFilename = null;
      this.UpdateCaption(true);
    }

    private void menuFile_Open_Click(object sender, System.EventArgs e)
    {
      if (!this.ListviewMayBeDropped()) { return; }

      OpenFileDialog dlg = new OpenFileDialog();

      // The open dialog offers GSI files only. The format is still taken from the chosen name, so
      // it matches whatever file is picked.
      dlg.Filter = this.fileGSIFilter;
      dlg.FilterIndex = this.defaultFilterIndex;
      dlg.RestoreDirectory = true;

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        FileFormat fileFormat = this.FileFormatFromFilename(dlg.FileName);
        // Passed by reference, so after loading it holds the unit of the file's data and can be
        // compared with the current setting.
        DisplayUnit unit = this.generalSettings.DisplayUnit;

          if (this.editableListView.OpenFromFile(dlg.FileName, fileFormat, ref unit, false) == true)
        {
          this.editableListView.IsDirty = false;
          this.currFileFormat = fileFormat;
          this.currFullPath = dlg.FileName;
          this.currFilename = Path.GetFileName(dlg.FileName);
          this.defaultFilterIndex = dlg.FilterIndex;

          // The user is asked only when exactly one of the two units is Metre. For example, a
          // current Metre setting and loaded USFeetDecimal data trigger the question, while
          // USFeetDecimal and IntFeetDecimal do not.
          if ((this.generalSettings.DisplayUnit == DisplayUnit.Metre && unit != DisplayUnit.Metre)
            || (this.generalSettings.DisplayUnit != DisplayUnit.Metre && unit == DisplayUnit.Metre))
          {
            string msg = Language.GetText("E_UNIT_DIFFERS1", "Unit of loaded data differs from current unit.");
            msg += Environment.NewLine + Environment.NewLine + Language.GetText("E_UNIT_DIFFERS2", "Switch to unit of data?");

            DialogResult result = MessageBox.Show(this, msg, this.caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
              // Accepting changes the shared settings object and hands it back to the list view.
              // The change is not written to the registry here.
              this.generalSettings.DisplayUnit = unit;
              this.editableListView.GeneralSettings = this.generalSettings;
            }
          }

          this.UpdateCaption(true);
        }
      }
    }

    private void menuFile_Save_Click(object sender, System.EventArgs e)
    {
      // A list without a backing file is routed to Save As so the user can pick a name.
      if (this.currFullPath == null) { this.menuFile_SaveAs_Click(sender, e); return; }
      // A failed write returns early, so the list stays dirty and the status bar keeps the changed
      // marker.
      if (!this.editableListView.SaveToFile(this.currFullPath, this.currFileFormat)) { return; }
      this.editableListView.IsDirty = false;
      this.UpdateCaption(true);
    }

    private void menuFile_SaveAs_Click(object sender, System.EventArgs e)
    {
      // The result is ignored because SaveFileWithDialog updates the file state itself, and the
      // status bar is refreshed in either case.
      this.SaveFileWithDialog(this.fileGSIFilter, "Save as");
      this.UpdateCaption(true);
    }

    private void menuFile_Download_Click(object sender, System.EventArgs e)
    {
      if (!this.ListviewMayBeDropped()) { return; }
      this.editableListView.Clear();
      this.currFullPath = null;
      this.currFilename = null;

      this.UpdateCaption(true);

      ArrayList allPoints = new ArrayList();

      if (allPoints.Count == 0) { return; }

      int duplicatedPointIDCounter = 0;
      // Appends the collected points to the list and returns their unit. The counter reports how
      // many duplicate point IDs were cleared, and a message is shown if there were any.
      DisplayUnit displayUnit = this.editableListView.AppendPointsFromTextGSI(allPoints, ref duplicatedPointIDCounter);

      if (duplicatedPointIDCounter > 0) { this.editableListView.ShowDuplicatePointIDsClearedMessageBox(); }

      // Uses the same rule as after opening a file: the user is asked only when exactly one side
      // uses Metre.
      if ((this.generalSettings.DisplayUnit == DisplayUnit.Metre && displayUnit != DisplayUnit.Metre)
        || (this.generalSettings.DisplayUnit != DisplayUnit.Metre && displayUnit == DisplayUnit.Metre))
      {
        string msg = Language.GetText("E_UNIT_DIFFERS1", "Unit of loaded data differs from current unit.");
        msg += Environment.NewLine + Environment.NewLine + Language.GetText("E_UNIT_DIFFERS2", "Switch to unit of data?");

        DialogResult result = MessageBox.Show(this, msg, this.caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (result == DialogResult.Yes)
        {
          this.generalSettings.DisplayUnit = displayUnit;
          this.editableListView.GeneralSettings = this.generalSettings;
        }
        this.UpdateCaption(true);
      }
    }

    /// <summary>
    /// Opens the blueprint viewer as a modal dialog with a snapshot of all point data and the list
    /// view's settings. It does nothing when point-ID validation fails or the list is empty. The
    /// form is disposed as soon as the dialog closes.
    /// </summary>
    private void menuFile_ShowBlueprint_Click(object sender, System.EventArgs e)
    {
      if (!this.editableListView.ValidateAllPointID()) { return; }
      if (this.editableListView.ItemsCount == 0) { return; }
      ArrayList points = this.editableListView.GetAllPointData();
      BlueprintForm blueprintView = new BlueprintForm(points, this.editableListView.GeneralSettings);
      blueprintView.ShowDialog();
      blueprintView.Dispose();
    }

    /// <summary>
    /// Runs each time the File menu opens, so the enabled states always match the current list and
    /// file.
    /// </summary>
    private void menuFile_Popup(object sender, System.EventArgs e)
    {
      this.menuFile_ShowBlueprint.Enabled = (this.editableListView.ItemsCount > 0);
      // While the current file is DXF, Save is disabled and the user has to save under another
      // format with Save As.
      if (FileFormat.DXF == this.currFileFormat) { this.menuFile_Save.Enabled = false; return; }
      this.menuFile_Save.Enabled = true;
    }

    private void menuFile_Exit_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void menuEdit_Popup(object sender, System.EventArgs e)
    {
      IDataObject iData = Clipboard.GetDataObject();

      // Cut, Copy and Delete need at least one selected row.
      this.menuEdit_Cut.Enabled = (this.editableListView.SelectedItemsCount > 0);
      this.menuEdit_Copy.Enabled = (this.editableListView.SelectedItemsCount > 0);
      // Paste is offered for Unicode text or CSV clipboard data, the forms the list view's Paste
      // is handed. Mono gives no data object for an empty clipboard.
      this.menuEdit_Paste.Enabled = iData != null && ((iData.GetDataPresent(DataFormats.UnicodeText) || iData.GetDataPresent(DataFormats.CommaSeparatedValue)));
      this.menuEdit_Delete.Enabled = (this.editableListView.SelectedItemsCount > 0);
    }

    private void menuEdit_Cut_Click(object sender, System.EventArgs e)
    {
      // Copying must come before deleting, otherwise the selection would be empty when it is
      // copied.
      this.editableListView.CopySelectedItems();
      this.editableListView.DeleteSelectedItems();
    }

    private void menuEdit_Copy_Click(object sender, System.EventArgs e)
    {
      this.editableListView.CopySelectedItems();
    }

    private void menuEdit_Paste_Click(object sender, System.EventArgs e)
    {
      IDataObject iData = Clipboard.GetDataObject();
      // The data object is passed to the list view only when the clipboard returned one.
      if (iData != null) { this.editableListView.Paste(iData); }
    }

    private void menuEdit_Delete_Click(object sender, System.EventArgs e)
    {
      this.editableListView.DeleteSelectedItems();
    }

    private void menuEdit_SelectAll_Click(object sender, System.EventArgs e)
    {
      this.editableListView.SelectAll();
    }

    private void menuHelp_About_Click(object sender, System.EventArgs e)
    {
      // The using block disposes the About form once its modal dialog closes.
      using (AboutForm about = new AboutForm()) { about.ShowDialog(this); }
    }

    private void menuOptions_Languageitem_click(object sender, System.EventArgs e)
    {
      // Each language item's text is the language name, so it is passed on unchanged.
      MenuItem mItem = (MenuItem)sender;
      this.ChangeCurrentLanguage(mItem.Text);
    }

    private void editableListView_DirtyChanged(object sender, System.EventArgs e)
    {
      // Keeps the changed marker in the status bar in step with the list view's dirty flag.
      this.UpdateCaption(true);
    }

    private void editableListView_Load(object sender, System.EventArgs e)
    {
    }

    private void buttonBlueprint_Click(object sender, System.EventArgs e)
    {
      // The button and the menu entry share the same checks and viewer code.
      this.menuFile_ShowBlueprint_Click(sender, e);
    }

    private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // The button's enabled state is recomputed on every repaint, so it follows the item count
      // without other code having to update it.
      this.btnBlueprint.Enabled = (this.editableListView.ItemsCount != 0);
    }

    private void menuOptions_Language_Click(object sender, System.EventArgs e)
    {
      // Switches language using the sender's text, in the same way as the generated language
      // items.
      MenuItem mItem = (MenuItem)sender;
      this.ChangeCurrentLanguage(mItem.Text);
    }

    private void menuOptions_UnitsAndCoorOrder_Click(object sender, System.EventArgs e)
    {
      // The dialog edits a clone, so cancelling leaves the current settings unchanged.
      GeneralForm general = new GeneralForm((Settings.General)this.generalSettings.Clone());
      if (general.ShowDialog() == DialogResult.OK)
      {
        // On OK the edited object becomes the settings, is written to the registry, and is passed
        // to the list view so that its display follows the new unit and order.
        this.generalSettings = general.GeneralSettings;
        RegistryAccess.WriteSettings(generalSettings);
        this.UpdateCaption(true);

        this.editableListView.GeneralSettings = this.generalSettings;
      }
    }

    /// <summary>
    /// Imports one file type chosen by the caller's filter. It works like Open except that the
    /// final OpenFromFile argument is true, and it applies the same rule for asking about the unit.
    /// A successful import makes the imported file the current file, so a later Save writes back to
    /// it in its own format, except for DXF, where Save is disabled.
    /// </summary>
    private void ImportFile(string fileFilter)
    {
      if (this.ListviewMayBeDropped() == false) { return; }

      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Filter = fileFilter;
      dlg.Title = "Import";
      dlg.FilterIndex = this.defaultFilterIndex;
      dlg.RestoreDirectory = true;

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        FileFormat fileFormat = this.FileFormatFromFilename(dlg.FileName);
        DisplayUnit unit = this.generalSettings.DisplayUnit;

        if (this.editableListView.OpenFromFile(dlg.FileName, fileFormat, ref unit, true) == true)
        {
          this.editableListView.IsDirty = false;
          this.currFileFormat = fileFormat;
          this.currFullPath = dlg.FileName;
          this.currFilename = Path.GetFileName(dlg.FileName);
          this.defaultFilterIndex = dlg.FilterIndex;

          // As with Open, the user is asked only when exactly one of the current and loaded units
          // is Metre.
          if ((this.generalSettings.DisplayUnit == DisplayUnit.Metre && unit != DisplayUnit.Metre)
            || (this.generalSettings.DisplayUnit != DisplayUnit.Metre && unit == DisplayUnit.Metre))
          {
            string msg = Language.GetText("E_UNIT_DIFFERS1", "Unit of loaded data differs from current unit.");
            msg += Environment.NewLine + Environment.NewLine + Language.GetText("E_UNIT_DIFFERS2", "Switch to unit of data?");

            DialogResult result = MessageBox.Show(this, msg, this.caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
              this.generalSettings.DisplayUnit = unit;
              this.editableListView.GeneralSettings = this.generalSettings;
            }
          }

          this.UpdateCaption(true);
        }
      }
    }

    private void menuImExport_Import_CSV_Click(object sender, System.EventArgs e)
    {
      this.ImportFile(this.fileCSVFilter);
    }

    private void menuImExport_Import_TXT_Click(object sender, System.EventArgs e)
    {
      this.ImportFile(this.fileTXTFilter);
    }

    private void menuImExport_Import_DXF_Click(object sender, System.EventArgs e)
    {
      this.ImportFile(this.fileDXFFilter);
    }

    private void menuImExport_Export_CSV_Click(object sender, System.EventArgs e)
    {
      // Export goes through the same routine as Save As, so a successful export also makes the
      // exported file and its format the current file.
      this.SaveFileWithDialog(this.fileCSVFilter, "Export");
      this.UpdateCaption(true);
    }

    private void menuImExport_Export_TXT_Click(object sender, System.EventArgs e)
    {
      // As with CSV, a successful TXT export makes the text file the target of later Save
      // commands.
      this.SaveFileWithDialog(this.fileTXTFilter, "Export");
      this.UpdateCaption(true);
    }
  }
}
