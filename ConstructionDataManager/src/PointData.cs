namespace ConstructionDataManager
{
	/// <summary>
	/// One survey point: ID, coordinates, height and descriptor. A new point holds null values.
	/// </summary>
	public class PointData
	{
		public string PointID = string.Empty;
		public DistanceValue North = new DistanceValue();
		public DistanceValue East = new DistanceValue();
		public DistanceValue Height = new DistanceValue();
		public string Descriptor = string.Empty;

		/// <summary>
		/// A deep copy: the clone shares no DistanceValue with this point.
		/// </summary>
		public PointData Clone()
		{
			PointData point = (PointData)this.MemberwiseClone();
			point.North = (DistanceValue)this.North.Clone();
			point.East = (DistanceValue)this.East.Clone();
			point.Height = (DistanceValue)this.Height.Clone();
			return point;
		}
	}
}
