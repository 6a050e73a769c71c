namespace ConstructionDataManager.Interop
{
	/// <summary>
	/// The Win32 structures that the list view code uses.
	/// </summary>
	public class WinUser
	{
		public struct POINT
		{
			public int x;
			public int y;

			public POINT(int x, int y)
			{
				this.x = x;
				this.y = y;
			}
		}

		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public int Height
			{
				get { return this.bottom - this.top; }
			}
		}
	}
}
