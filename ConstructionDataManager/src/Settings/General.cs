namespace ConstructionDataManager.Settings
{
	/// <summary>
	/// The general settings: how the points are shown in the list.
	/// </summary>
	public class General
	{
		public CoordOrder CoordOrder;
		public DisplayUnit DisplayUnit;
		public bool ShowHeight = true;
		public bool ShowDescriptor = true;

		/// <summary>
		/// A copy for the Settings dialog to edit, so Cancel leaves the live settings untouched.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
