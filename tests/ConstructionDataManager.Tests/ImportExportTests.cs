/*
 * xUnit tests for EditableListView's file import and export, clipboard copy and paste, next-ID
 * generation and number parsing, plus the GSI word reader and writer. Most tests build a list
 * through TestHelper and compare points as pipe-joined strings produced by Row. Private members
 * are reached by name through TestHelper.Call and Get, so renaming them breaks these tests.
 * Message boxes raised by the code under test are closed by handlers registered with
 * TestHelper.WhenDialog before the triggering call.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ConstructionDataManager.Settings;
using Xunit;

namespace ConstructionDataManager.Tests
{
	public class ImportExportTests
	{
		/// <summary>
		/// Formats one point as ID|East|North|Height|Descriptor, with distances in metres as
		/// ToMetreString gives them; the expectations below show a missing distance as "-".
		/// </summary>
		private static string Row(EditableListView list, int index)
		{
			PointData point = (PointData)list.GetAllPointData()[index];
			return point.PointID + "|" + point.East.ToMetreString() + "|" + point.North.ToMetreString() + "|" + point.Height.ToMetreString() + "|" + point.Descriptor;
		}

		[Fact]
		public void DxfImportListsEachPointOnceThroughTheConverter()
		{
			// Three POINT entities, the third repeating the first's coordinates, plus a LINE
			// between them; the import keeps two points, numbered 1 and 2 in file order.
			string dxf = "0\nSECTION\n2\nENTITIES\n0\nPOINT\n8\n0\n10\n1.5\n20\n2.5\n30\n3\n0\nLINE\n10\n9\n20\n9\n" +
				"0\nPOINT\n10\n4\n20\n5\n30\n6\n0\nPOINT\n10\n1.5\n20\n2.5\n30\n3\n0\nENDSEC\n0\nEOF\n";
			EditableListView list = TestHelper.Open(".dxf", FileFormat.DXF, dxf);
			Assert.Equal(2, list.ItemsCount);
			Assert.Equal("1|1.500|2.500|3.000|", Row(list, 0));
			Assert.Equal("2|4.000|5.000|6.000|", Row(list, 1));
			// An ENTITIES section with no points yields an empty list rather than an error.
			Assert.Equal(0, TestHelper.Open(".dxf", FileFormat.DXF, "0\nSECTION\n2\nENTITIES\n0\nENDSEC\n0\nEOF\n").ItemsCount);
		}

		[Fact]
		public void CsvImportReadsHeightOrDescriptorAndClearsRepeatedIDs()
		{
			// Registered before Open so that a message box raised during the import is closed
			// instead of blocking the test.
			TestHelper.WhenDialog(box => box.Close());
			// In the second row the non-numeric fourth field becomes the descriptor with no
			// height, and the fifth field is ignored. The third row repeats P1 with an incomplete
			// pair and ends up with an empty ID and no coordinates.
			EditableListView list = TestHelper.Open(".csv", FileFormat.CSV, "P1,1.5,2.5,3\r\nP2,4,5,kerb,x\r\nP1,7,\r\n");
			Assert.Equal("P1|1.500|2.500|3.000|", Row(list, 0));
			Assert.Equal("P2|4.000|5.000|-|kerb", Row(list, 1));
			Assert.Equal("|-|-|-|", Row(list, 2));
		}

		[Fact]
		public void TxtImportSplitsOnSpacesOrTabs()
		{
			// Runs of spaces count as one separator, "2,5" is read as 2.5, and a non-numeric
			// fourth field becomes the descriptor.
			EditableListView list = TestHelper.Open(".txt", FileFormat.Text, "P1  1.5 2,5   wall\nP2 4 5 6 fence\n");
			Assert.Equal("P1|1.500|2.500|-|wall", Row(list, 0));
			Assert.Equal("P2|4.000|5.000|6.000|fence", Row(list, 1));
		}

		[Theory]
		[InlineData(FileFormat.CSV, ".csv")]
		[InlineData(FileFormat.Text, ".txt")]
		public void ExportReadsBack(FileFormat format, string extension)
		{
			// ListWith takes tab-separated rows; P2 has a negative east and no height, and both
			// must survive the round trip.
			EditableListView list = TestHelper.ListWith("P1\t1.5\t2.5\t3\twall\r\nP2\t-4\t5\r\n");
			// Creates an empty file that SaveToFile then overwrites in the given format.
			string path = TestHelper.TempFile(extension, "");
			Assert.True(list.SaveToFile(path, format));
			EditableListView back = TestHelper.Open(extension, format, File.ReadAllText(path));
			Assert.Equal(Row(list, 0), Row(back, 0));
			Assert.Equal("P2|-4.000|5.000|-|", Row(back, 1));
		}

		[Fact]
		public void CopyThenPasteAppendsWithClearedRepeatedIDs()
		{
			// P2 carries a height and descriptor so the test can check that pasted rows keep all
			// their values.
			EditableListView list = TestHelper.ListWith("P1\t1\t2\r\nP2\t3\t4\t5\td\r\nP3\t6\t7\r\n");
			ListView listView = TestHelper.Get<ListView>(list, "listView");
			// Selects P2 and P3; the list is hosted on a shown form, and pending messages are
			// pumped before copying.
			listView.Items[1].Selected = true;
			listView.Items[2].Selected = true;
			Form host = new Form();
			host.Controls.Add(list);
			host.Show();
			Application.DoEvents();
			list.CopySelectedItems();
			// Closes any message box raised while pasting the rows whose IDs already exist.
			TestHelper.WhenDialog(box => box.Close());
			list.Paste(Clipboard.GetDataObject());
			// The pasted copies are appended as rows 3 and 4 with their IDs cleared, because P2
			// and P3 are already present; their coordinates, height and descriptor are kept.
			Assert.Equal(5, list.ItemsCount);
			Assert.Equal("|3.000|4.000|5.000|d", Row(list, 3));
			Assert.Equal("|6.000|7.000|-|", Row(list, 4));
		}

		[Fact]
		public void CutAndDeleteRemoveTheSelection()
		{
			// Clears stored settings so the main form starts from defaults.
			TestHelper.ClearRegistry();
			using (MainForm form = new MainForm())
			{
				form.Show();
				Application.DoEvents();
				EditableListView list = TestHelper.Get<EditableListView>(form, "editableListView");
				DisplayUnit unit = DisplayUnit.Metre;
				list.OpenFromFile(TestHelper.TempFile(".txt", "P1\t1\t2\r\nP2\t3\t4\r\nP3\t5\t6\r\n"), FileFormat.Text, ref unit, true);
				ListView listView = TestHelper.Get<ListView>(list, "listView");
				listView.Items[0].Selected = true;
				// Menu handlers are private and are invoked by name with a null sender and null
				// arguments; Cut must remove P1 and leave it on the clipboard.
				TestHelper.Call(form, "menuEdit_Cut_Click", null, null);
				Assert.Equal(2, list.ItemsCount);
				Assert.StartsWith("P1", Clipboard.GetText().Trim());
				// After the cut, index 1 holds P3, so deleting it leaves only P2, and the list is
				// marked as changed.
				listView.Items[1].Selected = true;
				TestHelper.Call(form, "menuEdit_Delete_Click", null, null);
				Assert.Equal("P2|3.000|4.000|-|", Row(list, 0));
				Assert.Equal(1, list.ItemsCount);
				Assert.True(list.IsDirty);
			}
		}

		[Fact]
		public void AppendedPointTakesTheNextID()
		{
			// Each pair is a last ID and the ID the next point gets. Trailing digits are
			// incremented keeping their width (A003 to A004) or grow by a digit (P9 to P10); an ID
			// with no trailing digits gives an empty ID.
			foreach (string[] pair in new string[][] { new[] { "A003", "A004" }, new[] { "P9", "P10" }, new[] { "ABC", "" } })
			{
				EditableListView list = TestHelper.ListWith(pair[0] + "\t1\t2\r\n");
				Assert.Equal(pair[1], TestHelper.Call(list, "CreateNextPointID"));
			}
			// AppendItem must not fail on an empty list; AppendPointsFromText reports the number
			// of added points through its by-ref second argument, which is read back from args[1].
			EditableListView empty = new EditableListView(new Form());
			TestHelper.Call(empty, "AppendItem");
			object[] args = { "1\t5\t6\r\n", 0 };
			TestHelper.Call(empty, "AppendPointsFromText", args);
			Assert.Equal(1, args[1]);
		}

		[Fact]
		public void NumbersReadInGermanAndEnglishForm()
		{
			EditableListView list = new EditableListView(new Form());
			// Both number forms are accepted: "1.234,5" in metres is 1234.5 m and "1234.5" in
			// millimetres is 1.2345 m. Non-numeric text and a value as large as 100000000 give a
			// null distance instead of an exception.
			DistanceValue German = (DistanceValue)TestHelper.Call(list, "GetDistanceValueFromText", "1.234,5", DisplayUnit.Metre);
			DistanceValue English = (DistanceValue)TestHelper.Call(list, "GetDistanceValueFromText", "1234.5", DisplayUnit.Millimetre);
			Assert.Equal(1234.5, German.ToMetre(), 9);
			Assert.Equal(1.2345, English.ToMetre(), 9);
			Assert.True(((DistanceValue)TestHelper.Call(list, "GetDistanceValueFromText", "x1", DisplayUnit.Metre)).IsNull);
			Assert.True(((DistanceValue)TestHelper.Call(list, "GetDistanceValueFromText", "100000000", DisplayUnit.Metre)).IsNull);
		}

		[Fact]
		public void GsiWordsReadInEveryUnitCode()
		{
			// The last digit of each word's info field sets the scale: code 0 reads 12345 as
			// 12.345, code 6 reads 123456 as 12.3456, and code 8 reads it as 1.23456, all in
			// metres.
			LineDataGSI data = LineDataGSI.ParseLineGSI("*11....+0000000000000P17 81..00+0000000000012345 82..06+0000000000123456 83..08-0000000000123456 ");
			Assert.Equal(new double[] { 12.345, 12.3456, -1.23456 }, new double[] { data.east, data.north, data.height });
			Assert.True(data.eastIsMeter && data.northIsMeter && data.heightIsMeter);
			// A word without the leading star: the block number 17 comes from the first word's
			// digits, codes 1 and 7 both give 1.5 in non-metre units, and with no 83 word the
			// height stays null.
			data = LineDataGSI.ParseLineGSI("110017+00000P18 81..01+00001500 82..07+00015000 ");
			Assert.Equal("P18", data.pointID);
			Assert.Equal(17, data.blockNumber);
			Assert.Equal(new double[] { 1.5, 1.5 }, new double[] { data.east, data.north });
			Assert.False(data.eastIsMeter || data.northIsMeter);
			Assert.True(data.heightIsNull);
		}

		[Fact]
		public void GsiWriterPicksTheUnitCodeForThePrecision()
		{
			// The writer picks the metre code by the decimals needed: 12.345 gets 40, 1.5625 gets
			// 46 and 1.23456 gets 48. An empty 71 descriptor word is always appended.
			EditableListView list = TestHelper.ListWith("P1\t12.345\t1.5625\t1.23456\r\n");
			Assert.Equal("*11....+00000000000000P1 81..40+0000000000012345 82..46+0000000000015625 83..48+0000000000123456 71....+0000000000000000 ",
				list.GetPointsAsStringGSI(false, false)[0]);
			General feet = new General();
			feet.DisplayUnit = DisplayUnit.USFeetDecimal;
			list.GeneralSettings = feet;
			// Reopening with US feet display makes the writer use codes 41 and 47, and a point
			// without height gets no 83 word.
			list.OpenFromFile(TestHelper.TempFile(".txt", "P1\t1.5\t1.2345\r\n"), FileFormat.Text, ref feet.DisplayUnit, true);
			Assert.Equal("*11....+00000000000000P1 81..41+0000000000001500 82..47+0000000000012345 71....+0000000000000000 ",
				list.GetPointsAsStringGSI(false, false)[0]);
		}
	}
}
