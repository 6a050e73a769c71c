namespace ConstructionDataManager
{
	/// <summary>
	/// Edits a distance as feet, inch and sixteenths (USFeetInch16), or as inch and sixteenths
	/// (USInch16) when inchOnly. A leading '-' in the first field makes a zero part negative.
	/// </summary>
	internal class InlineEditFeetInch16Form : InlineEditForm
	{
		private readonly bool inchOnly;

		public InlineEditFeetInch16Form(bool inchOnly) : base(inchOnly ? 2 : 3, 50)
		{
			this.inchOnly = inchOnly;
		}

		/// <summary>
		/// In: a value in any unit. Out: the typed value, or null while a field is no whole
		/// number or out of range.
		/// </summary>
		public DistanceValue DistanceValue
		{
			get
			{
				// feet, inch, sixteenths; inchOnly has no feet field
				int[] values = new int[3];
				int offset = this.inchOnly ? 1 : 0;
				bool empty = true;
				for (int n = 0; n < this.fields.Length; n++)
				{
					string text = this.fields[n].Text.Trim();
					empty = empty && text.Length == 0;
					if (text.Length > 0 && !int.TryParse(text, out values[n + offset]))
					{
						return null;
					}
				}
				if (empty)
				{
					return new DistanceValue();
				}
				DisplayUnit unit = this.inchOnly ? DisplayUnit.USInch16 : DisplayUnit.USFeetInch16;
				if (!DistanceValue.CheckRange(unit, values[0], values[1], values[2]))
				{
					return null;
				}
				bool negativeZero = this.fields[0].Text.Trim().StartsWith("-");
				DistanceValue result = new DistanceValue();
				if (this.inchOnly)
				{
					result.SetValue(unit, values[1], values[2], negativeZero);
				}
				else
				{
					result.SetValue(unit, values[0], values[1], values[2], negativeZero);
				}
				return result;
			}
			set
			{
				int feet = 0, inch = 0, inch16 = 0;
				bool negativeZero = false;
				foreach (System.Windows.Forms.TextBox textBox in this.fields)
				{
					textBox.Text = string.Empty;
				}
				if (value.IsNull)
				{
					return;
				}
				if (this.inchOnly)
				{
					value.ToUSInch16(ref inch, ref inch16, ref negativeZero);
				}
				else
				{
					value.ToUSFeetInch16(ref feet, ref inch, ref inch16, ref negativeZero);
				}
				string sign = negativeZero ? "-" : "";
				string[] texts = this.inchOnly
					? new string[] { sign + inch, inch16.ToString() }
					: new string[] { sign + feet, inch.ToString(), inch16.ToString() };
				for (int n = 0; n < this.fields.Length; n++)
				{
					this.fields[n].Text = texts[n];
				}
			}
		}

		protected override bool IsValid()
		{
			return this.DistanceValue != null;
		}
	}
}
