/*
 * xUnit tests that drive the program's forms end to end: main window start-up, GSI open and save,
 * save validation, inline editors, the settings dialog and its registry storage, the point viewer,
 * the about box, language switching and the registration helpers. Tests that depend on stored
 * settings clear the registry first, and clear it again at the end where they change it, so stored
 * values do not carry over between tests. Dialogs are answered by handlers registered through
 * TestHelper.WhenDialog before the call that opens them, and private members are reached by name.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ConstructionDataManager.Blueprint;
using ConstructionDataManager.Helper;
using ConstructionDataManager.Settings;
using Xunit;

namespace ConstructionDataManager.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void StartOpensTheMainWindowWithListMenusAndStatus()
		{
			// Cleared first so the English texts and the metre unit come from the defaults.
			TestHelper.ClearRegistry();
			using (MainForm form = new MainForm())
			{
				form.Show();
				Application.DoEvents();
				string menus = "";
				foreach (MenuItem item in form.Menu.MenuItems)
					menus += item.Text + ";";
				// StartsWith, so any menus after Options are not pinned down.
				Assert.StartsWith("File;Edit;Im/Export;Options;", menus);
				Assert.Equal("NewFile", TestHelper.Get<ToolStripStatusLabel>(form, "toolStripStatusFile").Text);
				Assert.Equal("Unit: Metre", TestHelper.Get<ToolStripStatusLabel>(form, "toolStripStatusUnits").Text);
				ListView listView = TestHelper.Get<ListView>(TestHelper.Get<EditableListView>(form, "editableListView"), "listView");
				string columns = "";
				foreach (ColumnHeader column in listView.Columns)
					columns += column.Text + ";";
				// With default settings all five columns are shown, including height and
				// descriptor.
				Assert.Equal("Point ID;East;North;Height;Descriptor;", columns);
			}
		}

		[Fact]
		public void GsiOpenReadsPointsAndOffersTheUnitOfTheFile()
		{
			// The code-41 line carries the descriptor that ends up on P17. All distance words use
			// unit code 01, so the file is read as US feet.
			string path = TestHelper.TempFile(".gsi",
				"*410001+000000000000KERB \r\n" +
				"*11....+0000000000000P17 81..01+0000000000012345 82..01-0000000000000500 83..01+0000000000001000 \r\n" +
				"*11....+0000000000000P18 81..01+0000000000001000 82..01+0000000000002000 \r\n");
			EditableListView list = new EditableListView(new Form());
			DisplayUnit unit = DisplayUnit.Metre;
			Assert.True(list.OpenFromFile(path, FileFormat.GSI, ref unit, false));
			// The ref argument comes back holding the file's unit, so the caller can offer it for
			// display.
			Assert.Equal(DisplayUnit.USFeetDecimal, unit);
			ArrayList points = list.GetAllPointData();
			Assert.Equal(2, points.Count);
			PointData point = (PointData)points[0];
			Assert.Equal("P17", point.PointID);
			Assert.Equal(12.345, point.East.ToUSFeet(), 6);
			// -0000000000000500 with code 01 is read as -0.5 feet.
			Assert.Equal(-0.5, point.North.ToUSFeet(), 6);
			Assert.Equal("KERB", point.Descriptor);
		}

		[Fact]
		public void GsiSaveWritesOneLineAPoint()
		{
			// Expected lines use 16-character words with metre code 40. The descriptor is a 71
			// word padded with leading zeros, and P2, which has no height, gets no 83 word.
			EditableListView list = TestHelper.ListWith("P1\t12.345\t-0.5\t100\twall\r\nP2\t1\t2\r\n");
			string path = Path.GetTempFileName();
			Assert.True(list.SaveToFile(path, FileFormat.GSI));
			Assert.Equal(new string[] {
				"*11....+00000000000000P1 81..40+0000000000012345 82..40-0000000000000500 83..40+0000000000100000 71....+000000000000wall ",
				"*11....+00000000000000P2 81..40+0000000000001000 82..40+0000000000002000 71....+0000000000000000 " },
				File.ReadAllLines(path));
		}

		[Fact]
		public void EmptyPointIDStopsASave()
		{
			// The second row has an empty ID; the save must stop before writing anything, show
			// "Invalid PointID" and select the offending row.
			EditableListView list = TestHelper.ListWith("P1\t1\t2\r\n\t3\t4\r\n");
			string path = TestHelper.TempFile(".gsi", "");
			string message = null;
			TestHelper.WhenDialog(box => { message = box.Text; box.Close(); });
			Assert.False(list.SaveToFile(path, FileFormat.GSI));
			Assert.Equal("Invalid PointID", message);
			Assert.Equal("", File.ReadAllText(path));
			Assert.True(TestHelper.Get<ListView>(list, "listView").Items[1].Selected);

			// Through the main form, a refused save must leave the list marked as unsaved.
			using (MainForm form = new MainForm())
			{
				list = TestHelper.Get<EditableListView>(form, "editableListView");
				DisplayUnit unit = DisplayUnit.Metre;
				list.OpenFromFile(TestHelper.TempFile(".txt", "P1\t1\t2\r\n\t3\t4\r\n"), FileFormat.Text, ref unit, true);
				// The private path field is set by reflection so the Save handler has a target
				// file.
				typeof(MainForm).GetField("currFullPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, path);
				TestHelper.WhenDialog(box => box.Close());
				TestHelper.Call(form, "menuFile_Save_Click", null, null);
				Assert.True(list.IsDirty);
			}
		}

		[Fact]
		public void InlineIDEditRefusesARepeatedID()
		{
			EditableListView list = TestHelper.ListWith("P1\t1\t2\r\nP2\t3\t4\r\n");
			Form host = new Form();
			host.Controls.Add(list);
			host.Show();
			// Appending opens the ID editor prefilled with the next ID, P3. Confirming the
			// existing P1 is refused with a message, that editor is disposed, and a new one opens
			// still proposing P3.
			TestHelper.Call(list, "btnAppend_Click", null, null);
			InlineEditString16 editor = TestHelper.Get<InlineEditString16>(list, "inlineEditControl");
			Assert.Equal("P3", editor.String16);
			editor.String16 = "P1";
			TestHelper.WhenDialog(box => box.Close());
			TestHelper.Call(list, "inlineEditControl_OKClick", editor, System.EventArgs.Empty);
			Assert.True(editor.IsDisposed);
			Assert.Equal("P3", TestHelper.Get<InlineEditString16>(list, "inlineEditControl").String16);
			TestHelper.Get<InlineEditString16>(list, "inlineEditControl").Dispose();

			// Appending from text reports one added point through the by-ref count in args[1].
			object[] args = { "P3\t5\t6\r\n", 0 };
			TestHelper.Call(list, "AppendPointsFromText", args);
			Assert.Equal(1, args[1]);
			host.Dispose();
		}

		[Fact]
		public void SettingsDialogChangesTheListAndIsStoredInTheRegistry()
		{
			TestHelper.ClearRegistry();
			using (MainForm form = new MainForm())
			{
				EditableListView list = TestHelper.Get<EditableListView>(form, "editableListView");
				DisplayUnit unit = DisplayUnit.Metre;
				list.OpenFromFile(TestHelper.TempFile(".txt", "P1\t1.5\t2\t3\r\n"), FileFormat.Text, ref unit, true);
				// Kept so the test can check afterwards that the object held before the dialog
				// opened was not changed.
				General before = TestHelper.Get<General>(form, "generalSettings");
				TestHelper.WhenDialog(dialog =>
				{
					TestHelper.Get<ComboBox>(dialog, "comboUnit").SelectedIndex = (int)DisplayUnit.Millimetre;
					TestHelper.Get<CheckBox>(dialog, "checkHeight").Checked = false;
					TestHelper.Get<Button>(dialog, "btnOK").PerformClick();
				});
				TestHelper.Call(form, "menuOptions_UnitsAndCoorOrder_Click", null, null);

				Assert.Equal(DisplayUnit.Metre, before.DisplayUnit);
				// After OK, 1.5 m is shown as 1500.000 in millimetres, and hiding the height
				// leaves four columns.
				Assert.Equal("1500.000", TestHelper.Get<ListView>(list, "listView").Items[0].SubItems[1].Text);
				Assert.Equal(4, TestHelper.Get<ListView>(list, "listView").Columns.Count);
				// Reads the stored values back into a fresh object to prove they reached the
				// registry.
				General stored = new General();
				RegistryAccess.ReadSettings(stored);
				Assert.Equal(DisplayUnit.Millimetre, stored.DisplayUnit);
				Assert.False(stored.ShowHeight);
				Assert.True(stored.ShowDescriptor);
			}
			TestHelper.ClearRegistry();
		}

		[Fact]
		public void SettingsDialogCancelLeavesTheSettings()
		{
			General settings = new General();
			// The dialog gets a clone. Cancel must return DialogResult.Cancel and leave the
			// coordinate order at its default, EastNorth.
			using (GeneralForm dialog = new GeneralForm((General)settings.Clone()))
			{
				TestHelper.WhenDialog(form =>
				{
					TestHelper.Get<ComboBox>(form, "comboCoordOrder").SelectedIndex = (int)CoordOrder.LineOffset;
					TestHelper.Get<Button>(form, "btnCancel").PerformClick();
				});
				Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
				Assert.Equal(CoordOrder.EastNorth, dialog.GeneralSettings.CoordOrder);
			}
		}

		[Fact]
		public void DistanceEditorTakesNumbersInRangeOfItsUnit()
		{
			// The editor converts the value into its display unit: 1.25 m in millimetres shows as
			// 1250.
			InlineEditDistanceForm editor = new InlineEditDistanceForm();
			editor.DistanceValue = new DistanceValue(DisplayUnit.Metre, 1.25);
			editor.DisplayUnit = DisplayUnit.Millimetre;
			TextBox field = TestHelper.Get<TextBox[]>(editor, "fields")[0];
			Assert.Equal(1250.0, double.Parse(field.Text));
			int ok = 0;
			editor.OKClick += delegate { ok++; };

			field.Text = "12x";
			Assert.Null(editor.DistanceValue);
			// Enter is consumed even when the text is invalid, but OKClick is not raised.
			Assert.True((bool)TestHelper.Call(editor, "ProcessCmdKey", new Message(), Keys.Enter));
			Assert.Equal(0, ok);
			// A value out of range for the unit gives null, just as non-numeric text does; an
			// empty field gives a null distance instead.
			field.Text = "-99999999999.5";
			Assert.Null(editor.DistanceValue);
			field.Text = "";
			Assert.True(editor.DistanceValue.IsNull);
			field.Text = "-2500";
			Assert.Equal(-2.5, editor.DistanceValue.ToMetre(), 9);
			TestHelper.Call(editor, "ProcessCmdKey", new Message(), Keys.Enter);
			Assert.Equal(1, ok);
		}

		[Fact]
		public void FeetInchEditorsSplitAndCheckTheParts()
		{
			// With false, the editor shows feet, inches and sixteenths. -0.5 ft splits into -0 ft
			// 6 in 0/16, and the sign stays on the feet field even when it is zero.
			InlineEditFeetInch16Form feet = new InlineEditFeetInch16Form(false);
			feet.DistanceValue = new DistanceValue(DisplayUnit.USFeetDecimal, -0.5);
			TextBox[] fields = TestHelper.Get<TextBox[]>(feet, "fields");
			Assert.Equal(new string[] { "-0", "6", "0" }, new string[] { fields[0].Text, fields[1].Text, fields[2].Text });
			// 12 inches is out of range, so the value is null.
			fields[1].Text = "12";
			Assert.Null(feet.DistanceValue);
			// 3 in plus 8/16 in is 0.291666 ft; the result comes back as -0.292, so it is rounded
			// to thousandths.
			fields[1].Text = "3";
			fields[2].Text = "8";
			Assert.Equal(-0.292, feet.DistanceValue.ToUSFeet(), 9);
			// -0.999 ft is 11.988 in, or 11 in 15.8/16; this rounds to 16/16 and carries up to -1
			// ft 0 in 0.
			feet.DistanceValue = new DistanceValue(DisplayUnit.USFeetDecimal, -0.999);
			Assert.Equal(new string[] { "-1", "0", "0" }, new string[] { fields[0].Text, fields[1].Text, fields[2].Text });

			// With true, the editor shows only inches and sixteenths: -2.5 ft becomes -30 in.
			InlineEditFeetInch16Form inch = new InlineEditFeetInch16Form(true);
			inch.DistanceValue = new DistanceValue(DisplayUnit.USFeetDecimal, -2.5);
			fields = TestHelper.Get<TextBox[]>(inch, "fields");
			Assert.Equal(new string[] { "-30", "0" }, new string[] { fields[0].Text, fields[1].Text });
			fields[0].Text = "-5";
			// ToUSInch16String joins inches and sixteenths with a dot; -0.14 m is about -5.51 in,
			// shown as 5 in 8/16.
			Assert.Equal("-5•0", inch.DistanceValue.ToUSInch16String());
			Assert.Equal("-5•8", new DistanceValue(DisplayUnit.Metre, -0.14).ToUSInch16String());
			// 16 sixteenths is out of range; clearing both fields gives a null distance.
			fields[1].Text = "16";
			Assert.Null(inch.DistanceValue);
			fields[0].Text = "";
			fields[1].Text = "";
			Assert.True(inch.DistanceValue.IsNull);
		}

		[Fact]
		public void DataViewerOpensOnCopiesOfThePoints()
		{
			// P3 has no coordinates, so only two points are valid. The viewer shifts P2 to 10, 20
			// relative to P1 while the list's own point keeps 1010, showing that the viewer draws
			// copies.
			EditableListView list = TestHelper.ListWith("P1\t1000\t2000\t5\r\nP2\t1010\t2020\r\nP3\r\n");
			General settings = new General();
			using (BlueprintForm viewer = new BlueprintForm(list.GetAllPointData(), settings))
			{
				viewer.Show();
				Application.DoEvents();
				Assert.Equal(2, TestHelper.Get<int>(viewer, "validPoints"));
				PointData drawn = (PointData)TestHelper.Get<ArrayList>(viewer, "pointList")[1];
				Assert.Equal(10.0, drawn.East.ToMetre(), 6);
				Assert.Equal(20.0, drawn.North.ToMetre(), 6);
				Assert.Equal(1010.0, ((PointData)list.GetAllPointData()[1]).East.ToMetre(), 6);
			}
		}

		[Fact]
		public void DataViewerFitsASinglePoint()
		{
			// A single point has no extent, yet the scale must still be finite and positive.
			EditableListView list = TestHelper.ListWith("P1\t123.456\t654.321\r\n");
			using (BlueprintForm viewer = new BlueprintForm(list.GetAllPointData(), new General()))
			{
				viewer.Show();
				Application.DoEvents();
				float viewFactor = TestHelper.Get<float>(viewer, "viewFactor");
				Assert.True(viewFactor > 0 && !float.IsInfinity(viewFactor));
			}
		}

		[Fact]
		public void AboutItemShowsTheVersionOfTheAssembly()
		{
			using (MainForm form = new MainForm())
			{
				string version = null;
				TestHelper.WhenDialog(about =>
				{
					version = TestHelper.Get<Label>(about, "lblVersion").Text;
					TestHelper.Get<Button>(about, "btnClose").PerformClick();
				});
				TestHelper.Call(form, "menuHelp_About_Click", null, null);
				// The label shows major, minor and build of the assembly version, without the
				// revision.
				System.Version expected = typeof(MainForm).Assembly.GetName().Version;
				Assert.Equal("Version " + expected.Major + "." + expected.Minor + "." + expected.Build, version);
			}
		}

		[Fact]
		public void LanguageSwitchGivesThatLanguagesTexts()
		{
			TestHelper.ClearRegistry();
			using (MainForm form = new MainForm())
			{
				// Ten language entries: the first switches to German, stores it in the registry
				// and updates menus and list columns at once; the second switches back to English.
				MenuItem languages = TestHelper.Get<MenuItem>(form, "menuOptions_Language");
				Assert.Equal(10, languages.MenuItems.Count);
				TestHelper.Call(form, "menuOptions_Languageitem_click", languages.MenuItems[0], null);
				Assert.Equal("Deutsch", RegistryAccess.ReadLanguage());
				Assert.Equal("Datei", form.Menu.MenuItems[0].Text);
				Assert.Equal("Ost", TestHelper.Get<ListView>(TestHelper.Get<EditableListView>(form, "editableListView"), "listView").Columns[1].Text);
				TestHelper.Call(form, "menuOptions_Languageitem_click", languages.MenuItems[1], null);
				Assert.Equal("File", form.Menu.MenuItems[0].Text);
			}
			TestHelper.ClearRegistry();
		}

		[Fact]
		public void RegistrationHelpersGiveKeyAndPages()
		{
			// Leading zeros and surrounding spaces in the COM helper's input give the same key as
			// the trimmed numbers. A non-numeric article number gives a different result on every
			// call.
			Assert.Equal("101133101466", RegistrationHelper.GetUnlockKey("123", "456"));
			Assert.Equal("101133101466", new ComRegistrationHelper().GetUnlockKey(" 000123", "456 "));
			Assert.NotEqual(RegistrationHelper.GetUnlockKey("12a", "456"), RegistrationHelper.GetUnlockKey("12a", "456"));
			Assert.Equal("http://www.registration-site.example/forms/register.htm?article=123&serial=456",
				RegistrationHelper.GetRegistrationPage("123", "456"));
			// The second page form-encodes the settings into its query, so "&" in the company name
			// is escaped and empty fields are still sent.
			RegistrationSettings settings = new RegistrationSettings();
			settings.ArticleNumber = "123";
			settings.Company = "A & B";
			Assert.Equal("http://www.registration-site.example/forms/register2.htm?article=123&serial=&first_name=&last_name=&email=" +
				"&company=A+%26+B&job=&address1=&postcode=&city=&country=&purchased=&autopost=true",
				RegistrationHelper.GetRegistrationPage2(settings));
		}
	}
}
