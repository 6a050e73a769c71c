namespace ConstructionDataManager
{
	/// <summary>
	/// The registration data stored in the registry.
	/// </summary>
	public class RegistrationSettings
	{
		public string ArticleNumber { get; set; } = string.Empty;
		public string SerialNumber { get; set; } = string.Empty;
		public string Registered { get; set; } = string.Empty;
		public string FirstName { get; set; } = string.Empty;
		public string LastName { get; set; } = string.Empty;
		public string Email { get; set; } = string.Empty;
		public string Company { get; set; } = string.Empty;
		public string JobFunction { get; set; } = string.Empty;
		public string Address { get; set; } = string.Empty;
		public string Postcode { get; set; } = string.Empty;
		public string City { get; set; } = string.Empty;
		public string Country { get; set; } = string.Empty;
		public string PurchasedFrom { get; set; } = string.Empty;

		/// <summary>
		/// The "Register" value of a registered copy: the unlock key for the article and serial number.
		/// </summary>
		public static string CalcRegistered(string articleNumber, string serialNumber)
		{
			return RegistrationHelper.GetUnlockKey(articleNumber, serialNumber);
		}
	}
}
