using System;

namespace ConstructionDataManager.Helper
{
	/// <summary>
	/// Help class for Mathematics
	/// </summary>
	public class Mathematics
	{
		#region Public functions
		/// <summary>
		/// function to round with direction (0.45 with 0.1 round to 0.5)
		/// </summary>
		/// <param name="dValue"></param>
		/// <param name="dRoundTo"></param>
		/// <returns></returns>
		public static double RoundDouble(double dValue, double dRoundTo)
		{
			// A step of zero or below returns the value unchanged.
			if (dRoundTo <= 0) return dValue;
			double signum= (dValue >= 0) ? 1 : -1;
			// This rounds half away from zero in multiples of dRoundTo. With a step of 1.0, 2.5
			// gives 3 and -2.5 gives -3. With a step of 0.5, 1.26 gives 1.5.
			return Math.Floor((Math.Abs(dValue) / dRoundTo) + 0.5) * dRoundTo * signum;
		}

		/// <summary>
		/// function to round with direction to a whole number
		/// </summary>
		/// <param name="dValue"></param>
		/// <returns></returns>
		public static long RoundToInt(double dValue)
		{
			return (long)(RoundDouble(dValue,1.0));
		}
		#endregion
	}
}
