using System.Globalization;

namespace ConstructionDataManager
{
	/// <summary>
	/// Edits a distance as a decimal number in the display unit (Metre, IntFeetDecimal,
	/// USFeetDecimal, Millimetre or USInchDecimal). Empty text is a null value.
	/// </summary>
	internal class InlineEditDistanceForm : InlineEditForm
	{
		private DistanceValue distanceValue = new DistanceValue();
		private DisplayUnit displayUnit = DisplayUnit.Metre;

		public InlineEditDistanceForm() : base(1, 114)
		{
		}

		/// <summary>
		/// In: a value in any unit. Out: the typed value, or null while the text is no number in
		/// the range of the unit.
		/// </summary>
		public DistanceValue DistanceValue
		{
			get
			{
				string text = this.fields[0].Text.Trim();
				double value;
				if (text.Length == 0)
				{
					return new DistanceValue();
				}
				if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || !DistanceValue.CheckRange(this.displayUnit, value))
				{
					return null;
				}
				return new DistanceValue(this.displayUnit, value);
			}
			set
			{
				this.distanceValue = value;
				this.ShowValue();
			}
		}

		public DisplayUnit DisplayUnit
		{
			get { return this.displayUnit; }
			set
			{
				this.displayUnit = value;
				this.ShowValue();
			}
		}

		protected override bool IsValid()
		{
			return this.DistanceValue != null;
		}

		private void ShowValue()
		{
			string text = string.Empty;
			if (!this.distanceValue.IsNull)
			{
				switch (this.displayUnit)
				{
					case DisplayUnit.Metre: text = this.distanceValue.ToMetreStringRaw(); break;
					case DisplayUnit.IntFeetDecimal: text = this.distanceValue.ToIntFeetStringRaw(); break;
					case DisplayUnit.USFeetDecimal: text = this.distanceValue.ToUSFeetStringRaw(); break;
					case DisplayUnit.Millimetre: text = this.distanceValue.ToMillimetreStringRaw(); break;
					case DisplayUnit.USInchDecimal: text = this.distanceValue.ToUSInchStringRaw(); break;
				}
			}
			this.fields[0].Text = text;
		}
	}
}
