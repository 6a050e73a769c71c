using System;
using System.Drawing;
using System.Windows.Forms;
using ConstructionDataManager.Interop;

namespace ConstructionDataManager
{
	/// <summary>
	/// The borderless editor that EditableListView shows over a cell: a row of text fields. Enter,
	/// Escape, Tab (from the last field) and Shift+Tab (from the first) reach the host as events;
	/// losing the focus otherwise saves the value.
	/// </summary>
	internal class InlineEditForm : Form, IInlineEditForm
	{
		public event EventHandler SaveValue;
		public event EventHandler OKClick;
		public event EventHandler CancelClick;
		public event EventHandler TabClicked;
		public event EventHandler BackTabClicked;

		/// <summary>The text fields in tab order.</summary>
		protected readonly TextBox[] fields;

		/// <summary>Set once an event went to the host; no SaveValue follows it.</summary>
		private bool finished = false;

		protected InlineEditForm(int fieldCount, int fieldWidth)
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.fields = new TextBox[fieldCount];
			for (int n = 0; n < fieldCount; n++)
			{
				this.fields[n] = new TextBox();
				this.fields[n].Bounds = new Rectangle(n * fieldWidth, 0, fieldWidth, 20);
				this.fields[n].TabIndex = n;
				this.Controls.Add(this.fields[n]);
			}
			// The host sizes the editor to the cell; it never gets smaller than its fields.
			this.MinimumSize = new Size(fieldCount * fieldWidth, this.fields[0].Height);
			this.ClientSize = this.MinimumSize;
			this.Deactivate += new EventHandler(this.InlineEditForm_Deactivate);
		}

		/// <summary>
		/// Keeps the MinimumSize, which Mono's Form does not enforce itself.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, Math.Max(width, this.MinimumSize.Width), Math.Max(height, this.MinimumSize.Height), specified);
		}

		/// <summary>Tells if the fields hold a value that may be stored.</summary>
		protected virtual bool IsValid()
		{
			return true;
		}

		public void FocusLastControl()
		{
			this.fields[this.fields.Length - 1].Focus();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			int field = Array.IndexOf(this.fields, this.ActiveControl);
			switch (keyData)
			{
				case Keys.Enter:
					return this.Finish(this.OKClick, true);
				case Keys.Escape:
					return this.Finish(this.CancelClick, false);
				case Keys.Tab:
					if (field < this.fields.Length - 1)
					{
						this.fields[field + 1].Focus();
						return true;
					}
					return this.Finish(this.TabClicked, true);
				case Keys.Shift | Keys.Tab:
					if (field > 0)
					{
						this.fields[field - 1].Focus();
						return true;
					}
					return this.Finish(this.BackTabClicked, true);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Hands the key on to the host; a value that is not valid is refused and the editor stays.
		/// </summary>
		private bool Finish(EventHandler handler, bool check)
		{
			if (check && !this.IsValid())
			{
				User32.MessageBeep(0);
				return true;
			}
			this.finished = true;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			return true;
		}

		private void InlineEditForm_Deactivate(object sender, EventArgs e)
		{
			if (!this.finished && this.IsValid() && this.SaveValue != null)
			{
				this.finished = true;
				this.SaveValue(this, EventArgs.Empty);
			}
			this.finished = true;
			if (!this.Disposing && !this.IsDisposed)
			{
				this.Close();
			}
		}
	}

	/// <summary>
	/// Edits a point ID or a descriptor of at most 16 characters.
	/// </summary>
	internal class InlineEditString16 : InlineEditForm
	{
		public InlineEditString16() : base(1, 160)
		{
			this.fields[0].MaxLength = 16;
		}

		public string String16
		{
			get { return this.fields[0].Text; }
			set { this.fields[0].Text = value; }
		}
	}
}
