/*
 * Shows a set of surveyed points as a plan drawing that can be zoomed, panned and printed, with a
 * scale bar, a north arrow or zero marker, point labels and a live cursor coordinate readout. The
 * constructor clones the points, moves them so the smallest East and North become zero, and
 * records their extent. calculate_fullview turns that extent into viewFactor (pixels per unit) and
 * shift_X/shift_Y (the pixel position of the origin). Paint, zoom, drag and the mouse readout all
 * share the mapping x*viewFactor+shift_X, -y*viewFactor+shift_Y, so these three values must change
 * together. Paint also sets scaleLength, which the zoom methods read as their limit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ConstructionDataManager.Settings;

namespace ConstructionDataManager.Blueprint
{
	/// <summary>
	/// Zusammenfassung für BlueprintForm.
	/// </summary>
	public class BlueprintForm : System.Windows.Forms.Form
	{
	
		private System.Windows.Forms.Panel panelBlueprint;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnZoomplus;
		private System.Windows.Forms.Button btnZoomminus;
		/// <summary>
		/// Clones of the caller's points. The constructor re-bases these, and every later drawing
		/// pass reads only this list.
		/// </summary>
		private readonly ArrayList pointList = new ArrayList();
		private readonly Settings.General generalSettings = new Settings.General();
		private System.Windows.Forms.Button btnFullview;
		private System.Windows.Forms.CheckBox checkBoxDescriptor;
		private System.Windows.Forms.CheckBox checkBoxPointid;

		/// <summary>
		/// Each zoom step multiplies or divides viewFactor by this ratio.
		/// </summary>
		private readonly float zoomFactor = 1.2f;
		private float panelEffective_X;
		private float panelEffective_Y;
		private readonly float pointWidth = 8;
		/// <summary>
		/// Pixel position of the coordinate origin inside the panel. Drag, zoom and full view move
		/// it.
		/// </summary>
		private float shift_X;
		private float shift_Y;
		private readonly float scaleHeight = 5;
		private readonly float borderWidth = 10;
		private string scaleUnit = " meter";
		private Point ptBeg = new Point(0, 0);  // Punkt des Start
		private Point ptEnd = new Point(0, 0);
		/// <summary>
		/// Pixels per coordinate unit. calculate_fullview sets it and each zoom step changes it.
		/// </summary>
		private float viewFactor = 1f;
		private SolidBrush blueprintBrush = new SolidBrush(Color.Black);
		private Pen blueprintPen = new Pen(Color.Black);
		private Font pointdescriptorFont = new Font("Arial", 8);
		private float descriptorMaxlenght = 70;

		/// <summary>
		/// Extent of the drawable points in the display unit. It stays fixed once the constructor
		/// ends.
		/// </summary>
		private readonly float xMax;
		private readonly float xMin;
		private readonly float yMax;
		private readonly float yMin;

		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelKoord;
		/// <summary>
		/// Count of points that have both East and North. Zero disables drawing and full view, and
		/// LineOffset mode counts the origin as one more point.
		/// </summary>
		private int validPoints = 0;
		private Image northArrow = Properties.Resources.Northarrow;
		/// <summary>
		/// Length of the scale bar in coordinate units, recomputed on each paint. zoom_plus and
		/// zoom_minus use the value from the latest paint as their limit.
		/// </summary>
		private double scaleLength = 0;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.PrintDialog printDialogBluePrn;
		private System.Drawing.Printing.PrintDocument printDocumentBluePrn;
		/// <summary>
		/// Net zoom-in steps since the last full view. zoom_plus lets it reach at most 71.
		/// </summary>
		private int zoomplus_click = 0;
		/// <summary>
		/// Filled triangle with its apex on the origin and its base 7 pixels below it, drawn as the
		/// LineOffset zero marker.
		/// </summary>
		private Point[] zeroTriangel = new Point[3] { new Point(0, 0), new Point(-7, 7), new Point(7, 7) };

		public BlueprintForm(ArrayList points, Settings.General general_settings)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			foreach (PointData point in points)
				pointList.Add(point.Clone());

			// The first pass finds the smallest East and North, in metres, among points that have
			// both values.
			int completePoints = 0;
			double minEast = 0, minNorth = 0;
			foreach (PointData point in this.pointList)
			{
				if (point.East.IsNull == true ||  point.North.IsNull == true)
					continue;
				completePoints++;
				if (completePoints == 1)
				{
					minEast = point.East.ToMetre();
					minNorth = point.North.ToMetre();
				}
				else
				{
					minEast = Math.Min(minEast, point.East.ToMetre());
					minNorth = Math.Min(minNorth, point.North.ToMetre());
				}
			}

			double shifted = 0;

			// The second pass subtracts those minima so the drawing's lower-left corner lies at
			// 0,0. For example, East values 1005 and 1012 become 0 and 7.
			foreach (PointData point in this.pointList)
			{
				if (point.East.IsNull == true || point.North.IsNull == true)
					continue;
				shifted = point.East.ToMetre();
				shifted -= minEast;
				point.East.SetValue(generalSettings.DisplayUnit, shifted);
				shifted = point.North.ToMetre();
				shifted -= minNorth;
				point.North.SetValue(generalSettings.DisplayUnit, shifted);
			}

			this.generalSettings = general_settings;

			if (generalSettings.DisplayUnit != DisplayUnit.Metre && generalSettings.DisplayUnit != DisplayUnit.Millimetre)
				this.scaleUnit = " feet";

			// Collects the extent of the re-based points. The first drawable point seeds both
			// bounds.
			foreach (PointData point in pointList)
			{
				if (point.East.IsNull == true || point.North.IsNull == true)
					continue;
				validPoints++;

				if (validPoints == 1)
					this.xMax = this.xMin = (float)point.East.ToMetre();
				else
					this.xMax = Math.Max(this.xMax, (float)point.East.ToMetre());
				this.xMin = Math.Min(this.xMin, (float)point.East.ToMetre());

				if (validPoints == 1)
					this.yMax = this.yMin = (float)point.North.ToMetre();
				else
					this.yMax = Math.Max(this.yMax, (float)point.North.ToMetre());
				this.yMin = Math.Min(this.yMin, (float)point.North.ToMetre());
			}

			// In LineOffset mode the origin is added to the extent so the zero marker and axis
			// stay in the full view.
			if (generalSettings.CoordOrder == CoordOrder.LineOffset)
			{
				validPoints++;
				xMax = Math.Max(xMax, 0);
				xMin = Math.Min(xMin, 0);
				yMax = Math.Max(yMax, 0);
				yMin = Math.Min(yMin, 0);
			}

			// The bounds were gathered in metres. For a feet display they are scaled by 3.28084 to
			// match the feet values that paint draws.
			if (generalSettings.DisplayUnit != DisplayUnit.Metre && generalSettings.DisplayUnit != DisplayUnit.Millimetre)
			{
				xMin *= 3.28084f;
				xMax *= 3.28084f;
				yMin *= 3.28084f;
				yMax *= 3.28084f;
			}

			// A zero-width extent would divide by zero in calculate_fullview, so it is widened by
			// 30% of its value each way: 10..10 becomes 7..13.
			if (xMax == xMin)
			{
				xMin = xMax - Math.Abs(xMax) * 0.3f;
				xMax = xMax + Math.Abs(xMax) * 0.3f;
			}

			if (yMax == yMin)
			{
				yMin = yMax - Math.Abs(yMax) * 0.3f;
				yMax = yMax + Math.Abs(yMax) * 0.3f;
			}

			// Without drawable points, the full view and language setup are skipped.
			if (this.validPoints == 0)
				return;

			//Zoom und Descriptorfehler ausschalten wann Settings
			if (generalSettings.ShowDescriptor == false)
			{
				// When descriptors are off in the settings, the box is unchecked and locked so
				// paint never draws them.
				this.checkBoxDescriptor.Checked = false;
				this.checkBoxDescriptor.Enabled = false;
			}

			// Full view needs the extent, the settings and the panel size set by the designer, so
			// it runs last.
			this.calculate_fullview();
			this.ChangeLanguage();
		}

		private void panel_blueprint_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Nothing is drawn when there are no drawable points.
			if (this.validPoints == 0)
				return;
			//Northarrow
			if((this.generalSettings.CoordOrder != CoordOrder.LineOffset))
				e.Graphics.DrawImage(this.northArrow, 0, 0);

			//Draw scale
			float x;
			float y;
			float scaleWidth; //graphic scale in pixels

			//Calculate scale
			double preScaleLength = panelBlueprint.ClientSize.Width / viewFactor * 0.6;

			// The scale bar is about 60% of the panel width, rounded down to its leading digit.
			// Width 426 at viewFactor 2 gives 127.8, order 2, a length of 100 and a 200-pixel bar.
			float order = 0;
			// Below 1 the logarithm is negative, so Floor is used instead of Truncate: 0.045 gives
			// order -2 and a length of 0.04.
			if (preScaleLength >= 1)
				order = (float)Math.Truncate(Math.Log10(preScaleLength));
			else
				order = (float)Math.Floor(Math.Log10(preScaleLength));

			scaleLength = Math.Truncate(preScaleLength / Math.Pow(10, order)) * Math.Pow(10, order);

			scaleWidth = (float)scaleLength * viewFactor;
			x = 2;
			y = this.panelBlueprint.ClientSize.Height - 10;

			// The left half of the bar is filled and the right half outlined, and the length and
			// unit are written after it.
			e.Graphics.FillRectangle(this.blueprintBrush, x, y, scaleWidth / 2, scaleHeight + this.blueprintPen.Width);
			e.Graphics.DrawRectangle(this.blueprintPen, x + scaleWidth / 2, y, scaleWidth / 2, scaleHeight);
			e.Graphics.DrawString(this.scaleLength.ToString() + this.scaleUnit, this.pointdescriptorFont, this.blueprintBrush, x + scaleWidth + 2, y - scaleHeight / 2);

			//shift
			e.Graphics.TranslateTransform(this.shift_X, this.shift_Y);

			// Only what is drawn after the translate moves with pan and zoom, so the scale bar and
			// north arrow stay fixed in the panel.
			if (this.generalSettings.CoordOrder == CoordOrder.LineOffset)
			{
				//draw zero indicator (triangle)
				e.Graphics.FillPolygon(blueprintBrush, this.zeroTriangel);
				// The axis runs upward from the origin for half the form height or 1.5 times the
				// highest North in pixels, whichever is longer.
				int x_axis_length = Math.Max(this.ClientSize.Height / 2, (int)(yMax * viewFactor * 1.5));
				e.Graphics.DrawLine(this.blueprintPen, new Point(0, 0), new Point(0, -x_axis_length));
			}

			float float_x = 0;
			float float_y = 0;
			float x_point = 0;
			float y_point = 0;

			foreach (PointData point in pointList)
			{
				if (point.East.IsNull == true || point.North.IsNull == true)
					continue;

				if (this.generalSettings.DisplayUnit != DisplayUnit.Metre && this.generalSettings.DisplayUnit != DisplayUnit.Millimetre)
				{
					// North is negated because screen y grows downward. A feet display reads
					// international feet values.
					float_x = (float)point.East.ToIntFeet();
					float_y = (float)-point.North.ToIntFeet();
				}
				else
				{
					float_x = (float)point.East.ToMetre();
					float_y = (float)-point.North.ToMetre();
				}

				// Subtracting half the dot width centres the dot on the point.
				x_point = float_x * viewFactor - this.pointWidth / 2;
				y_point = float_y * viewFactor - this.pointWidth / 2;

				try
				{
					e.Graphics.FillEllipse(this.blueprintBrush, x_point, y_point, this.pointWidth, this.pointWidth);
				}
				catch (Exception ex)
				{
					// A drawing failure is shown in a message box and then rethrown.
					string caption = "Error while drawing points";
					MessageBox.Show(this, ex.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					throw ex;
				}

				if (this.checkBoxPointid.Checked == true)
				{
					// The ID sits two text lines above the point when a descriptor takes the first
					// line, otherwise one line.
					int offset_y = 2;
					if (this.checkBoxDescriptor.Checked == false)
						offset_y = 1;
					e.Graphics.DrawString(point.PointID, this.pointdescriptorFont, this.blueprintBrush, float_x * viewFactor, float_y * viewFactor - (offset_y * this.pointdescriptorFont.GetHeight() + 5));
				}

				if (this.checkBoxDescriptor.Checked == true)
					e.Graphics.DrawString(point.Descriptor, this.pointdescriptorFont, this.blueprintBrush, float_x * viewFactor, float_y * viewFactor - (1 * this.pointdescriptorFont.GetHeight() + 5));
			}
		}

		private void btn_fullview_Click(object sender, System.EventArgs e)
		{
			// Restores the fitted view and redraws at once.
			calculate_fullview();
			panelBlueprint.Refresh();
		}

		private void button_zoomplus_Click(object sender, System.EventArgs e)
		{
			this.zoom_plus();
		}

		private void button_zoomminus_Click(object sender, System.EventArgs e)
		{
			this.zoom_minus();
		}

		private void blueprint_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A negative wheel delta zooms out. Any other delta, zero included, zooms in.
			if (e.Delta < 0)
				zoom_minus();
			else
				zoom_plus();
		}

		private void zoom_plus()
		{
			// Zoom-in stops after 71 net steps, or once the scale bar is 0.01 units or shorter.
			if (this.zoomplus_click > 70 || scaleLength <= 0.01)
				return;
			zoomplus_click++;

			if (scaleLength <= 0.01)
				return;
			//Max zoom level

			float oldCenter_x = this.panelBlueprint.ClientSize.Width / 2 - this.shift_X;
			// This keeps the coordinate under the panel centre in place. Its pixel offset from the
			// origin grows by the zoom factor and the shift absorbs the growth, so an offset of
			// 100 px becomes 120 and the shift drops by 20.
			float oldCenter_y = this.panelBlueprint.ClientSize.Height / 2 - this.shift_Y;
			float newCenter_x = oldCenter_x * this.zoomFactor;
			float newCenter_y = oldCenter_y * this.zoomFactor;
			this.shift_X -= newCenter_x - oldCenter_x;
			this.shift_Y -= newCenter_y - oldCenter_y;
			this.viewFactor *= this.zoomFactor;
			panelBlueprint.Refresh();
		}

		private void zoom_minus()
		{
			// Zoom-out is refused only when the last painted scale bar is exactly 100000000 units
			// long.
			if (scaleLength == 100000000)
				return;
			zoomplus_click--;
			// Same centre-keeping step as zoom_plus, but dividing by the factor: an offset of 100
			// px becomes about 83.3 and the shift grows by about 16.7.
			float oldCenter_x = this.panelBlueprint.ClientSize.Width / 2 - this.shift_X;
			float oldCenter_y = this.panelBlueprint.ClientSize.Height / 2 - this.shift_Y;
			float newCenter_x = oldCenter_x / this.zoomFactor;
			float newCenter_y = oldCenter_y / this.zoomFactor;
			this.shift_X -= newCenter_x - oldCenter_x;
			this.shift_Y -= newCenter_y - oldCenter_y;
			this.viewFactor /= this.zoomFactor;
			panelBlueprint.Refresh();
		}

		private void panel_blueprint_Resize(object sender, System.EventArgs e)
		{
			panelBlueprint.Refresh();
		}

		private void panel_blueprint_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Pressing the left button starts a drag from this pixel.
				this.ptBeg = new Point(e.X, e.Y);
				panelBlueprint.Cursor = Cursors.Hand;
			}
		}
		private void panelBlueprint_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				panelBlueprint.Cursor = Cursors.Cross;
		}

		private void panel_blueprint_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ptEnd = new Point(e.X, e.Y);
				// Each move adds the pixel change since the last event to the shift and makes this
				// position the new start, so the drawing follows the mouse.
				this.shift_X += ptEnd.X - ptBeg.X;
				this.shift_Y += ptEnd.Y - ptBeg.Y;
				ptBeg = ptEnd;
				panelBlueprint.Invalidate();
			}
			else
			{
				panelBlueprint.Cursor = Cursors.Cross;

				// Inverts the paint mapping, negating y back, to get coordinates relative to the
				// re-based origin. The result is rounded to 3 decimals.
				float float_x = (e.X - shift_X) / viewFactor;
				float float_y = -(e.Y - shift_Y) / viewFactor;

				float_x = (float)Math.Round(float_x, 3);
				float_y = (float)Math.Round(float_y, 3);

				string x = string.Empty, y = string.Empty;
				DistanceValue eeValue = new DistanceValue();
				DistanceValue nnValue = new DistanceValue();
                ValueUnit unit = ValueUnit.Metre;

				// Picks the unit the cursor values are tagged with. All US display units share US
				// feet.
				switch (this.generalSettings.DisplayUnit)
				{
					case DisplayUnit.Metre:
					case DisplayUnit.Millimetre:
						unit = ValueUnit.Metre;
						break;
					case DisplayUnit.USFeetInch16:
					case DisplayUnit.USFeetDecimal:
					case DisplayUnit.USInch16:
					case DisplayUnit.USInchDecimal:
						unit = ValueUnit.USFeetDecimal;
						break;
					case DisplayUnit.IntFeetDecimal:
						unit = ValueUnit.IntFeetDecimal;
						break;
					default:
						unit = ValueUnit.Metre;
						break;
				}

				// Unless the order is EastNorth, the horizontal value is shown as North and the
				// vertical value as East.
				if (generalSettings.CoordOrder == CoordOrder.EastNorth)
				{
					eeValue.SetValue(unit, float_x);
					nnValue.SetValue(unit, float_y);
				}
				else
				{
					eeValue.SetValue(unit, float_y);
					nnValue.SetValue(unit, float_x);
				}

				switch (this.generalSettings.DisplayUnit)
				{
					case DisplayUnit.Metre:
					case DisplayUnit.Millimetre:
						x = eeValue.ToMetreString();
						y = nnValue.ToMetreString();
						break;
					case DisplayUnit.IntFeetDecimal:
						x = eeValue.ToIntFeetString();
						y = nnValue.ToIntFeetString();
						break;
					case DisplayUnit.USFeetDecimal:
					case DisplayUnit.USInchDecimal:
						x = eeValue.ToUSFeetString();
						y = nnValue.ToUSFeetString();
						break;
					case DisplayUnit.USFeetInch16:
					case DisplayUnit.USInch16:
						x = eeValue.ToUSFeetInch16String();
						y = nnValue.ToUSFeetInch16String();
						break;
				}

				toolStripStatusLabelKoord.Text = x + "  " + y;

			}
		}
		private void checkBox_descriptor_CheckedChanged(object sender, System.EventArgs e)
		{
			panelBlueprint.Refresh();
		}

		private void checkBox_pointid_CheckedChanged(object sender, System.EventArgs e)
		{
			panelBlueprint.Refresh();
		}

		private void calculate_fullview()
		{
			if (this.validPoints == 0)
				return;
			zoomplus_click = 0;
			// Usable drawing area. The width loses room for descriptor text and two borders. The
			// height loses the scale bar, two label lines, two borders and, outside LineOffset,
			// the north arrow.
			this.panelEffective_X = panelBlueprint.ClientSize.Width - this.descriptorMaxlenght - 2 * this.borderWidth;
			this.panelEffective_Y = panelBlueprint.ClientSize.Height - 2 * this.scaleHeight - 2 * this.pointdescriptorFont.GetHeight() - 2 * this.borderWidth;
			if (this.generalSettings.CoordOrder != CoordOrder.LineOffset)
				this.panelEffective_Y -= this.northArrow.Height;

			float span_x = 0;
			float span_y = 0;

			if (this.validPoints == 1)
			{
				// A single point has no span, and the constructor has moved it to 0,0, so the
				// panel's effective width shows one unit.
				viewFactor = this.panelEffective_X;
			}
			else
			{
				// The smaller ratio fits both axes, and spare space on the other axis is split
				// evenly. An area of 300x200 with an extent of 100x50 gives viewFactor 3, span_x 0
				// and span_y 25.
				viewFactor = Math.Min((this.panelEffective_X / (this.xMax - this.xMin)), (this.panelEffective_Y / (this.yMax - this.yMin)));
				span_x = (this.panelEffective_X - (this.xMax - this.xMin) * viewFactor) / 2;
				span_y = (this.panelEffective_Y - (this.yMax - this.yMin) * viewFactor) / 2;
			}

			// Places xMin at the left border, and places yMax, which maps to the smallest screen
			// y, below the labels and border.
			this.shift_X = -this.xMin * viewFactor + this.borderWidth + span_x;
			this.shift_Y = this.yMax * viewFactor + 2 * this.pointdescriptorFont.GetHeight() + this.borderWidth + span_y;

			if (this.generalSettings.CoordOrder != CoordOrder.LineOffset)
				this.shift_Y += this.northArrow.Height;

			if (this.validPoints == 1)
			{
				// A single point is moved in from the corner by a quarter of the form size.
				shift_X += this.ClientSize.Width / 4;
				shift_Y += this.ClientSize.Height / 4;
			}
		}

		private void ChangeLanguage()
		{
			// Each caption is looked up by key, with the designer text passed along.
			Text = Helper.Language.GetText("BLP_HEADER", Text);
			checkBoxDescriptor.Text = Helper.Language.GetText("BLP_DESCRIPTOR", checkBoxDescriptor.Text);
			checkBoxPointid.Text = Helper.Language.GetText("BLP_POINTID", checkBoxPointid.Text);
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			try
			{
				//PrinterDialog
				if (printDialogBluePrn.ShowDialog(this) == DialogResult.OK)
				{
					// The document prints on the printer chosen in the dialog. Any failure while
					// showing the dialog or printing gives a localized error box.
					this.printDocumentBluePrn.PrinterSettings = printDialogBluePrn.PrinterSettings;
					printDocumentBluePrn.Print();
				}
			}
			catch
			{
				string caption = Helper.Language.GetText("E_ERROR", "Error");
				MessageBox.Show(this, caption, "Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void printDocumentBluePrn_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			//Draw blueprint
			Bitmap MyBitmap = new Bitmap(panelBlueprint.Width, panelBlueprint.Height);
			// Prints a snapshot of the panel as it is currently zoomed and panned. The snapshot is
			// drawn at the page origin, which the document places at the margins.
			panelBlueprint.DrawToBitmap(MyBitmap, e.PageBounds);
			e.Graphics.DrawImage(MyBitmap, new Point(0, 0));
			MyBitmap.Dispose();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
			if (disposing)
			{
				// These drawing objects are held in fields and released with the form.
				this.blueprintBrush.Dispose();
				this.blueprintPen.Dispose();
				this.pointdescriptorFont.Dispose();
				this.northArrow.Dispose();
			}
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlueprintForm));
			this.panelBlueprint = new System.Windows.Forms.Panel();
			this.checkBoxDescriptor = new System.Windows.Forms.CheckBox();
			this.checkBoxPointid = new System.Windows.Forms.CheckBox();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelKoord = new System.Windows.Forms.ToolStripStatusLabel();
			this.printDialogBluePrn = new System.Windows.Forms.PrintDialog();
			this.printDocumentBluePrn = new System.Drawing.Printing.PrintDocument();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnFullview = new System.Windows.Forms.Button();
			this.btnZoomminus = new System.Windows.Forms.Button();
			this.btnZoomplus = new System.Windows.Forms.Button();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBlueprint
			// 
			this.panelBlueprint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panelBlueprint.BackColor = System.Drawing.Color.White;
			this.panelBlueprint.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelBlueprint.Cursor = System.Windows.Forms.Cursors.Cross;
			this.panelBlueprint.Location = new System.Drawing.Point(12, 61);
			this.panelBlueprint.Name = "panelBlueprint";
			this.panelBlueprint.Size = new System.Drawing.Size(426, 325);
			this.panelBlueprint.TabIndex = 0;
			this.panelBlueprint.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_blueprint_Paint);
			this.panelBlueprint.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_blueprint_MouseMove);
			this.panelBlueprint.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_blueprint_MouseDown);
			this.panelBlueprint.Resize += new System.EventHandler(this.panel_blueprint_Resize);
			this.panelBlueprint.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelBlueprint_MouseUp);
			// 
			// checkBoxDescriptor
			// 
			this.checkBoxDescriptor.AutoSize = true;
			this.checkBoxDescriptor.Checked = true;
			this.checkBoxDescriptor.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDescriptor.Location = new System.Drawing.Point(167, 16);
			this.checkBoxDescriptor.Name = "checkBoxDescriptor";
			this.checkBoxDescriptor.Size = new System.Drawing.Size(74, 17);
			this.checkBoxDescriptor.TabIndex = 4;
			this.checkBoxDescriptor.Text = "Descriptor";
			this.checkBoxDescriptor.UseVisualStyleBackColor = true;
			this.checkBoxDescriptor.CheckedChanged += new System.EventHandler(this.checkBox_descriptor_CheckedChanged);
			// 
			// checkBoxPointid
			// 
			this.checkBoxPointid.AutoSize = true;
			this.checkBoxPointid.Checked = true;
			this.checkBoxPointid.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxPointid.Location = new System.Drawing.Point(284, 17);
			this.checkBoxPointid.Name = "checkBoxPointid";
			this.checkBoxPointid.Size = new System.Drawing.Size(61, 17);
			this.checkBoxPointid.TabIndex = 5;
			this.checkBoxPointid.Text = "PointID";
			this.checkBoxPointid.UseVisualStyleBackColor = true;
			this.checkBoxPointid.CheckedChanged += new System.EventHandler(this.checkBox_pointid_CheckedChanged);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabelKoord});
			this.statusStrip.Location = new System.Drawing.Point(0, 386);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(450, 22);
			this.statusStrip.TabIndex = 6;
			// 
			// toolStripStatusLabelKoord
			// 
			this.toolStripStatusLabelKoord.Name = "toolStripStatusLabelKoord";
			this.toolStripStatusLabelKoord.Size = new System.Drawing.Size(0, 17);
			// 
			// printDialogBluePrn
			// 
			this.printDialogBluePrn.UseEXDialog = true;
			// 
			// printDocumentBluePrn
			// 
			this.printDocumentBluePrn.OriginAtMargins = true;
			this.printDocumentBluePrn.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocumentBluePrn_PrintPage);
			// 
			// btnPrint
			// 
			this.btnPrint.Image = Properties.Resources.printer;
			this.btnPrint.Location = new System.Drawing.Point(394, 9);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(44, 43);
			this.btnPrint.TabIndex = 7;
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnFullview
			// 
			this.btnFullview.Image = Properties.Resources.Vollbild;
			this.btnFullview.Location = new System.Drawing.Point(12, 16);
			this.btnFullview.Name = "btnFullview";
			this.btnFullview.Size = new System.Drawing.Size(28, 28);
			this.btnFullview.TabIndex = 3;
			this.btnFullview.UseVisualStyleBackColor = true;
			this.btnFullview.Click += new System.EventHandler(this.btn_fullview_Click);
			// 
			// btnZoomminus
			// 
			this.btnZoomminus.Image = Properties.Resources.ZoomOut;
			this.btnZoomminus.Location = new System.Drawing.Point(110, 16);
			this.btnZoomminus.Name = "btnZoomminus";
			this.btnZoomminus.Size = new System.Drawing.Size(28, 28);
			this.btnZoomminus.TabIndex = 2;
			this.btnZoomminus.UseVisualStyleBackColor = true;
			this.btnZoomminus.Click += new System.EventHandler(this.button_zoomminus_Click);
			// 
			// btnZoomplus
			// 
			this.btnZoomplus.Image = Properties.Resources.ZoomIn;
			this.btnZoomplus.Location = new System.Drawing.Point(62, 16);
			this.btnZoomplus.Name = "btnZoomplus";
			this.btnZoomplus.Size = new System.Drawing.Size(28, 28);
			this.btnZoomplus.TabIndex = 1;
			this.btnZoomplus.UseVisualStyleBackColor = true;
			this.btnZoomplus.Click += new System.EventHandler(this.button_zoomplus_Click);
			// 
			// BlueprintForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(450, 408);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.checkBoxPointid);
			this.Controls.Add(this.checkBoxDescriptor);
			this.Controls.Add(this.btnFullview);
			this.Controls.Add(this.btnZoomminus);
			this.Controls.Add(this.btnZoomplus);
			this.Controls.Add(this.panelBlueprint);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(200, 200);
			this.Name = "BlueprintForm";
			this.Text = "Data Viewer";
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.blueprint_MouseWheel);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
