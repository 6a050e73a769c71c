/*
 * Modal dialog that edits a General settings object in place. The constructor fills the unit and
 * coordinate-order lists with localized texts and selects the entries that match the current
 * values. The OK handler writes the selections back; Cancel writes nothing. Combo box indexes are
 * used directly as enum values, so the item order must follow the DisplayUnit and CoordOrder
 * declarations.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ConstructionDataManager.Helper;

namespace ConstructionDataManager.Settings
{
	/// <summary>
	/// The Options > Settings dialog: display unit, coordinate order, height and descriptor columns.
	/// </summary>
	public class GeneralForm : Form
	{
		private ComboBox comboUnit = new ComboBox();
		private ComboBox comboCoordOrder = new ComboBox();
		private CheckBox checkHeight = new CheckBox();
		private CheckBox checkDescriptor = new CheckBox();
		private Label labelUnit = new Label();
		private Label labelCoordOrder = new Label();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		/// <summary>
		/// The object that is shown and changed; OK modifies it directly, and no copy is made here.
		/// </summary>
		private General generalSettings;

		/// <summary>
		/// The dialog edits the settings object it is given.
		/// </summary>
		public GeneralForm(General generalSettings)
		{
			this.generalSettings = generalSettings;
			// Layout and texts are set first; the items and selections are filled in afterwards.
			this.InitializeComponent();

			string usFeet = Language.GetText("ABBR_USFEET", "US Feet");
			string usInch = Language.GetText("ABBR_USINCH", "US Inch");
			// in the order of the DisplayUnit and CoordOrder values
			this.comboUnit.Items.AddRange(new object[] {
				Language.GetText("ABBR_METRE", "Metre"),
				Language.GetText("ABBR_INTFEET", "Int.Feet"),
				usFeet + " 1/16",
				usFeet,
				Language.GetText("ABBR_MILLIMETRE", "Millimetre"),
				usInch + " 1/16",
				usInch});
			string east = Language.GetText("B_DATA_EAST", "East");
			string north = Language.GetText("B_DATA_NORTH", "North");
			this.comboCoordOrder.Items.AddRange(new object[] {
				east + " / " + north,
				north + " / " + east,
				Language.GetText("B_DATA_LINE", "Line") + " / " + Language.GetText("B_DATA_OFFSET", "Offset")});

			// An enum value with no matching item would make SelectedIndex throw
			// ArgumentOutOfRangeException, so every DisplayUnit and CoordOrder value needs an
			// entry above.
			this.comboUnit.SelectedIndex = (int)generalSettings.DisplayUnit;
			this.comboCoordOrder.SelectedIndex = (int)generalSettings.CoordOrder;
			this.checkHeight.Checked = generalSettings.ShowHeight;
			this.checkDescriptor.Checked = generalSettings.ShowDescriptor;
		}

		public General GeneralSettings
		{
			get { return this.generalSettings; }
		}

		private void InitializeComponent()
		{
			this.labelUnit.Bounds = new Rectangle(12, 15, 110, 20);
			this.labelUnit.Text = Language.GetText("SET_UNIT", "Unit") + ":";
			this.comboUnit.Bounds = new Rectangle(130, 12, 150, 21);
			this.comboUnit.DropDownStyle = ComboBoxStyle.DropDownList;
			this.labelCoordOrder.Bounds = new Rectangle(12, 45, 110, 20);
			this.labelCoordOrder.Text = Language.GetText("SET_COORD_ORDER", "Coordinate order") + ":";
			this.comboCoordOrder.Bounds = new Rectangle(130, 42, 150, 21);
			this.comboCoordOrder.DropDownStyle = ComboBoxStyle.DropDownList;
			this.checkHeight.Bounds = new Rectangle(12, 75, 268, 20);
			this.checkHeight.Text = Language.GetText("SET_SHOW_HEIGHT", "Show height");
			this.checkDescriptor.Bounds = new Rectangle(12, 100, 268, 20);
			this.checkDescriptor.Text = Language.GetText("SET_SHOW_DESCRIPTOR", "Show descriptor");
			this.btnOK.Bounds = new Rectangle(124, 135, 75, 23);
			this.btnOK.Text = Language.GetText("B_OK", "OK");
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Bounds = new Rectangle(205, 135, 75, 23);
			this.btnCancel.Text = Language.GetText("B_CANCEL", "Cancel");
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(292, 170);
			this.Controls.AddRange(new Control[] { this.labelUnit, this.comboUnit, this.labelCoordOrder, this.comboCoordOrder,
				this.checkHeight, this.checkDescriptor, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Language.GetText("SET_HEADER", "Settings");
		}

		/// <summary>
		/// Runs before the dialog closes, because the button's DialogResult takes effect after its
		/// Click handlers return. The casts rely on item order: for example, index 4 (Millimetre)
		/// becomes the DisplayUnit value at position 4.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.generalSettings.DisplayUnit = (DisplayUnit)this.comboUnit.SelectedIndex;
			this.generalSettings.CoordOrder = (CoordOrder)this.comboCoordOrder.SelectedIndex;
			this.generalSettings.ShowHeight = this.checkHeight.Checked;
			this.generalSettings.ShowDescriptor = this.checkDescriptor.Checked;
		}
	}
}
