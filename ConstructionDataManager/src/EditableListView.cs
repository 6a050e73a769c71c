/*
 * Shows points in a table that can be edited in place, and moves them between the table, files,
 * the clipboard and drag and drop. Each row's Tag holds its PointData. The Refresh methods rebuild
 * cell texts from that object at the column indices ChangeCoordinates sets, so a settings change
 * reorders the columns before rows are redrawn. Editing runs on shared current-cell fields, set by
 * a mouse hit test or by the add buttons; StartEdit then opens a floating editor whose events save
 * the value and move on. Imports pass each line through AppendPoint or AppendPointGSI, with
 * ListViewDictionary keeping non-empty IDs unique, and exports format the stored data again.
 */
using System;
using System.IO;
using System.CodeDom;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Forms;
using ConstructionDataManager.Interop;
using ConstructionDataManager.Helper;

namespace ConstructionDataManager
{
    /// <summary>
    /// A ListView control that you can edit.
    /// </summary>
    public class EditableListView : System.Windows.Forms.UserControl
    {
        #region Public events

        /// <summary>
        /// Raised when the IsDirty property has changed.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Raised when the SelectedIndexChanged property has changed.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        #endregion

        #region Child controls

        /// <summary>
        /// Designer-created child controls: three add buttons along the bottom, the list view (a
        /// ListViewEx, which also raises the LButtonDoubleClick event used below) and its five
        /// column headers in ID, two coordinates, height and descriptor order. That order matters
        /// because the sub-item index fields start out matching it, and ChangeCoordinates later
        /// removes and re-adds headers by index.
        /// </summary>
        private System.Windows.Forms.Button btnAppend;
        private ConstructionDataManager.ListViewEx listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnInsertBefore;
        private System.Windows.Forms.Button btnInsertAfter;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Private members

        /// <summary>The parent form that hosts this EditableListView control.</summary>
        private Form parentForm = new Form();

        /// <summary>General settings.</summary>
        private Settings.General generalSettings = new Settings.General();

        /// <summary>Tells if the data is dirty.</summary>
        private bool isDirty = false;

        /// <summary>Helps with inline editing. The currently selected list view item index.</summary>
        private int currListViewItemIndex = -1;

        /// <summary>Helps with inline editing. The currently selected list view subitem index.</summary>
        private int currListViewSubItemIndex = -1;

        /// <summary>Helps with inline editing. The currently selected list view item.</summary>
        private ListViewItem currListViewItem = null;

        /// <summary>Helps with inline editing. The currently showing inline edit control.</summary>
        private Form inlineEditControl = null;

        /// <summary>The list view column index of the northing coordinate.</summary>
        private int northSubItemIndex = 1;

        /// <summary>The list view column index of the easting coordinate.</summary>
        private int eastSubItemIndex = 2;

        /// <summary>The list view column index of the height coordinate.</summary>
        private int heightSubItemIndex = 3;

        /// <summary>The list view column index of the point ID name.</summary>
        private int pointidSubItemIndex = 0;

        /// <summary>The list view column index of the descriptor.</summary>
        private int descriptorSubItemIndex = 4;

        /// <summary>The height column header.</summary>
        private System.Windows.Forms.ColumnHeader heightHeader;

        /// <summary>The descriptor column header.</summary>
        private System.Windows.Forms.ColumnHeader descriptorHeader;

        /// <summary>Helps with inline editing. The list view column index of the last column.</summary>
        private int lastColIndex = -1;

        #region A dictionary that helps with quick unique checks.

        /// <summary>List view dictionary. A dictionary some unique checks, where key and value are equal.</summary>
        private Dictionary<string, string> ListViewDictionary = new Dictionary<string, string>();

        /// <summary>Point dictionary. Used to remove duplicate lines, where key and value are equal.</summary>
        private Dictionary<string, string> PointDictionary = new Dictionary<string, string>();

        #endregion

        /// <summary>British-style number format info.</summary>
        static NumberFormatInfo britishFI = null;

        /// <summary>German-style number format info.</summary>
        static NumberFormatInfo germanFI = null;

        #region DXF converter constants

        /// <summary>
        /// Exit codes of the DXF converter process, read in ConvertDxfFileToTextFile. Success lets
        /// the converted text be loaded, the cancelled and bad-command codes each show a message,
        /// and any other code fails without one.
        /// </summary>
        private const int ID_DXFCP_ERROR_SUCCESS             =    0;
        private const int ID_DXFCP_ERROR_CANCELLED           = 1223;
        private const int ID_DXFCP_ERROR_BAD_COMMAND         =   22;
        /// <summary>
        /// Constant name in the temporary folder that DeleteDuplicateEntriesFromFile writes the
        /// filtered lines to, with a .bak copy of the input beside it; each DXF import overwrites
        /// both.
        /// </summary>
        private const string outputTempFileName = "tempCDM.txt";

        /// <summary>
        /// Native error codes read from the Win32Exception that Process.Start throws when the
        /// converter cannot be launched; these two get their own messages, which include the
        /// program name that was tried.
        /// </summary>
        private const int ID_WIN32_ERROR_FILE_NOT_FOUND      =    2;
        private const int ID_WIN32_ERROR_ACCESS_DENIED       =    5;

        #endregion

        /// <summary>The maximum number of points.</summary>
        int maxPoints = Int32.MaxValue;
        #endregion

        #region Code that was automatically generated by the designer
        /// <summary>
        /// Builds the child controls and wires their events. Each button click starts an insert or
        /// an append. The list view reports selection, mouse-down, double-click and item-drag, and
        /// the control itself accepts drops. The buttons are anchored bottom-left and the list view
        /// to all four edges, so only the list grows when the control is resized.
        /// </summary>
        private void InitializeComponent() 
        {
            btnAppend = new Button();
            btnInsertBefore = new Button();
            btnInsertAfter = new Button();
            listView = new ConstructionDataManager.ListViewEx();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            SuspendLayout();
            // 
            // btnAppend
            // 
            btnAppend.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAppend.Location = new System.Drawing.Point(462, 256);
            btnAppend.Name = "btnAppend";
            btnAppend.Size = new System.Drawing.Size(210, 24);
            btnAppend.TabIndex = 9;
            btnAppend.Text = "Insert point at the end";
            btnAppend.Click += new EventHandler(btnAppend_Click);
            // 
            // btnInsertBefore
            // 
            btnInsertBefore.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnInsertBefore.Location = new System.Drawing.Point(0, 256);
            btnInsertBefore.Name = "btnInsertBefore";
            btnInsertBefore.Size = new System.Drawing.Size(210, 24);
            btnInsertBefore.TabIndex = 7;
            btnInsertBefore.Text = "Insert point before selected";
            btnInsertBefore.Click += new EventHandler(btnInsertBefore_Click);
            // 
            // btnInsertAfter
            // 
            btnInsertAfter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnInsertAfter.Location = new System.Drawing.Point(231, 256);
            btnInsertAfter.Name = "btnInsertAfter";
            btnInsertAfter.Size = new System.Drawing.Size(210, 24);
            btnInsertAfter.TabIndex = 8;
            btnInsertAfter.Text = "Insert point after selected";
            btnInsertAfter.Click += new EventHandler(btnInsertAfter_Click);
            // 
            // listView
            // 
            listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView.Columns.AddRange(new ColumnHeader[] {
        columnHeader1,
        columnHeader2,
        columnHeader3,
        columnHeader4,
        columnHeader5});
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView.HideSelection = false;
            listView.Location = new System.Drawing.Point(0, 0);
            listView.Name = "listView";
            listView.Size = new System.Drawing.Size(669, 248);
            listView.TabIndex = 6;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = System.Windows.Forms.View.Details;
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
            listView.DoubleClick += new EventHandler(listView_DoubleClick);
            listView.MouseDown += new MouseEventHandler(listView_MouseDown);
            listView.ItemDrag += new ItemDragEventHandler(listView_ItemDrag);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Point ID";
            columnHeader1.Width = 160;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "North";
            columnHeader2.TextAlign = HorizontalAlignment.Right;
            columnHeader2.Width = 114;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "East";
            columnHeader3.TextAlign = HorizontalAlignment.Right;
            columnHeader3.Width = 114;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Height";
            columnHeader4.TextAlign = HorizontalAlignment.Right;
            columnHeader4.Width = 114;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Descriptor";
            columnHeader5.Width = 160;
            // 
            // EditableListView
            // 
            AllowDrop = true;
            Controls.Add(btnAppend);
            Controls.Add(listView);
            Controls.Add(btnInsertBefore);
            Controls.Add(btnInsertAfter);
            Name = "EditableListView";
            Size = new System.Drawing.Size(672, 280);
            Load += new EventHandler(EditableListView_Load);
            DragDrop += new DragEventHandler(EditableListView_DragDrop);
            DragEnter += new DragEventHandler(EditableListView_DragEnter);
            ResumeLayout(false);

        }
        #endregion 

        #region Constructor, Destructor

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="parentform">The parent form of this control.</param>
        public EditableListView(Form parentform)
        {
            // Stored before anything else because EnableDisable refreshes this form on every call,
            // starting with the Load event.
            this.parentForm = parentform;
            InitializeComponent();
            // Subscribed after InitializeComponent because the list view only exists from then on;
            // this event lets a double-click on empty space append a new point instead of editing
            // a cell.
            this.listView.LButtonDoubleClick += new EventHandler(listView_LButtonDoubleClick);
            
            // Last column reachable by Tab. With the five designer columns this is 4;
            // ChangeCoordinates recomputes it straight after, since height and descriptor may be
            // hidden.
            this.lastColIndex = this.listView.Columns.Count - 1;

            // Order matters: ChangeCoordinates settles which column holds north, east, height and
            // descriptor, and ChangeDisplayUnit then rewrites any row's texts into those
            // positions.
            this.ChangeCoordinates();
            this.ChangeDisplayUnit();
        }

        /// <summary>
        /// Disposes any resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer's component container is released here; the child controls are
            // released by the base UserControl.Dispose.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Public properties

        /// <summary>
        /// A cut off value for the maximum number of points that the data will store. The default value is Int32.MaxValue.
        /// </summary>
        public int MaxPoints
        {
            set 
            {
                // Lowering the limit does not remove rows already present. It only makes every add
                // path refuse further rows and, through EnableDisable, disables the insert and
                // append buttons once the count reaches the limit.
                this.maxPoints = value;
                EnableDisable();
            }
            get 
            {
                return maxPoints; 
            }
        }

        /// <summary>
        /// Tells if the data is dirty.
        /// Raises the DirtyChanged event when dirty state changes.
        /// </summary>
        public bool IsDirty
        {
            set 
            { 
                // The event fires only on a real change, so setting IsDirty to true many times
                // during an import raises DirtyChanged once.
                if (isDirty != value)
                {
                    isDirty = value;
                    if (DirtyChanged != null)
                    {
                        DirtyChanged(this, EventArgs.Empty);
                    }
                }
            }
            get { return isDirty; }
        }

        /// <summary>
        /// The general settings which tells how the data will be displayed.
        /// </summary>
        public ConstructionDataManager.Settings.General GeneralSettings
        {
            set 
            { 
                // Replacing the settings reorders or hides columns first and only then reformats
                // all rows, so the refreshed texts land in the new column slots and units.
                generalSettings = value;

                this.ChangeCoordinates();
                this.ChangeDisplayUnit();
            }
            get { return generalSettings; }
        }

        #endregion

        /// <summary>
        /// Gets all point data.
        /// </summary>
        /// <returns>All point data.</returns>
        public ArrayList GetAllPointData()
        {
            // Returns the PointData objects held in the row tags, in display order, so the result
            // follows any insertions and deletions made in the view.
            ArrayList list = new ArrayList(this.listView.Items.Count);

            foreach (ListViewItem item in this.listView.Items)
            {
                PointData pointData = (PointData)item.Tag;

                list.Add(pointData);
            }

            return list;
        }

        /// <summary>
        /// Clears all data. Sets IsDirty to false.
        /// </summary>
        public void Clear()
        {
            // Removing every row also forgets every registered ID, so a following import or append
            // can reuse them. IsDirty goes back to false because nothing is left to save.
            this.listView.Items.Clear();
            this.IsDirty = false;

            ListViewDictionary.Clear();

            EnableDisable();
        }

        /// <summary>
        /// Gets the number of items in the list view.
        /// </summary>
        public int ItemsCount
        {
            get { return this.listView.Items.Count; }
        }

        /// <summary>
        /// Gets the number of selected items in the list view.
        /// </summary>
        public int SelectedItemsCount
        {
            get { return this.listView.SelectedIndices.Count; }
        }

        /// <summary>
        /// Selects all items.
        /// </summary>
        public void SelectAll()
        {
            foreach (System.Windows.Forms.ListViewItem item in this.listView.Items)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Deselects all items.
        /// </summary>
        public void DeselectAll()
        {
            foreach (System.Windows.Forms.ListViewItem item in this.listView.Items)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Copies all selected items to the clipboard in various formats.
        /// </summary>
        public void CopySelectedItems()
        {
            System.Windows.Forms.DataObject data = new DataObject();
            // The current culture's list separator decides the CSV delimiter, for example ',' for
            // en-US or ';' for de-DE. A separator longer than one character falls back to a NUL
            // character. AppendPointsFromStreamCSV applies the same rule when reading, so a copy
            // can be pasted back.
            CultureInfo cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
            string commaString;
            if (cultureInfo.TextInfo.ListSeparator.Length == 1)
            {
                commaString = GetPointsAsString(true, cultureInfo.TextInfo.ListSeparator[0]);
            }
            else
            {
                commaString = GetPointsAsString(true, '\0');    // like a French guy
            }
            // The CSV form is offered as a UTF-8 byte stream and the tab-separated form as Unicode
            // text, so Paste and other programs can each pick the format they understand.
            MemoryStream commaStream = new MemoryStream(Encoding.UTF8.GetBytes(commaString)); 
            data.SetData(DataFormats.CommaSeparatedValue, commaStream);

            string textString = GetPointsAsString(true, '\t');
            data.SetData(DataFormats.UnicodeText, textString);          

            // Passing true asks the clipboard to keep the data after this application exits.
            Clipboard.SetDataObject(data, true); 
        }

        /// <summary>
        /// Pastes from the clipboard in various formats.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        public void Paste(IDataObject dataObject) 
        {
            // CSV is preferred when present, and only one format is read, so data offered in both
            // forms, as CopySelectedItems does, is not appended twice.
            Stream stream = dataObject.GetData(DataFormats.CommaSeparatedValue) as System.IO.Stream;
            if (stream != null)
            {
                // Counts rows whose point ID collided with an existing one and was blanked during
                // the append; one message covers them all.
                int number = 0;
                AppendPointsFromStreamCSV(stream, ref number);
                if (number > 0)
                {
                    this.ShowDuplicatePointIDsClearedMessageBox();
                }
                return;
            }
            string text = dataObject.GetData(DataFormats.UnicodeText) as string;
            if (text != null)
            {
                int number = 0;
                AppendPointsFromText(text, ref number);
                if (number > 0)
                {
                    this.ShowDuplicatePointIDsClearedMessageBox();
                }
                return;
            }
        }

        /// <summary>
        /// Deletes all selected items.
        /// </summary>
        public void DeleteSelectedItems()
        {
            // Walks from the end so RemoveAt does not shift indices still to be visited. Each
            // removed ID is also dropped from ListViewDictionary so it can be used again.
            for (int n = listView.Items.Count - 1; n >= 0; n--)
            {
                ListViewItem lvItem = listView.Items[n];
                if (lvItem.Selected == true)
                {
                    PointData pointData = (PointData)lvItem.Tag;
                    ListViewDictionary.Remove(pointData.PointID);
                    listView.Items.RemoveAt(n);
                    this.IsDirty = true;
                }
            }
            EnableDisable();
        }

        /// <summary>
        /// Opens from a file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="prefferedUnit">On return contains the preffered unit.</param>
        /// <returns>Returns true if successful, otherwise false.</returns>
        public bool OpenFromFile(string fileName, FileFormat fileFormat, ref DisplayUnit prefferedUnit, bool append)
        {
            // Loading always replaces the current rows and forgets their IDs before any parsing
            // starts.
            this.Clear();

            try
            {
                int duplicatePointIDsCleared = 0;

                // Text is read whole and split into lines by AppendPointsFromText. The preferred
                // unit stays the current display unit, because numbers in the file are read in
                // that unit.
                if (fileFormat == FileFormat.Text)
                {
                    using (StreamReader stream = new StreamReader(fileName))
                    {
                        string text = stream.ReadToEnd();
                        AppendPointsFromText(text, ref duplicatePointIDsCleared);
                        prefferedUnit = this.generalSettings.DisplayUnit;
                    }
                }
                else if (fileFormat == FileFormat.CSV)
                {
                    // The stream is also disposed by the StreamReader inside
                    // AppendPointsFromStreamCSV; the using block's later Dispose call on the same
                    // stream adds nothing.
                    using (FileStream stream = new FileStream(fileName, FileMode.Open))
                    {
                        AppendPointsFromStreamCSV(stream, ref duplicatePointIDsCleared);
                        prefferedUnit = this.generalSettings.DisplayUnit;
                    }
                }
                else if (fileFormat == FileFormat.DXF)
                {
                    // DXF goes through an external converter that writes text into the temporary
                    // folder under the source name plus .txt, so site.dxf becomes site.dxf.txt.
                    // Duplicate coordinate lines are then stripped and the result is parsed as
                    // text. Each converted line is expected to hold a tab, because the duplicate
                    // filter keys on it.
                    string dxfFileName = fileName;
                    string textFileName = System.IO.Path.GetTempPath( ) +
                        System.IO.Path.GetFileName(fileName) + ".txt";
                    // If the conversion fails, no rows are loaded, the preferred unit is left as
                    // passed in, and the method still returns true after the converter's own
                    // message, if any.
                    if (ConvertDxfFileToTextFile(dxfFileName, textFileName))
                    {
                        DeleteDuplicateEntriesFromFile(textFileName);
                        using (StreamReader stream = new StreamReader(textFileName))
                        {
                            string text = stream.ReadToEnd();
                            AppendPointsFromText(text, ref duplicatePointIDsCleared);
                            prefferedUnit = this.generalSettings.DisplayUnit;
                        }
                    }
                }
                else    // fileFormat=GSI
                {
                    // All GSI lines are collected first, because the unit has to be voted on
                    // across the whole file before any point is created.
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        ArrayList lines = new ArrayList();
                        String line;
                        while ((line = sr.ReadLine()) != null)
                            lines.Add(line);

                        // A GSI import returns the unit chosen by its metre/feet vote, which
                        // becomes the preferred unit handed back to the caller.
                        prefferedUnit = AppendPointsFromTextGSI(lines, ref duplicatePointIDsCleared);
                    }
                }

                if (duplicatePointIDsCleared > 0)
                {
                    this.ShowDuplicatePointIDsClearedMessageBox();
                }

            }
            catch (Exception ex)
            {
                // Any failure while reading or parsing, including an exception from the duplicate
                // filter, shows the full exception text, leaves the table empty and reports false.
                string caption = Language.GetText("E_ERR_READ_FILE", "Error while reading from file");
                MessageBox.Show(this, ex.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.Clear();
                return false;
            }
            EnableDisable();
            return true;
        }

        /// <summary>
        /// Converts a dxf file to text so that we can read the points. This is a coordinate only resource.
        /// </summary>
        /// <param name="dxfFileName">The source filename.</param>
        /// <param name="textFileName">The destination filename.</param>
        /// <returns>Returns true if successful, else false.</returns>
        public bool ConvertDxfFileToTextFile(string dxfFileName, string textFileName)
        {
            string path;
            // The converter's executable name depends on the UI language read from the registry.
            // The comparison ignores case, and any language not listed uses the English build.
            string curLang = RegistryAccess.ReadLanguage();
            if (curLang.Equals("Deutsch", StringComparison.OrdinalIgnoreCase))
            {
                path = "DE DXF-Importer.rri";
            }
            else if (curLang.Equals("English", StringComparison.OrdinalIgnoreCase))
            {
                path = "EN DXF-Importer.rri";
            }
            else if (curLang.Equals("Francaise", StringComparison.OrdinalIgnoreCase))
            {
                path = "FR DXF-Importer.rri";
            }
            else if (curLang.Equals("Espanol", StringComparison.OrdinalIgnoreCase))
            {
                path = "SP DXF-Importer.rri";
            }
            else
            {
                // Default is English
                path = "EN DXF-Importer.rri";
            }

            // Both paths are wrapped in quotes so that names containing spaces reach the converter
            // as single arguments.
            string args = "-cdm -r \"" + dxfFileName + "\" -o \"" + textFileName + "\"";

            Process p = new Process();
            bool retVal = false;
            int errorCode;
            try
            {
                // With UseShellExecute false the program is started directly, so a launch failure
                // surfaces as a Win32Exception carrying a native error code.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = path;
                p.StartInfo.Arguments = args;
                retVal = p.Start();
                // Waits without a timeout, so the UI thread is blocked until the converter exits.
                p.WaitForExit();
                retVal = false;
                errorCode = p.ExitCode;
                // Only the success code yields true. The cancelled and bad-command codes show
                // their own message, and any other code returns false without one.
                switch (errorCode)
                {
                    case ID_DXFCP_ERROR_SUCCESS:
                        retVal = true;
                        break;

                    case ID_DXFCP_ERROR_CANCELLED:
                        {
                            string text = Language.GetText("E_DXFCP_EXIT__CANCELLED", "DXF converter program aborted by user");
                            string caption = Language.GetText("E_DXFCP_CAPTION__DXF_INFOMSG", "Information Message - DXF Converter Program");
                            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            retVal = false;
                            break;
                        }

                    case ID_DXFCP_ERROR_BAD_COMMAND:
                        {
                            string text = Language.GetText("E_DXFCP_EXIT__BAD_COMMAND", "DXF converter program reported bad command line arguments (system error)");
                            string caption = Language.GetText("E_DXFCP_CAPTION__DXF_SYSERROR", "System Error - DXF Converter Program");
                            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            retVal = false;
                        }
                        break;

                    default:
                        retVal = false;
                        break;
                }
            }
            catch (Win32Exception exW32)
            {
                // Launch failures are sorted by native error code. Program-not-found and
                // access-denied name the executable that was tried; anything else gets the general
                // text. Every message appends the full exception.
                errorCode = exW32.NativeErrorCode;
                switch (errorCode)
                {
                    case ID_WIN32_ERROR_FILE_NOT_FOUND:
                        {
                            string text = Language.GetText("E_DXFCP_START__NOT_FOUND", "DXF converter program not found (system error)");
                            text += string.Format("\n'{0}'", path);
                            text = text + "\n\n" + exW32.ToString();

                            string caption = Language.GetText("E_DXFCP_CAPTION__DXF_SYSERROR", "System Error - DXF Converter Program");
                            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    case ID_WIN32_ERROR_ACCESS_DENIED:
                        {
                            string text = Language.GetText("E_DXFCP_START__ACCESS_DENIED", "DXF converter program access denied (system error)");
                            text += string.Format("\n'{0}'", path);
                            text = text + "\n\n" + exW32.ToString();

                            string caption = Language.GetText("E_DXFCP_CAPTION__DXF_SYSERROR", "System Error - DXF Converter Program");
                            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    default:
                        {
                            string text = Language.GetText("E_DXFCP_SYSERR__UNKNOWN_WIN32_SYSERR", "An unknown windows system error occurred with the DXF converter program (system error)");
                            text = text + "\n\n" + exW32.ToString();

                            string caption = Language.GetText("E_DXFCP_CAPTION__DXF_SYSERROR", "System Error - DXF Converter Program");
                            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                }
                retVal = false;
            }
            catch (Exception ex)
            {
                // Any other exception, for instance from WaitForExit or reading ExitCode, is shown
                // with its full text and the method returns false.
                string text = Language.GetText("E_DXFCP_SYSERR__UNKNOWN_SYSERR", "An unknown system error occurred with the DXF converter program (system error)");
                text = text + "\n\n" + ex.ToString();

                string caption = Language.GetText("E_DXFCP_CAPTION__DXF_SYSERROR", "System Error - DXF Converter Program");
                MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                retVal = false;
            }

            // Reached after each handled outcome, so the Process object is released whether the
            // conversion succeeded or not.
            p.Dispose();
            return retVal;
        }

        /// <summary>
        /// Saves the data to a file.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <param name="fileFormat">The file format.</param>
        /// <returns>Returns true if successful, otherwise false.</returns>
        public bool SaveToFile(string fileName, FileFormat fileFormat)
        {
            // Refuses to save while any row has an empty point ID; ValidateAllPointID has already
            // shown a message and selected that row.
            if (!ValidateAllPointID())
            {
                return false;
            }

            try
            {
                // The file is overwritten and written as ASCII, so characters outside ASCII in IDs
                // or descriptors are replaced, typically by '?'.
                using (StreamWriter stream = new StreamWriter(fileName, false, Encoding.ASCII))
                {
                    // CSV uses the culture's list separator with the same NUL fallback as copying.
                    // Every export covers all rows, not just the selection.
                    if (fileFormat == FileFormat.CSV)
                    {
                        CultureInfo cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
                        string commaString;
                        if (cultureInfo.TextInfo.ListSeparator.Length == 1)
                        {
                            commaString = GetPointsAsString(false, cultureInfo.TextInfo.ListSeparator[0]);
                        }
                        else
                        {
                            commaString = GetPointsAsString(false, '\0');  // like a French guy
                        }
                        stream.Write(commaString);
                    }
                    else if (fileFormat == FileFormat.Text)
                    {
                        string textString = GetPointsAsString(false, '\t');
                        stream.Write(textString);
                    }
                    else
                    {
                        // GSI file
                        foreach (string line in GetPointsAsStringGSI(false, false))
                        {
                            // Every format other than CSV and Text ends up here and is written as
                            // GSI lines. US_FT is false, so an international-feet display unit
                            // keeps international feet in the file.
                            stream.WriteLine(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string caption = Language.GetText("E_ERR_WRITE_FILE", "Error while saving to file");
                MessageBox.Show(this, ex.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if any PointID's are empty.
        /// </summary>
        public bool ValidateAllPointID()
        {
            // Checks rows in display order and stops at the first empty ID, selecting only that
            // row and scrolling to it so the user sees which row blocks the save. Empty IDs can
            // exist because IsUnique admits them and text imports blank duplicates.
            foreach (ListViewItem item in this.listView.Items)
            {
                PointData pointData = (PointData)item.Tag;
                if (pointData.PointID.Length == 0)
                {
                    string caption = Language.GetText("E_INVALID_POINTID", "Invalid PointID");
                    string text = Language.GetText("E_POINTID_MUSTNOTBE_EMPTY", "PointID must not be empty.");
                    MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DeselectAll();
                    item.Selected = true;
                    item.EnsureVisible();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shows a modal message box for Duplicate-PointID's found.
        /// </summary>
        public void ShowDuplicatePointIDsClearedMessageBox()
        {
            // Shown once per import or paste, however many IDs were blanked.
            string caption = Language.GetText("E_INVALID_POINTID", "Invalid PointID");
            string text = Language.GetText("E_POINTID_DUPLICATE", "Duplicate PointID's detected. All duplicates set to empty.");
            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #region Form and control events

        private void EditableListView_Load(object sender, System.EventArgs e)
        {
            // Button states are first set once the control is loaded; EnableDisable also refreshes
            // the parent form.
            EnableDisable();
        }

        private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Button states are updated before the event is passed on, so handlers of
            // SelectedIndexChanged already see insert buttons that match the selection.
            EnableDisable();
            if (this.SelectedIndexChanged != null)
            {
                this.SelectedIndexChanged(this, e);
            }
        }

        private void listView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Records which row and column lie under the mouse, so a following double-click or
            // edit works on that cell. The native hit test reports the column as iSubItem as well
            // as the row index.
            User32.LVHITTESTINFO lvHitTestInfo = new User32.LVHITTESTINFO();
            lvHitTestInfo.pt = new WinUser.POINT(e.X, e.Y);
            this.currListViewItemIndex = User32.ListView_SubItemHitTest(this.listView.Handle, ref lvHitTestInfo);
            // A miss clears all three current-cell fields, which listView_LButtonDoubleClick reads
            // as a click on empty space.
            if (this.currListViewItemIndex == -1)
            {
                this.currListViewSubItemIndex = -1;
                this.currListViewItem = null;
            }
            else
            {
                this.currListViewSubItemIndex = lvHitTestInfo.iSubItem;
                this.currListViewItem = this.listView.Items[this.currListViewItemIndex];
            }
        }

        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging rows offers the same two formats as copying, built from the selected rows,
            // and allows only a copy; the drop is handled by whichever target accepts CSV or text.
            System.Windows.Forms.DataObject data = new DataObject();
            CultureInfo cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
            string commaString;
            if (cultureInfo.TextInfo.ListSeparator.Length == 1)
            {
                commaString = GetPointsAsString(true, cultureInfo.TextInfo.ListSeparator[0]);
            }
            else
            {
                commaString = GetPointsAsString(true, '\0');    // like a French guy
            }
            MemoryStream commaStream = new MemoryStream(Encoding.UTF8.GetBytes(commaString));
            data.SetData(DataFormats.CommaSeparatedValue, commaStream);

            string textString = GetPointsAsString(true, '\t');
            data.SetData(DataFormats.UnicodeText, textString);

            this.DoDragDrop(data, DragDropEffects.Copy);
        } 

        private void listView_LButtonDoubleClick(object sender, EventArgs e)
        {
            // No row under the last mouse-down means empty space was double-clicked. The event is
            // cancelled, and a new point is appended and opened for editing exactly as the append
            // button would, including its MaxPoints check.
            if (this.currListViewItem == null)
            {
                ((CancelEventArgs)e).Cancel = true;
                btnAppend_Click(null, null);
            }
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // Opens an editor on the cell recorded by the last mouse-down.
            this.StartEdit(true);
        }

        private void inlineEditControl_SaveValue(object sender, EventArgs e)
        {
            // SaveValue stores the value silently: a rejected point ID is refused without a
            // message box, and the editor is not closed here.
            this.SaveInlineEditValue(sender, true);
        }

        private void inlineEditControl_OKClick(object sender, EventArgs e)
        {
            // A rejected value reopens a fresh editor on the same cell, which disposes the current
            // one, so the user can correct it. Otherwise the editor is closed and the reference
            // cleared, so StartEdit finds no open editor next time.
            if (!this.SaveInlineEditValue(sender, false))
            {
                this.StartEdit(true);
                return;
            }
            this.inlineEditControl.Dispose();
            this.inlineEditControl = null;
        }

        private void inlineEditControl_CancelClick(object sender, EventArgs e)
        {
            // Closing without saving leaves the PointData and row text as they were before the
            // edit.
            this.inlineEditControl.Dispose();
            this.inlineEditControl = null;
        }

        private void inlineEditControl_TabClicked(object sender, EventArgs e)
        {
            // Tab saves, closes and moves to the next cell; a rejected value keeps the user on the
            // same cell instead of moving.
            if (!this.SaveInlineEditValue(sender, false))
            {
                this.StartEdit(true);
                return;
            }
            this.inlineEditControl.Dispose();
            this.inlineEditControl = null;

            StartNextEdit(true);
        }

        private void inlineEditControl_BackTabClicked(object sender, EventArgs e)
        {
            // Back-tab works like Tab in reverse. When the value is rejected, the editor reopens
            // with focus on its last field, matching the backward direction.
            if (!this.SaveInlineEditValue(sender, false))
            {
                this.StartEdit(false);
                return;
            }
            this.inlineEditControl.Dispose();
            this.inlineEditControl = null;

            StartNextEdit(false);
        }

        private void btnInsertBefore_Click(object sender, EventArgs e)
        {
            // At the limit the click only beeps and adds nothing.
            if (this.listView.Items.Count >= this.maxPoints)
            {
                User32.MessageBeep(uint.MaxValue);
                return;
            }

            // A negative result means not exactly one row was selected, so no editor opens.
            // Otherwise the new row, which has an empty ID, becomes the current cell at the point
            // ID column and its editor opens.
            int pos = this.InsertItemBeforeSelected();
            if (pos >= 0)
            {
                this.currListViewItemIndex = pos;
                this.currListViewSubItemIndex = 0;
                this.currListViewItem = this.listView.Items[this.currListViewItemIndex];
                this.currListViewItem.EnsureVisible();
                this.StartEdit(true);
            }		
        }

        private void btnInsertAfter_Click(object sender, EventArgs e)
        {
            if (this.listView.Items.Count >= this.maxPoints)
            {
                User32.MessageBeep(uint.MaxValue);
                return;
            }

            // Same flow as inserting before, but the row goes directly below the selection; with
            // the last row selected it is appended at the end.
            int pos = this.InsertItemAfterSelected();
            if (pos >= 0)
            {
                this.currListViewItemIndex = pos;
                this.currListViewSubItemIndex = 0;
                this.currListViewItem = this.listView.Items[this.currListViewItemIndex];
                this.currListViewItem.EnsureVisible();	
                this.StartEdit(true);
            }		
        }

        private void btnAppend_Click(object sender, EventArgs e)
        {
            if (this.listView.Items.Count >= this.maxPoints)
            {
                User32.MessageBeep(uint.MaxValue);
                return;
            }

            // AppendItem adds at the end, so the new row has the last index. The editor opens on
            // its generated point ID, for example A004 after A003.
            this.AppendItem();
            this.currListViewItemIndex = this.listView.Items.Count - 1;
            this.currListViewSubItemIndex = 0;
            this.currListViewItem = this.listView.Items[this.currListViewItemIndex];
            this.currListViewItem.EnsureVisible();	
            this.StartEdit(true);
        }

        private void EditableListView_DragEnter(object sender, DragEventArgs e)
        {
            // While the table is full, a drop is refused outright. Otherwise it is accepted as a
            // copy when CSV or Unicode text is offered, the two formats Paste can read.
            if (this.listView.Items.Count >= this.maxPoints)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            
            if (e.Data.GetDataPresent(DataFormats.CommaSeparatedValue) ||
                e.Data.GetDataPresent(DataFormats.UnicodeText))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void EditableListView_DragDrop(object sender, DragEventArgs e)
        {
            // A drop is read the same way as a paste, so CSV wins over text and blanked duplicates
            // are reported.
            this.Paste(e.Data);
        }

        #endregion

        #region Private methods, inline edit, append, pasting, opening, saving

        /// <summary>
        /// Sets the enabled or disabled states for many controls.
        /// </summary>
        private void EnableDisable()
        {
            this.parentForm.Refresh();
            // At the limit all three add buttons are off. Below it, inserting before or after
            // needs exactly one selected row, while appending is always possible.
            if (this.listView.Items.Count >= this.maxPoints)
            {
                this.btnInsertBefore.Enabled = false;
                this.btnInsertAfter.Enabled = false;
                this.btnAppend.Enabled = false;
            }
            else
            {
                this.btnInsertBefore.Enabled = this.listView.SelectedIndices.Count == 1;
                this.btnInsertAfter.Enabled = this.btnInsertBefore.Enabled;
                this.btnAppend.Enabled = true;
            }
        }

        /// <summary>Creates a new item.</summary>
        /// <param name="pointID">PointID</param>
        /// <returns>Returns the new list view item.</returns>
        private ListViewItem CreateNewItem(string pointID)
        {
            // A new PointData with only its ID set is turned into a row; its coordinates, height
            // and descriptor keep whatever values PointData starts with.
            PointData pointData = new PointData();
            pointData.PointID = pointID;
            return this.CreateNewItem(pointData);
         }

        /// <summary>Creates new item.</summary>
        /// <param name="pointData">pointData</param>
        /// <returns>Returns the new list view item.</returns>
        private ListViewItem CreateNewItem(PointData pointData)
        {
            // Every row gets four extra sub-items, five cells in all, whether or not the height
            // and descriptor columns are shown. The Refresh methods then write into the slots
            // whose indices match the current columns, and any slot beyond the visible columns is
            // not displayed.
            ListViewItem listViewItem = new ListViewItem(pointData.PointID);
            listViewItem.Tag = pointData;
            listViewItem.SubItems.Add(string.Empty);
            listViewItem.SubItems.Add(string.Empty);
            listViewItem.SubItems.Add(string.Empty);
            listViewItem.SubItems.Add(string.Empty);
            RefreshNorth(listViewItem);
            RefreshEast(listViewItem);
            RefreshHeight(listViewItem);
            RefreshDescriptor(listViewItem);
            return listViewItem;
        }

        /// <summary>
        /// Inserts a new item before the selected item.
        /// </summary>
        /// <returns>The position where the item was inserted. If no item was inserted -1 is returned.</returns>
        private int InsertItemBeforeSelected()
        {
            // Exactly one selected row is needed to define the position; with none or several,
            // nothing is inserted and -1 is returned.
            if (this.listView.SelectedIndices.Count != 1)
            {
                return -1;
            }
            int pos = this.listView.SelectedIndices[0];
            // The inserted row has an empty ID, which IsUnique always admits, so nothing enters
            // ListViewDictionary until the user types an ID.
            ListViewItem listViewItem = this.CreateNewItem(string.Empty);
            this.listView.Items.Insert(pos, listViewItem);
            this.IsDirty = true;
            return pos;
        }

        /// <summary>
        /// Inserts a new item after the selected.
        /// </summary>
        /// <returns>The position where the item was inserted. If no item was inserted -1 is returned.</returns>
        private int InsertItemAfterSelected()
        {
            if (this.listView.SelectedIndices.Count != 1)
            {
                return -1;
            }
            // One past the selection; when the last row is selected this equals the item count,
            // and Insert appends.
            int pos = this.listView.SelectedIndices[0] + 1;
            ListViewItem listViewItem = this.CreateNewItem(string.Empty);
            this.listView.Items.Insert(pos, listViewItem);
            this.IsDirty = true;
            return pos;
        }

        /// <summary>
        /// Starts editing of either a PointID, North, East, Height or Descriptor,
        /// depending on the selected item and subitem.
        /// </summary>
        /// <param name="forward">Tells if this edit is initiated from an edit that was going forward.</param>
        private void StartEdit(bool forward)
        {
            // Clearing the selection means the EnableDisable call at the end finds no single
            // selected row, so the insert buttons stay disabled while an editor is open.
            this.DeselectAll();

            // An editor still open, as after a refused save, is replaced by the new one.
            if (this.inlineEditControl != null)
            {
                this.inlineEditControl.Dispose();
            }

            WinUser.RECT rect = new WinUser.RECT();
            // The cell rectangle is requested from the native list view for the current row and
            // column, in list view client coordinates; it positions and sizes the editor below.
            User32.ListView_GetSubItemRect(this.listView.Handle, this.currListViewItemIndex, this.currListViewSubItemIndex, 2, ref rect);

            PointData pointData = (PointData)this.currListViewItem.Tag;

            // Point ID and descriptor are both edited as text in InlineEditString16; every other
            // column is a distance.
            if (currListViewSubItemIndex == this.pointidSubItemIndex)
            {
                InlineEditString16 ctrl = new InlineEditString16();
                ctrl.String16 = pointData.PointID;
                this.inlineEditControl = ctrl;
            }
            else if (this.currListViewSubItemIndex == this.descriptorSubItemIndex)
            {
                InlineEditString16 ctrl = new InlineEditString16();
                ctrl.String16 = pointData.Descriptor;
                this.inlineEditControl = ctrl;
            }
            else
            {
                // Any column that is neither north nor east is treated as height, so the index
                // fields must be current from ChangeCoordinates.
                DistanceValue prefEditValue = null;
                if (this.currListViewSubItemIndex == this.northSubItemIndex)
                {
                    prefEditValue = pointData.North;
                }
                else if (this.currListViewSubItemIndex == this.eastSubItemIndex)
                {
                    prefEditValue = pointData.East;
                }
                else
                {
                    prefEditValue = pointData.Height;
                }

                InlineEditDistanceForm ctrl = null;
                // The editor type follows the display unit. Decimal units share
                // InlineEditDistanceForm, which is told which unit to show. The two
                // sixteenth-based units use InlineEditFeetInch16Form, whose constructor flag is
                // true only in the USInch16 case.
                switch (this.generalSettings.DisplayUnit)
                {
                    case DisplayUnit.Metre:
                        ctrl = new InlineEditDistanceForm();
                        ctrl.DistanceValue = prefEditValue;	// may contain any unit
                        ctrl.DisplayUnit = DisplayUnit.Metre;
                        this.inlineEditControl = ctrl;
                        break;

                    case DisplayUnit.IntFeetDecimal:
                        ctrl = new InlineEditDistanceForm();
                        ctrl.DistanceValue = prefEditValue;   // may contain any unit
                        ctrl.DisplayUnit = DisplayUnit.IntFeetDecimal;
                        this.inlineEditControl = ctrl;
                        break;

                    case DisplayUnit.USFeetInch16:
                        {
                            InlineEditFeetInch16Form ctrl2 = new InlineEditFeetInch16Form(false);
                            ctrl2.DistanceValue = prefEditValue;	// may contain any unit
                            this.inlineEditControl = ctrl2;
                            break;
                        }
                    case DisplayUnit.USFeetDecimal:
                        ctrl = new InlineEditDistanceForm();
                        ctrl.DistanceValue = prefEditValue;	// may contain any unit
                        ctrl.DisplayUnit = DisplayUnit.USFeetDecimal;
                        this.inlineEditControl = ctrl;
                        break;

                    case DisplayUnit.Millimetre:
                        ctrl = new InlineEditDistanceForm();
                        ctrl.DistanceValue = prefEditValue;	// may contain any unit
                        ctrl.DisplayUnit = DisplayUnit.Millimetre;
                        this.inlineEditControl = ctrl;
                        break;

                    case DisplayUnit.USInchDecimal:
                        ctrl = new InlineEditDistanceForm();
                        ctrl.DistanceValue = prefEditValue;	// may contain any unit
                        ctrl.DisplayUnit = DisplayUnit.USInchDecimal;
                        this.inlineEditControl = ctrl;
                        break;

                    case DisplayUnit.USInch16:
                        {
                            InlineEditFeetInch16Form ctrl2 = new InlineEditFeetInch16Form(true);
                            ctrl2.DistanceValue = prefEditValue;	// may contain any unit
                            this.inlineEditControl = ctrl2;
                            break;
                        }
                    default:
                        break;
                }
            }
            // These five events are the editor's only link back to this control. Save, OK, cancel,
            // Tab and back-tab each arrive through a handler that works on the current-cell
            // fields.
            IInlineEditForm iInlineEditControl = this.inlineEditControl as IInlineEditForm;
            iInlineEditControl.SaveValue += new EventHandler(inlineEditControl_SaveValue);
            iInlineEditControl.OKClick += new EventHandler(inlineEditControl_OKClick);
            iInlineEditControl.CancelClick += new EventHandler(inlineEditControl_CancelClick);
            iInlineEditControl.TabClicked += new EventHandler(inlineEditControl_TabClicked);
            iInlineEditControl.BackTabClicked += new EventHandler(inlineEditControl_BackTabClicked);

            // adjust the x-pos
            if (this.currListViewSubItemIndex == 0)
            {
                // The editor is shifted right by 2 pixels in the first column and by 6 pixels in
                // every other column.
                rect.left += 2;
            }
            else
            {
                rect.left += 6;
            }
            rect.top += 2;
            // Width is measured after the shift, so a 114-pixel cell shifted by 6 gives 108;
            // Math.Abs keeps the value positive.
            int columnWidth = Math.Abs(rect.right - rect.left);
            // The cell rectangle is relative to the list view, so the list view's own location is
            // added to get a point in this control. The earlier +2 on top is taken back here,
            // leaving the editor level with the cell's top.
            Point ptLVLocation = this.listView.Location;
            ptLVLocation.Offset(rect.left, rect.top - 2);

            // make sure it does not go off form		
            if (ptLVLocation.X > this.ClientRectangle.Right)
            {
                // Only the left edge is kept inside this control; a wide editor can still reach
                // past the right side.
                ptLVLocation.X = this.ClientRectangle.Right;
            }
            else if (ptLVLocation.X < 0)
            {
                ptLVLocation.X = 0;
            }

            // The editor is a separate Form, so its location must be given in screen coordinates.
            // Its width is at least the column width and its height is the cell height less 10.
            this.inlineEditControl.Location = this.PointToScreen(ptLVLocation);
            this.inlineEditControl.Size = new Size(Math.Max(this.inlineEditControl.Width, columnWidth), rect.Height - 10);
            this.inlineEditControl.Show();

            // After a back-tab, focus goes to the editor's last field, so moving backwards through
            // a multi-field editor starts at its end.
            if (!forward)
            {
                iInlineEditControl.FocusLastControl();
            }

            this.EnableDisable();
        }

        /// <summary>
        /// Starts editing either the next or the previous PointID, North, East, Height or Descriptor,
        /// depending on the selected item and subitem.
        /// </summary>
        /// <param name="forward">Tells if the next edit should go forward.</param>
        private void StartNextEdit(bool forward)
        {
            if (forward == true)
            {
                // Moving forward steps one column right and, past the last visible column, wraps
                // to column 0 of the next row. With all five columns shown, Tab from row 2, column
                // 4 lands on row 3, column 0.
                this.currListViewSubItemIndex++;
                if (this.currListViewSubItemIndex > this.lastColIndex)
                {
                    this.currListViewSubItemIndex = 0;
                    this.currListViewItemIndex++;
                    if (this.currListViewItemIndex >= this.listView.Items.Count)
                    {
                        // At MaxPoints no point is appended and the edit ends, as the add buttons
                        // refuse.
                        if (this.listView.Items.Count >= this.maxPoints)
                        {
                            User32.MessageBeep(uint.MaxValue);
                            return;
                        }
                        // Tabbing past the last row appends a new point with a generated ID, so
                        // data entry can carry on row after row.
                        this.AppendItem();
                    }
                    this.currListViewItem = this.listView.Items[this.currListViewItemIndex];
                    this.currListViewItem.EnsureVisible();
                }
            }
            else
            {
                // Moving backward steps one column left and wraps to the last visible column of
                // the previous row. From the first row it wraps round to the last row, and no row
                // is ever added going backwards.
                this.currListViewSubItemIndex--;
                if (this.currListViewSubItemIndex < 0)
                {
                    this.currListViewSubItemIndex = this.lastColIndex;
                    this.currListViewItemIndex--;
                    if (this.currListViewItemIndex < 0)
                    {
                        this.currListViewItemIndex = this.listView.Items.Count - 1;
                    }
                    this.currListViewItem = this.listView.Items[this.currListViewItemIndex];
                    this.currListViewItem.EnsureVisible();
                    
                }
            }

            // The Tab handlers have already disposed the old editor and cleared the reference, so
            // StartEdit only has to build the new one.
            this.StartEdit(forward);
        }

        /// <summary>
        /// Saves the changed done during an inline edit.
        /// </summary>
        /// <param name="sender">The control which called this method.</param>
        /// <param name="silent">Tells if the method should invoke error messages.</param>
        /// <returns>Returns true if successfull, else false.</returns>
        private bool SaveInlineEditValue(object sender, bool silent)
        {
            // Dirty is set before any check, so even a refused or unchanged value marks the data
            // as modified.
            this.IsDirty = true;

            PointData pointData = (PointData)this.currListViewItem.Tag;
            if (this.currListViewSubItemIndex == this.pointidSubItemIndex)
            {
                InlineEditString16 ctrl = sender as InlineEditString16;

                // The row's own ID is unregistered first, so keeping the same ID counts as unique.
                // Example: with A1 and A2 present, renaming A2 to A1 is refused and A2 is
                // registered again, while re-entering A2 passes.
                this.ListViewDictionary.Remove(pointData.PointID);
                // An empty ID always passes, so several points may have empty IDs. A rejected ID
                // leaves pointData and the item text unchanged, and the old ID is registered again.
                if (!this.IsUnique(ctrl.String16, this.currListViewItemIndex))
                {
                    this.IsUnique(pointData.PointID, this.currListViewItemIndex);
                    if (silent == false)
                    {
                        string caption = Language.GetText("E_INVALID_POINTID", "Invalid PointID");
                        string text = Language.GetText("E_POINTID_NOT_UNIQUE", "PointID is not unique.");
                        MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return false;
                }
                pointData.PointID = ctrl.String16;
                this.currListViewItem.Text = pointData.PointID;
            }
            else if (this.currListViewSubItemIndex == this.descriptorSubItemIndex)
            {
                // Descriptors are not checked for uniqueness and may repeat.
                InlineEditString16 ctrl = sender as InlineEditString16;

                pointData.Descriptor = ctrl.String16;
                this.currListViewItem.SubItems[this.descriptorSubItemIndex].Text = pointData.Descriptor;
            }
            else
            {
                DistanceValue val = null;
                // Both distance editors expose DistanceValue, so the value comes from whichever
                // editor type StartEdit created for the current display unit.
                if (sender is InlineEditFeetInch16Form)
                {
                    val = ((InlineEditFeetInch16Form)sender).DistanceValue;
                }
                else
                {
                    val = (sender as InlineEditDistanceForm).DistanceValue;
                }

                // North and east are kept as a pair: clearing one also clears the other and
                // redraws it, so editing cannot leave a row with a single plan coordinate. Height
                // is independent.
                if (this.currListViewSubItemIndex == this.northSubItemIndex)
                {
                    pointData.North = val;
                    this.RefreshNorth(this.currListViewItem);
                    if (val.IsNull && !pointData.East.IsNull)
                    {
                        pointData.East.IsNull = true;
                        this.RefreshEast(this.currListViewItem);
                    }
                }
                else if (this.currListViewSubItemIndex == this.eastSubItemIndex)
                {
                    pointData.East = val;
                    this.RefreshEast(this.currListViewItem);
                    if (val.IsNull && !pointData.North.IsNull)
                    {
                        pointData.North.IsNull = true;
                        this.RefreshNorth(this.currListViewItem);
                    }
                }
                else
                {
                    pointData.Height = val;
                    this.RefreshHeight(this.currListViewItem);
                }
            }
            return true;
        }

        /// <summary>
        /// Appends an item.
        /// </summary>
        private void AppendItem()
        {
            // CreateNextPointID has already registered a non-empty ID, so AppendItem needs no
            // uniqueness check of its own.
            string pointID = this.CreateNextPointID();
            ListViewItem listViewItem = this.CreateNewItem(pointID);
            this.listView.Items.Add(listViewItem);
            this.IsDirty = true;
        }

        /// <summary>
        /// Changes the coordinates displayed.
        /// </summary>
        private void ChangeCoordinates()
        {
            // CoordOrder decides the header texts and which sub-item holds north and east.
            // East-first swaps the two indices; the third order keeps the north-first indices but
            // labels the columns Line and Offset.
            if (this.generalSettings.CoordOrder == CoordOrder.NorthEast)
            {
                this.listView.Columns[1].Text = Language.GetText("B_DATA_NORTH", "North");
                this.listView.Columns[2].Text = Language.GetText("B_DATA_EAST", "East");
                this.northSubItemIndex = 1;
                this.eastSubItemIndex = 2;
            }
            else if (this.generalSettings.CoordOrder == CoordOrder.EastNorth)
            {
                this.listView.Columns[1].Text = Language.GetText("B_DATA_EAST", "East");
                this.listView.Columns[2].Text = Language.GetText("B_DATA_NORTH", "North");
                this.northSubItemIndex = 2;
                this.eastSubItemIndex = 1;
            }
            else
            {
                this.listView.Columns[1].Text = Language.GetText("B_DATA_LINE", "Line");
                this.listView.Columns[2].Text = Language.GetText("B_DATA_OFFSET", "Offset");
                this.northSubItemIndex = 1;
                this.eastSubItemIndex = 2;
            }

            // Height must sit at index 3, before the descriptor. Turning it on therefore takes the
            // descriptor out first, re-adds height, and leaves the descriptor to be appended again
            // below. Removed headers are kept in heightHeader and descriptorHeader so they can be
            // put back.
            if (this.generalSettings.ShowHeight == true && this.heightSubItemIndex == -1)
            {
                this.heightSubItemIndex = 3;
                if (this.descriptorSubItemIndex != -1)
                {
                    this.descriptorHeader = this.listView.Columns[this.descriptorSubItemIndex];
                    this.listView.Columns.RemoveAt(this.descriptorSubItemIndex);
                    this.descriptorSubItemIndex = -1;
                }
                this.listView.Columns.Add(this.heightHeader);
                this.listView.Columns[this.heightSubItemIndex].Text = Language.GetText("B_DATA_HEIGHT", "Height");
            }
            else if (this.generalSettings.ShowHeight == false && this.heightSubItemIndex != -1)
            {
                // Hiding height also removes the descriptor first, so the height index stays
                // valid, and the descriptor block below re-adds it when it should be shown.
                // Example: starting from five columns with height off and descriptor on, the
                // descriptor ends at index 3 and lastColIndex becomes 3.
                if (this.descriptorSubItemIndex != -1)
                {
                    this.descriptorHeader = this.listView.Columns[this.descriptorSubItemIndex];
                    this.listView.Columns.RemoveAt(this.descriptorSubItemIndex);
                    this.descriptorSubItemIndex = -1;
                }

                this.heightHeader = this.listView.Columns[this.heightSubItemIndex];
                this.listView.Columns.RemoveAt(this.heightSubItemIndex);
                this.heightSubItemIndex = -1;
            }

            // The descriptor always goes last, so its index is the column count less one: 4 with
            // height shown, 3 without.
            if (this.generalSettings.ShowDescriptor == true && this.descriptorSubItemIndex == -1)
            {
                this.listView.Columns.Add(this.descriptorHeader);
                this.descriptorSubItemIndex = this.listView.Columns.Count - 1;
                this.listView.Columns[this.descriptorSubItemIndex].Text = Language.GetText("B_DATA_DESCRIPTOR", "Descriptor");
            }
            else if (this.generalSettings.ShowDescriptor == false && this.descriptorSubItemIndex != -1)
            {
                this.descriptorHeader = this.listView.Columns[this.descriptorSubItemIndex];
                this.listView.Columns.RemoveAt(this.descriptorSubItemIndex);
                this.descriptorSubItemIndex = -1;
            }

            // StartNextEdit uses this as the last column when wrapping with Tab.
            this.lastColIndex = this.listView.Columns.Count - 1;
        }

        /// <summary>
        /// Changes the units used to display coordinates and heights.
        /// </summary>
        private void ChangeDisplayUnit()
        {
            // Rewrites every cell except the point ID from the stored PointData; this is also how
            // rows pick up new column positions after ChangeCoordinates.
            foreach (ListViewItem item in this.listView.Items)
            {
                this.RefreshNorth(item);
                this.RefreshEast(item);
                this.RefreshHeight(item);
                this.RefreshDescriptor(item);
            }
        }

        /// <summary>
        /// Refreshes the North column of a list view item.
        /// </summary>
        /// <param name="item">The list view item to process.</param>
        private void RefreshNorth(ListViewItem item)
        {
            PointData pointData = (PointData)item.Tag;
            // The stored value is formatted for the display unit in force; a unit not listed
            // leaves the cell text unchanged.
            switch (this.generalSettings.DisplayUnit)
            {
                case DisplayUnit.Metre:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToMetreString();
                    break;

                case DisplayUnit.IntFeetDecimal:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToIntFeetString();
                    break;

                case DisplayUnit.USFeetInch16:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToUSFeetInch16String();
                    break;

                case DisplayUnit.USFeetDecimal:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToUSFeetString();
                    break;

                case DisplayUnit.Millimetre:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToMillimetreString();
                    break;

                case DisplayUnit.USInchDecimal:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToUSInchString();
                    break;

                case DisplayUnit.USInch16:
                    item.SubItems[northSubItemIndex].Text = pointData.North.ToUSInch16String();
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Refreshes the East column of a list view item.
        /// </summary>
        /// <param name="item">The list view item to process.</param>
        private void RefreshEast(ListViewItem item)
        {
            PointData pointData = (PointData)item.Tag;
            // Same as RefreshNorth for the east slot; in east-first order this slot is column 1.
            switch (this.generalSettings.DisplayUnit)
            {
                case DisplayUnit.Metre:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToMetreString();
                    break;

                case DisplayUnit.IntFeetDecimal:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToIntFeetString();
                    break;

                case DisplayUnit.USFeetInch16:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToUSFeetInch16String();
                    break;

                case DisplayUnit.USFeetDecimal:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToUSFeetString();
                    break;

                case DisplayUnit.Millimetre:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToMillimetreString();
                    break;

                case DisplayUnit.USInchDecimal:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToUSInchString();
                    break;

                case DisplayUnit.USInch16:
                    item.SubItems[eastSubItemIndex].Text = pointData.East.ToUSInch16String();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Refreshes the Height column of a list view item.
        /// </summary>
        /// <param name="item">The list view item to process.</param>
        private void RefreshHeight(ListViewItem item)
        {
            PointData pointData = (PointData)item.Tag;
            // A hidden height column has index -1, so nothing is written and the height lives only
            // in PointData until the column returns.
            if (this.heightSubItemIndex == -1)
            {
                return;
            }
            switch (this.generalSettings.DisplayUnit)
            {
                case DisplayUnit.Metre:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToMetreString();
                    break;

                case DisplayUnit.IntFeetDecimal:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToIntFeetString();
                    break;

                case DisplayUnit.USFeetInch16:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToUSFeetInch16String();
                    break;

                case DisplayUnit.USFeetDecimal:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToUSFeetString();
                    break;

                case DisplayUnit.Millimetre:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToMillimetreString();
                    break;

                case DisplayUnit.USInchDecimal:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToUSInchString();
                    break;

                case DisplayUnit.USInch16:
                    item.SubItems[heightSubItemIndex].Text = pointData.Height.ToUSInch16String();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Refreshes the Descriptor column of a list view item.
        /// </summary>
        /// <param name="item">The list view item to process.</param>
        private void RefreshDescriptor(ListViewItem item)
        {
            PointData pointData = (PointData)item.Tag;
            // A hidden descriptor column has index -1; when shown, the text goes in as stored,
            // with no unit formatting.
            if (this.descriptorSubItemIndex == -1)
            {
                return;
            }

            item.SubItems[descriptorSubItemIndex].Text = pointData.Descriptor;
         }

        /// <summary>
        /// Checks if a PointID is unique. If unique it is added to the dictionary.
        /// </summary>
        /// <param name="pointID">The PointID.</param>
        /// <param name="itemIndex">The list view item index. Not used yet.</param>
        /// <returns>Returns true if PointID is unique, else false.</returns>
        private bool IsUnique(string pointID, int itemIndex)
        {
            // An empty ID passes without being registered, so any number of rows may have empty
            // IDs.
            if (pointID.Length == 0)
            {
                return true;	// empty pointID is always unique
            }

            // The check has a side effect: a passing non-empty ID is registered at once and counts
            // as taken for every later check, until a deletion, a rename or Clear removes it.
            if (ListViewDictionary.ContainsKey(pointID))
            {
                return false;
            }
            ListViewDictionary.Add(pointID, pointID);

            return true;
        }

        /// <summary>
        /// Creates the next available PointID. For instance, if last item is "A003",
        /// then an empty string or "A004" is returned. 
        /// </summary>
        /// <returns>Returns the next available PointID.</returns>
        private string CreateNextPointID()
        {
            // An empty table starts numbering at "1"; if "1" is already registered, the new point
            // gets an empty ID.
            if (this.listView.Items.Count == 0)
            { 
                return IsUnique("1", -1) ? "1" : string.Empty;
            }

            // Only the last row's ID is used, and an empty ID there gives an empty result.
            PointData pointData = (PointData)this.listView.Items[this.listView.Items.Count - 1].Tag;
            if (pointData.PointID.Length == 0)
            {
                return string.Empty;
            }

            // Collects the trailing run of digits: for A003 the run starts at index 1 and is 3
            // digits long. An ID with no trailing digit, such as ABC, gives an empty result.
            int numDigits = 0;
            char[] charArray = pointData.PointID.ToCharArray();
            int startPos = charArray.Length;
            for (int n = charArray.Length - 1; n >= 0; n--)
            {
                if (Char.IsDigit(charArray[n]) == false)
                {
                    break;
                }
                startPos = n;
                numDigits++;
            }
            
            if (startPos >= charArray.Length)
            {
                return string.Empty;
            }

            long nextNum = -1;
            try
            {
                // A digit run too long for a long throws, which leaves nextNum at -1 and gives an
                // empty ID.
                nextNum = Convert.ToInt64(pointData.PointID.Substring(startPos));
            }
            catch
            {
            }

            // An ID whose number is at or above 9999999999999999 gets no successor.
            if (nextNum >= 9999999999999999)
            {
                return string.Empty;
            }
            if (nextNum == -1)
            {
                return string.Empty;
            }

            string newPointID = string.Empty;
            if (startPos > 0)
            {
                newPointID = pointData.PointID.Substring(0, startPos);
            }

            // The format keeps the digit count as a minimum width: A003 gives "{0:#000}", so A003
            // becomes A004, A009 becomes A010, and A999 grows to A1000.
            string strFormat = "{0:#";
            for (int n = 0; n < numDigits; n++)
            {
                strFormat += "0";
            }
            strFormat += "}";
            newPointID += string.Format(strFormat, nextNum + 1);
            // The candidate is registered when it is free. If it is already taken elsewhere in the
            // list, the new point gets an empty ID instead of a further number.
            if (IsUnique(newPointID, -1))
            {
                return newPointID;
            }

            return string.Empty;
        }


        /// <summary>
        /// Imports file data given a stream that may point to either a .cvs or .txt file.
        /// </summary>
        /// <param name="stream">The stream already opened.</param>
        /// <param name="duplicatePointIDsCleared">Returns the number of duplicate point ID's cleared.</param>
        private void AppendPointsFromStreamCSV(Stream stream, ref int duplicatePointIDsCleared)
        {
            // Resets the caller's counter, whereas AppendPointsFromText adds to it.
            duplicatePointIDsCleared = 0;
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Numbers in the stream are read in the display unit, except that the two
                // sixteenth-based units are read as their decimal feet or inch forms, since
                // GetDistanceValueFromText accepts only decimal units.
                DisplayUnit defaultDisplayUnit = DisplayUnit.Metre;
                switch (this.generalSettings.DisplayUnit)
                {
                    case DisplayUnit.Metre:
                    case DisplayUnit.IntFeetDecimal:
                    case DisplayUnit.USFeetDecimal:
                    case DisplayUnit.Millimetre:
                    case DisplayUnit.USInchDecimal:
                        defaultDisplayUnit = this.generalSettings.DisplayUnit;
                        break;

                    case DisplayUnit.USFeetInch16:
                        defaultDisplayUnit = DisplayUnit.USFeetDecimal;
                        break;

                    case DisplayUnit.USInch16:
                        defaultDisplayUnit = DisplayUnit.USInchDecimal;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("displayUnit", defaultDisplayUnit.ToString());
                }

                char[] delimiter = null;
                CultureInfo cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
                // Same delimiter rule as the CSV writers: the culture's list separator when it is
                // one character, otherwise NUL.
                if (cultureInfo.TextInfo.ListSeparator.Length != 1)
                {
                    delimiter = new char[1];
                    delimiter[0] = (char)0;
                }
                else
                {
                    delimiter = new char[1];
                    delimiter[0] = cultureInfo.TextInfo.ListSeparator[0];
                }

                using (StreamReader streamReader = new StreamReader(stream))
                {
                    string line = null;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        // Rows stop at MaxPoints with a beep, and the remaining lines are ignored.
                        if (this.listView.Items.Count >= this.maxPoints)
                        {
                            User32.MessageBeep(uint.MaxValue);
                            break;
                        }

                        bool duplicatePointIDCleared = false;
                        this.AppendPoint(line, defaultDisplayUnit, delimiter, ref duplicatePointIDCleared);
                        if (duplicatePointIDCleared)
                        {
                            duplicatePointIDsCleared++;
                        }
                    }
                }
            }
            finally
            {
                // The wait cursor is restored even if parsing throws.
                Cursor.Current = oldCursor;
            }
            // Button states are updated after the import, since the row count changed.
            EnableDisable();
        }


        /// <summary>
        /// Imports point data given a text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="duplicatePointIDsCleared">Returns the number of duplicate point ID's cleared.</param>
        private void AppendPointsFromText(string text, ref int duplicatePointIDsCleared)
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Same unit mapping as the CSV import.
                DisplayUnit defaultDisplayUnit = DisplayUnit.Metre;
                switch (this.generalSettings.DisplayUnit)
                {
                    case DisplayUnit.Metre:
                    case DisplayUnit.IntFeetDecimal:
                    case DisplayUnit.USFeetDecimal:
                    case DisplayUnit.Millimetre:
                    case DisplayUnit.USInchDecimal:
                        defaultDisplayUnit = this.generalSettings.DisplayUnit;
                        break;

                    case DisplayUnit.USFeetInch16:
                        defaultDisplayUnit = DisplayUnit.USFeetDecimal;
                        break;

                    case DisplayUnit.USInch16:
                        defaultDisplayUnit = DisplayUnit.USInchDecimal;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("displayUnit", defaultDisplayUnit.ToString());
                }

                char[] delimiter = null;
                // Lines end in '\r', '\n' or both; the empty pieces between "\r" and "\n" add nothing.
                string[] lines = text.Split('\r', '\n');
                foreach (string line in lines)
                {
                    if (this.listView.Items.Count >= this.maxPoints)
                    {
                        User32.MessageBeep(uint.MaxValue);
                        break;
                    }
                    // The delimiter is fixed by the first non-blank line: a tab anywhere in it
                    // selects tab separation for every line, otherwise spaces are used. Blank
                    // lines before it are skipped; later blank lines reach AppendPoint, which
                    // returns without adding a row.
                    if (delimiter == null)
                    {
                        if (line.Trim().Length == 0)
                        {
                            continue;
                        }
                        if (line.IndexOf('\t') >= 0)
                        {
                            delimiter = new char[1];
                            delimiter[0] = '\t';
                        }
                        else
                        {
                            delimiter = new char[1];
                            delimiter[0] = ' ';
                        }
                    }

                    bool duplicatePointIDCleared = false;
                    this.AppendPoint(line, defaultDisplayUnit, delimiter, ref duplicatePointIDCleared);
                    if (duplicatePointIDCleared)
                    {
                        duplicatePointIDsCleared++;
                    }
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            EnableDisable();
        }

        /// <summary>
        /// Imports point data from lines in the Alrinor GSI file format.
        /// </summary>
        /// <param name="lines">An ArrayList of lines in Alrinor GSI file Format.</param>
        public DisplayUnit AppendPointsFromTextGSI(ArrayList lines, ref int duplicatePointIDsCleared)
        {
            // Works in two passes. The first parses every line, carries code-block descriptors
            // forward and counts metre against feet fields; the second appends the points. The
            // vote decides the returned unit.
            duplicatePointIDsCleared = 0;
            string descriptor = string.Empty;
            DisplayUnit defaultDisplayUnit = DisplayUnit.Metre;
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                int numMeter = 0;
                int numFeet = 0;

                // this loop checks if it is to be meters or feet
                ArrayList pointLines = new ArrayList(lines.Count);
                foreach (string line in lines)
                {
                    // Lines that ParseLineGSI cannot use come back null and are skipped.
                    LineDataGSI lineDataGSI = LineDataGSI.ParseLineGSI(line);
                    if (lineDataGSI == null)
                    {
                        continue;
                    }

                    // North and east are paired as in AppendPoint: if either is missing, both
                    // count as missing.
                    if (lineDataGSI.eastIsNull)
                    {
                        lineDataGSI.northIsNull = true;
                    }
                    else if (lineDataGSI.northIsNull)
                    {
                        lineDataGSI.eastIsNull = true;
                    }

                    // A code block sets the descriptor for the point lines after it, or clears it
                    // when its measure text is all zeros; a code block never becomes a point
                    // itself.
                    if (lineDataGSI.bIsCodeBlock == true)
                    {
                        if (lineDataGSI.descMeasure == "0000000000000000")
                        {
                            descriptor = string.Empty;
                        }
                        else
                        {
                            descriptor = lineDataGSI.descMeasure;
                        }
                        continue;
                    }


                    // A point line keeps its own descriptor; only lines without one take the last
                    // code-block descriptor.
                    if (descriptor != string.Empty)
                    {
                        if (lineDataGSI.descriptor == string.Empty)
                        {
                            lineDataGSI.descriptor = descriptor;
                        }
                    }

                    pointLines.Add(lineDataGSI);

                    // Each point line casts three votes, one per field, including fields that are
                    // missing, using the unit flags ParseLineGSI set.
                    if (lineDataGSI.eastIsMeter == true)
                    {
                        numMeter++;
                    }
                    else
                    {
                        numFeet++;
                    }

                    if (lineDataGSI.northIsMeter == true)
                    {
                        numMeter++;
                    }
                    else
                    {
                        numFeet++;
                    }

                    if (lineDataGSI.heightIsMeter == true)
                    {
                        numMeter++;
                    }
                    else
                    {
                        numFeet++;
                    }
                }


                // Ties go to metre. For example, one line with metre plan coordinates and a feet
                // height votes 2 to 1 for metre.
                if (numMeter >= numFeet)
                {
                    defaultDisplayUnit = DisplayUnit.Metre;
                }
                else
                {
                    defaultDisplayUnit = DisplayUnit.USFeetDecimal;
                }

                // Points are appended in file order until MaxPoints is reached.
                foreach (LineDataGSI lineDataGSI in pointLines)
                {
                    if (this.listView.Items.Count >= this.maxPoints)
                    {
                        User32.MessageBeep(uint.MaxValue);
                        break;
                    }

                    bool duplicatePointIDCleared = false;
                    this.AppendPointGSI(lineDataGSI, ref duplicatePointIDCleared);
                    if (duplicatePointIDCleared)
                    {
                        duplicatePointIDsCleared++;
                    }
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            EnableDisable();
            return defaultDisplayUnit;
        }

        /// <summary>
        /// Appends point data from a GSI/MET line.
        /// </summary>
        /// <param name="lineDataGSI">The line data.</param>
        /// <param name="duplicatePointIDCleared">Returns true or false depending on if duplicate point ids has been cleared.</param>
        private void AppendPointGSI(LineDataGSI lineDataGSI, ref bool duplicatePointIDCleared)
        {
            // Duplicates are renamed rather than blanked, so this flag stays false and a GSI
            // import adds nothing to the duplicate count.
            duplicatePointIDCleared = false;
            string pointID = lineDataGSI.pointID.Trim();
            int sequence = 1;
            string originalPointID = pointID;
            // Example: if P7 and P7 (1) exist, a third P7 becomes P7 (2). An empty ID is always
            // unique, so the loop does not run for it.
            while (!this.IsUnique(pointID, -1))
            {
                pointID = originalPointID + " (" + sequence.ToString() + ")";
                sequence++;
            }

            // A line with no ID and no values adds no row.
            if (pointID.Length == 0 && lineDataGSI.northIsNull && lineDataGSI.eastIsNull && lineDataGSI.heightIsNull)
            {
                return;
            }

            DistanceValue northingDV = new DistanceValue();
            if (lineDataGSI.northIsNull == false)
            {
                // Metre fields are stored in metres. Feet fields are stored as international feet
                // when that is the display unit and as US feet otherwise, whatever unit the vote
                // returned.
                if (lineDataGSI.northIsMeter)
                {
                    northingDV.SetValue(DisplayUnit.Metre, lineDataGSI.north);
                }
                else
                {
                    if (this.generalSettings.DisplayUnit == DisplayUnit.IntFeetDecimal)
                    {
                        northingDV.SetValue(DisplayUnit.IntFeetDecimal, lineDataGSI.north);
                    }
                    else
                    {
                        northingDV.SetValue(DisplayUnit.USFeetDecimal, lineDataGSI.north);
                    }
                }
            }

            DistanceValue eastingDV = new DistanceValue();
            if (lineDataGSI.eastIsNull == false)
            {
                if (lineDataGSI.eastIsMeter)
                {
                    eastingDV.SetValue(DisplayUnit.Metre, lineDataGSI.east);
                }
                else
                {
                    if (this.generalSettings.DisplayUnit == DisplayUnit.IntFeetDecimal)
                    {
                        eastingDV.SetValue(DisplayUnit.IntFeetDecimal, lineDataGSI.east);
                    }
                    else
                    {
                        eastingDV.SetValue(DisplayUnit.USFeetDecimal, lineDataGSI.east);
                    }
                }
            }
            
            DistanceValue heightDV = new DistanceValue();
            if (lineDataGSI.heightIsNull == false)
            {
                if (lineDataGSI.heightIsMeter)
                {
                    heightDV.SetValue(DisplayUnit.Metre, lineDataGSI.height);
                }
                else
                {
                    if (this.generalSettings.DisplayUnit == DisplayUnit.IntFeetDecimal)
                    {
                        heightDV.SetValue(DisplayUnit.IntFeetDecimal, lineDataGSI.height);
                    }
                    else
                    {
                        heightDV.SetValue(DisplayUnit.USFeetDecimal, lineDataGSI.height);
                    }
                }
            }


            // The descriptor is trimmed like the ID.
            String descriptor = lineDataGSI.descriptor.Trim();

            PointData pointData = new PointData();
            pointData.PointID = pointID;
            pointData.North = northingDV;
            pointData.East = eastingDV;
            pointData.Height = heightDV;
            pointData.Descriptor = descriptor;

            ListViewItem listViewItem = this.CreateNewItem(pointData);
            this.listView.Items.Add(listViewItem);
            this.IsDirty = true;
        }

        /// <summary>
        /// Appends point data from line of text.
        /// </summary>
        /// <param name="line">The line of text.</param>
        /// <param name="displayUnit">The display unit of the line.</param>
        /// <param name="delimiter">The delimiter used.</param>
        /// <param name="duplicatePointIDCleared">Returns true or false depending on if duplicate point ids has been cleared.</param>
        private void AppendPoint(string line, DisplayUnit displayUnit, char[] delimiter, ref bool duplicatePointIDCleared)
        {
            duplicatePointIDCleared = false;
            // Splits on the single delimiter; with a tab or list separator, empty fields keep
            // their place, so "A;;200" leaves the first coordinate empty.
            string[] lines = line.Split(delimiter);
            if (lines.Length == 0)
            {
                return;
            }

            // this code is necessary to detect end-of-file problems
            string[] values = null;
            // With space separation, empty pieces are dropped so runs of spaces act as one: "P1
            // 10 20" gives P1, 10 and 20.
            if (delimiter[0] == ' ')
            {
                ArrayList list = new ArrayList(lines.Length);
                foreach (string val in lines)
                {
                    if (val.Length > 0 && val != "\n")
                    {
                        list.Add(val);
                    }
                }
                values = (string[])list.ToArray(typeof(string));
            }
            else
            {
                values = lines;
            }

            if (values.Length == 0)
            {
                return;
            }

            string pointID = values[0].Trim();
            if (pointID == "\0")
            {
                return;	// used to detect end-of-line problems
            }
            // A taken ID is blanked and flagged rather than renamed. The row is still added with
            // an empty ID, which SaveToFile refuses until it is filled in.
            if (!this.IsUnique(pointID, -1))
            {
                duplicatePointIDCleared = true;
                pointID = string.Empty;
            }

            // A line whose only field is an empty ID adds nothing; this also drops blank lines.
            if (pointID.Length == 0 && values.Length == 1)
            {
                return;
            }

            DistanceValue northingDV = new DistanceValue();
            DistanceValue eastingDV = new DistanceValue();

            // Missing fields stay as empty DistanceValues; a field that does not parse, or is out
            // of range, also comes back empty.
            if (values.Length > 1)
            {
                northingDV = this.GetDistanceValueFromText(values[1].Trim(), displayUnit);
            }
            if (values.Length > 2)
            {
                eastingDV = this.GetDistanceValueFromText(values[2].Trim(), displayUnit);
            }

            // both values has to be either valid or invalid (null)
            if (northingDV.IsNull)
            {
                eastingDV.IsNull = true;
            }
            else 
            {
                if (eastingDV.IsNull)
                {
                    northingDV.IsNull = true;
                }
            }
            
            DistanceValue heightDV = new DistanceValue();
            string descriptor = string.Empty;
            // The fourth field is a height unless it contains a letter, in which case it is the
            // descriptor and any fifth field is ignored. "P1 100 200 Wall" gives descriptor Wall
            // and no height; "P1 100 200 5.2 Wall" gives height 5.2 and descriptor Wall. A number
            // such as 1e3 contains a letter and is taken as a descriptor.
            if (values.Length > 3)
            {
                // find out if we have a height or a descriptor.
                Regex regex = new Regex(".*[A-Za-z].*");		// has at least one alphabetic
                if (regex.IsMatch(values[3]))				// so is a descriptor
                {
                    descriptor = values[3].Trim();
                }
                else										// is like 123.0 or ""
                {
                    heightDV = this.GetDistanceValueFromText(values[3].Trim(), displayUnit);
                    if (pointID.Length == 0 && northingDV.IsNull && eastingDV.IsNull && heightDV.IsNull) 
                    {
                        return; // if all strings are empty then nothing more to do.
                    }
                }
            }

            if (values.Length > 4 && descriptor == string.Empty)
            {
                descriptor = values[4].Trim();
            }

            PointData pointData = new PointData();
            pointData.PointID = pointID;
            // In east-first order the first coordinate field holds east, matching
            // GetPointsAsString, which writes east first in that order; the values are swapped
            // here so PointData holds north and east in their own properties.
            if (this.generalSettings.CoordOrder == CoordOrder.EastNorth)
            {
                pointData.North = eastingDV;
                pointData.East = northingDV;
            }
            else
            {
                pointData.North = northingDV;
                pointData.East = eastingDV;
            }
            pointData.Height = heightDV;
            pointData.Descriptor = descriptor;

            ListViewItem listViewItem = this.CreateNewItem(pointData);
            this.listView.Items.Add(listViewItem);
            this.IsDirty = true;
        }

        /// <summary>
        /// Gets a DistanceValue given a string and display unit.
        /// It uses internationalization specific number format.
        /// </summary>
        /// <param name="text">The text input.</param>
        /// <param name="displayUnit">The display unit of the text input.</param>
        /// <returns>Returns a DistanceValue.</returns>
        private DistanceValue GetDistanceValueFromText(string text, DisplayUnit displayUnit)
        {
            // Two shared number formats are created on the first call and reused by every
            // instance. A comma after the first character selects German parsing, anything else
            // English, so "1234,5" and "1234.5" both read as 1234.5.
            if (britishFI == null)
            {
                britishFI = new CultureInfo("en-US").NumberFormat;
                britishFI.CurrencyDecimalSeparator = ".";

                germanFI = new CultureInfo("de-DE").NumberFormat;
                germanFI.CurrencyDecimalSeparator = ",";
            }

            // An empty field gives an empty DistanceValue rather than zero.
            if (text.Length == 0)
            {
                return new DistanceValue(); // null
            }

            try
            {
                double val = 0.0;
                if (text.IndexOf(",") > 0)
                {
                    val = Convert.ToDouble(text, germanFI);
                }
                else
                {
                    val = Convert.ToDouble(text, britishFI);
                }

                // A value outside the DistanceValue range for the unit becomes empty instead of
                // raising an error; the sixteenth-based units are not accepted here and throw.
                switch (displayUnit)
                {
                    case DisplayUnit.Metre:
                        if (val < DistanceValue.MinMetre || val > DistanceValue.MaxMetre)
                        {
                            return new DistanceValue();
                        }
                        break;

                    case DisplayUnit.Millimetre:
                        if (val < DistanceValue.MinMillimetre || val > DistanceValue.MaxMillimetre)
                        {
                            return new DistanceValue();
                        }
                        break;

                    case DisplayUnit.USFeetDecimal:
                        if (val < DistanceValue.MinUsFeetDecimal || val > DistanceValue.MaxUsFeetDecimal)
                        {
                            return new DistanceValue();
                        }
                        break;

                    case DisplayUnit.USInchDecimal:
                        if (val < DistanceValue.MinUsInchDecimal || val > DistanceValue.MaxUsInchDecimal)
                        {
                            return new DistanceValue();
                        }
                        break;

                    case DisplayUnit.IntFeetDecimal:
                        if (val < DistanceValue.MinIntFeetDecimal || val > DistanceValue.MaxIntFeetDecimal)
                        {
                            return new DistanceValue();
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("displayUnit", displayUnit.ToString());
                }


                
                return new DistanceValue(displayUnit, val);
            }
            catch (FormatException)
            {
                return new DistanceValue();
            }         
        }

        /// <summary>
        /// Converts data to a '\t' or a ',' delimited string based on the last parameter.
        /// </summary>
        /// <returns>Returns text.</returns>
        private string GetPointsAsString(bool selected, char delimiter)
        {
            // Each row becomes one line: the ID padded to 16 characters, three coordinate texts
            // right-aligned in 14, then the descriptor padded to 16, with the delimiter between
            // fields. In east-first order east is written before north, so the output matches the
            // on-screen columns.
            DisplayUnit defaultDisplayUnit = this.generalSettings.DisplayUnit;
            StringBuilder strBuild = new StringBuilder();
            IEnumerable iterator;
            if (selected == false)
            {
                iterator = this.listView.Items;
            }
            else
            {
                iterator = this.listView.SelectedItems;
            }
            foreach (ListViewItem item in iterator)
            {
                PointData pointData = (PointData)item.Tag;
                strBuild.Append(pointData.PointID.PadRight(16));  // max 16 chr

                DistanceValue firstDV;
                DistanceValue secondDV;
                if (this.generalSettings.CoordOrder == CoordOrder.EastNorth)
                {
                    firstDV = pointData.East;
                    secondDV = pointData.North;
                }
                else
                {
                    firstDV = pointData.North;
                    secondDV = pointData.East;
                }

                strBuild.Append(delimiter);
                // Values are formatted in the display unit, but DistanceValueToString turns the
                // sixteenth-based units into their decimal forms, so the text can be read back by
                // GetDistanceValueFromText.
                strBuild.Append(this.DistanceValueToString(firstDV, defaultDisplayUnit).PadLeft(14));
                strBuild.Append(delimiter);
                strBuild.Append(this.DistanceValueToString(secondDV, defaultDisplayUnit).PadLeft(14));
                strBuild.Append(delimiter);
                strBuild.Append(this.DistanceValueToString(pointData.Height, defaultDisplayUnit).PadLeft(14));
                strBuild.Append(delimiter);
                strBuild.Append(pointData.Descriptor.PadRight(16));  // max 16 chr
                strBuild.Append(Environment.NewLine);
            }
            return strBuild.ToString();
        }

        /// <summary>
        /// Converts data to string ArrayList of Alrinor GSI file lines.
        /// </summary>
        /// <returns>Returns a string ArrayList of Alrinor GSI file lines.</returns>
        public ArrayList GetPointsAsStringGSI(bool selected, bool US_FT)
        {
            // GSI lines carry only metres or feet, so millimetres are written as metres, every US
            // unit as US feet, and international feet stay international unless US_FT is set.
            DisplayUnit defaultDisplayUnit = DisplayUnit.Metre;
            switch (this.generalSettings.DisplayUnit)
            {
                case DisplayUnit.Metre:
                case DisplayUnit.Millimetre:
                    defaultDisplayUnit = DisplayUnit.Metre;
                    break;

                case DisplayUnit.USFeetInch16:
                case DisplayUnit.USFeetDecimal:
                case DisplayUnit.USInch16:
                case DisplayUnit.USInchDecimal:
                    defaultDisplayUnit = DisplayUnit.USFeetDecimal;
                    break;

                case DisplayUnit.IntFeetDecimal:
                    defaultDisplayUnit = DisplayUnit.IntFeetDecimal;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("displayUnit", defaultDisplayUnit.ToString());
            }

            long numPointID = 0;

            ArrayList strList = new ArrayList(listView.Items.Count);
            IEnumerable iterator;
            if (selected == false)
            {
                iterator = this.listView.Items;
            }
            else
            {
                iterator = this.listView.SelectedItems;
            }
            foreach (ListViewItem item in iterator)
            {
                PointData pointData = (PointData)item.Tag;
                numPointID++;
                StringBuilder strBuild = new StringBuilder();
                strBuild.Append("*11....");
                // Each line holds an ID word, east, north and height words, then a descriptor
                // word. ID and descriptor are left-padded with '0' to 16 characters, so ID A1 is
                // written as +00000000000000A1 and an empty descriptor as sixteen zeros. East
                // comes before north whatever the coordinate order.
                strBuild.Append("+" + pointData.PointID.PadLeft(16, '0') + " ");
                // A missing value adds nothing, so that word is simply absent from the line.
                strBuild.Append(this.DistanceValueToStringGSI(pointData.East,   defaultDisplayUnit, US_FT, "81..4"));
                strBuild.Append(this.DistanceValueToStringGSI(pointData.North,  defaultDisplayUnit, US_FT, "82..4"));
                strBuild.Append(this.DistanceValueToStringGSI(pointData.Height, defaultDisplayUnit, US_FT, "83..4"));
                strBuild.Append("71....+" + pointData.Descriptor.PadLeft(16,'0') + " ");
                strList.Add(strBuild.ToString());
            }
            return strList;
        }

        /// <summary>
        /// Converts a distance value into a string, depending on the display unit.
        /// The display units can be meters, millimeter, foots or inches.
        /// </summary>
        /// <param name="distanceValue">The distance value.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>Returns a string.</returns>
        private string DistanceValueToString(DistanceValue distanceValue, DisplayUnit displayUnit)
        {
            // The sixteenth-based display units map to their decimal forms; any other unknown unit
            // throws.
            switch (displayUnit)
            {
                case DisplayUnit.Metre:
                    return distanceValue.ToMetreString();

                case DisplayUnit.Millimetre:
                    return distanceValue.ToMillimetreString();

                case DisplayUnit.USFeetInch16:
                case DisplayUnit.USFeetDecimal:
                    return distanceValue.ToUSFeetString();

                case DisplayUnit.USInch16:
                case DisplayUnit.USInchDecimal:
                    return distanceValue.ToUSInchString();

                case DisplayUnit.IntFeetDecimal:
                    return distanceValue.ToIntFeetString();
            }
            throw new ArgumentOutOfRangeException("displayUnit", displayUnit.ToString());
        }

        /// <summary>
        /// Converts a distance value into a string, depending on the display unit, conform to the Alrinor GSI file format.
        /// </summary>
        /// <param name="distanceValue">The distance value.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>Returns a string.</returns>
        private string DistanceValueToStringGSI(DistanceValue distanceValue, DisplayUnit displayUnit, bool US_FT, string wordPrefix)
        {
            // A missing value produces no word at all.
            if (distanceValue.IsNull == true)
            {
                return string.Empty;
            }

            // the value in the unit written to the file
            double fileValue = 0.0;
            // Metre output is in metres. Feet output is US feet unless the unit is international
            // feet and US_FT is false.
            if (displayUnit == DisplayUnit.Metre)
            {
                fileValue = distanceValue.ToMetre();
            }
            else if (US_FT == true || displayUnit != DisplayUnit.IntFeetDecimal)
            {
                fileValue = distanceValue.ToUSFeet();
            }
            else
            {
                fileValue = distanceValue.ToIntFeet();
            }


            // The unit code follows the precision needed. Whole thousandths use 0 for metre or 1
            // for feet; one more decimal switches to 6 or 7 and scales by 10; metre alone may go
            // one step further to 8. Example: 12.3456 m gives 123456 with code 6, and 12.34567 m
            // gives 1234567 with code 8. Feet stop at code 7, and the scaled value is converted to
            // an integer with RoundToInt.
            string unitCode = displayUnit == DisplayUnit.Metre ? "0" : "1";  // metre = 0, US-Feet/IntFeet = 1
            double fileValue1000 = Math.Abs(fileValue * 1000.0);

            // All numbers after 1000-metre input has to be erased.
            // Metre has priority. US-Feet has no fractions on above. 
            if (Mathematics.RoundToInt(fileValue1000) != fileValue1000)
            {
                fileValue1000 *= 10.0;
                unitCode = displayUnit == DisplayUnit.Metre ? "6" : "7";	// 1- 0.1mm or 1/10,000th Feet
                if (Mathematics.RoundToInt(fileValue1000) != fileValue1000 && 
                    displayUnit == DisplayUnit.Metre)
                {
                    fileValue1000 *= 10.0;
                    unitCode = "8";     // 1- 0.01mm
                }
            }

            // The magnitude is zero-padded to at least 16 digits. The sign comes from the unscaled
            // value, so -0.5 m is written as wordPrefix + "0-0000000000000500 ".
            string number = Convert.ToString(Mathematics.RoundToInt(fileValue1000));
            if (fileValue < 0.0)
            {
                return wordPrefix + unitCode + "-" + number.PadLeft(16, '0') + " ";
            }
            else
            {
                return wordPrefix + unitCode + "+" + number.PadLeft(16, '0') + " ";
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Changes the language in the current form.
        /// </summary>
        public void ChangeLanguage()
        {
            // Column 0 is always the point ID. ChangeCoordinates relabels the coordinate columns
            // in the new language, and height and descriptor are relabelled only while they are
            // shown.
            this.listView.Columns[0].Text = Language.GetText("B_DATA_POINT_ID", "Point ID");
            // The coordinate headers follow the coordinate order.
            this.ChangeCoordinates();
            if (heightSubItemIndex != -1)
            {
                this.listView.Columns[this.heightSubItemIndex].Text = Language.GetText("B_DATA_HEIGHT", "Height");
            }
            if (descriptorSubItemIndex != -1)
            {
                this.listView.Columns[this.descriptorSubItemIndex].Text = Language.GetText("B_DATA_DESCRIPTOR", "Descriptor");
            }

            // The current button text is the fallback when the language has no entry for the key.
            this.btnInsertBefore.Text = Language.GetText("BTN_INSERT_BEFORE", this.btnInsertBefore.Text);
            this.btnInsertAfter.Text = Language.GetText("BTN_INSERT_AFTER", this.btnInsertAfter.Text);
            this.btnAppend.Text = Language.GetText("BTN_APPEND", this.btnAppend.Text);
        }

        #endregion

        /// <summary>
        /// Sometimes the converted files will duplicate the entries from being a 3D double survey
        /// for example, point 11 is the same as point 21. Therefore to import properly we
        /// need to get rid of the duplicates. 
        /// </summary>
        private void DeleteDuplicateEntriesFromFile(string inFilename)
        {
            // Lines are compared by everything from the first tab on, leaving out the point ID
            // before it, and only the first line with each tail is kept. Example:
            // "11\t100\t200\t5" and "21\t100\t200\t5" share a tail, so only point 11 remains. A
            // line without a tab makes Substring throw, which ends the import with an error.
            PointDictionary.Clear();
            string outFilename = System.IO.Path.GetTempPath( ) + outputTempFileName;
            string itemName;
            // The input is first copied beside the temporary output as a .bak file.
            string inFilenameBak = outFilename + ".bak";
            System.IO.File.Copy(inFilename, inFilenameBak, true);

            // better performance using a memory stream rather than using a file every time
            System.IO.MemoryStream newMemStream = new System.IO.MemoryStream();
            // Kept lines are gathered in memory and written to the output file in one step.
            System.IO.StreamWriter newFile = new System.IO.StreamWriter(newMemStream);

            foreach (string line in System.IO.File.ReadAllLines(inFilename))
            {
                if (line != null)
                {
                    itemName = line.Substring(line.IndexOf("\t"));
                    if (!PointDictionary.ContainsKey(itemName))
                    {
                        newFile.WriteLine(line);
                        PointDictionary.Add(itemName, itemName);
                    }
                }
            } 

            // Flush pushes the buffered lines into the memory stream before it is copied; without
            // it, the file could end short.
            newFile.Flush();
            // An existing output file is deleted first, because FileMode.CreateNew throws when the
            // file already exists.
            if (System.IO.File.Exists(outFilename)) 
            {
                System.IO.File.Delete(outFilename);
            }
            System.IO.FileStream fileStream = new System.IO.FileStream(outFilename, System.IO.FileMode.CreateNew, 
                System.IO.FileAccess.Write);
            newMemStream.WriteTo(fileStream);
            fileStream.Close();

            // Closing the writer also closes the memory stream beneath it, and the dictionary is
            // emptied so nothing carries over to the next import.
            newFile.Close();
            newMemStream.Close();
            PointDictionary.Clear();

            // The filtered content replaces the converter's file, which OpenFromFile then reads as
            // text.
            System.IO.File.Copy(outFilename, inFilename, true);
        }
    }
}
