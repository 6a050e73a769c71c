namespace ConstructionDataManager
{
	public interface IComRegistrationHelper
	{
		string GetUnlockKey(string articleNumber, string serialNumber);
	}
}
