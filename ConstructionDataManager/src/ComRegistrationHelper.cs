using System.Runtime.InteropServices;

namespace ConstructionDataManager
{
	[ClassInterface(ClassInterfaceType.None)]
	public class ComRegistrationHelper : IComRegistrationHelper
	{
		public string GetUnlockKey(string articleNumber, string serialNumber)
		{
			return RegistrationHelper.GetUnlockKey(articleNumber, serialNumber);
		}
	}
}
