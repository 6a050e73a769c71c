using System;
using Microsoft.Win32;

using ConstructionDataManager.Settings;

namespace ConstructionDataManager.Helper
{
	/// <summary>
	/// Helper class for accessing the Windows registry
	/// </summary>
	internal class RegistryAccess
	{
		#region Attributes
		/// <summary>
		/// permission tested flag 
		/// </summary>
		private static bool permissionsTested = false;
		/// <summary>
		/// use LocalMachine for granted permissions
		/// </summary>
		private static bool useLocalMachine = false;
		#endregion

		#region Constructor
		/// <summary>
		/// private constructor
		/// </summary>
		private RegistryAccess()
		{ }
		#endregion

		#region Registration data
		/// <summary>
		/// Function for checking if the application is registered
		/// </summary>
		/// <returns></returns>
		public static bool GetAppIsRegistered()
		{
			bool result = false;
			RegistrationSettings appSettings = new RegistrationSettings();

			RegistryAccess.ReadAppRegistrationSettings(appSettings);

			// check if application is registered
			if ((appSettings.ArticleNumber.Length != 0) && (appSettings.SerialNumber.Length != 0))
			{
				// The article and serial numbers must both be non-empty, and the stored Register
				// value must equal what CalcRegistered returns for that pair.
				if (RegistrationSettings.CalcRegistered(appSettings.ArticleNumber, appSettings.SerialNumber) == appSettings.Registered)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Function for getting the registration settings
		/// </summary>
		/// <param name="registrationSettings"></param>
		public static void ReadAppRegistrationSettings(RegistrationSettings registrationSettings)
		{
			// A missing value is read as an empty string, so the Length checks in
			// GetAppIsRegistered never see null. A value stored as a non-string type makes the
			// cast throw.
			using (RegistryKey local = GetRegistryKey())
			{
				// read all settings
				registrationSettings.ArticleNumber = (string)local.GetValue("Article", string.Empty);
				registrationSettings.SerialNumber = (string)local.GetValue("Serial", string.Empty);
				registrationSettings.Registered = (string)local.GetValue("Register", string.Empty);
				registrationSettings.FirstName = (string)local.GetValue("FirstName", string.Empty);
				registrationSettings.LastName = (string)local.GetValue("LastName", string.Empty);
				registrationSettings.Email = (string)local.GetValue("Email", string.Empty);
				registrationSettings.Company = (string)local.GetValue("Company", string.Empty);
				registrationSettings.JobFunction = (string)local.GetValue("JobFunction", string.Empty);
				registrationSettings.Address = (string)local.GetValue("Address", string.Empty);
				registrationSettings.Postcode = (string)local.GetValue("Postcode", string.Empty);
				registrationSettings.City = (string)local.GetValue("City", string.Empty);
				registrationSettings.Country = (string)local.GetValue("Country", string.Empty);
				registrationSettings.PurchasedFrom = (string)local.GetValue("PurchasedFrom", string.Empty);
			}
		}
		/// <summary>
		/// Function for writing the registration settings
		/// </summary>
		/// <param name="registrationSettings"></param>
		public static void WriteAppRegistrationSettings(RegistrationSettings registrationSettings)
		{
			// SetValue throws on a null value, so every property must be non-null. A throw leaves
			// the values written before it in place.
			using (RegistryKey local = GetRegistryKey())
			{
				// write all settings
				local.SetValue("Article", registrationSettings.ArticleNumber);
				local.SetValue("Serial", registrationSettings.SerialNumber);
				local.SetValue("Register", registrationSettings.Registered);
				local.SetValue("FirstName", registrationSettings.FirstName);
				local.SetValue("LastName", registrationSettings.LastName);
				local.SetValue("Email", registrationSettings.Email);
				local.SetValue("Company", registrationSettings.Company);
				local.SetValue("JobFunction", registrationSettings.JobFunction);
				local.SetValue("Address", registrationSettings.Address);
				local.SetValue("Postcode", registrationSettings.Postcode);
				local.SetValue("City", registrationSettings.City);
				local.SetValue("Country", registrationSettings.Country);
				local.SetValue("PurchasedFrom", registrationSettings.PurchasedFrom);
			}
		}
        #endregion

        #region Setting methods

        /// <summary>
        /// Function for getting the settings
        /// </summary>
        /// <param name="generalSettings"></param>
        public static void ReadSettings(General generalSettings)
		{
			// The value name "CoorOrder" must be spelled the same here and in WriteSettings, or
			// the stored order is not found and the default 0 is used.
			using (RegistryKey local = GetRegistryKey())
			{
				// read all settings
				generalSettings.CoordOrder = (CoordOrder)local.GetValue("CoorOrder", 0);
				// WriteSettings stores the enums as int, which SetValue saves as a DWORD, so the
				// read unboxes an int.
				generalSettings.DisplayUnit = (DisplayUnit)local.GetValue("Units", 0);
				// Booleans are written as the strings "True" and "False", which Convert.ToBoolean
				// parses. A missing value uses the default 1, which means true.
				generalSettings.ShowHeight = Convert.ToBoolean(local.GetValue("WithHeight", 1));
				generalSettings.ShowDescriptor = Convert.ToBoolean(local.GetValue("WithDescriptor", 1));
			}
		}
		/// <summary>
		/// Function for writing the settings
		/// </summary>
		/// <param name="generalSettings"></param>
		public static void WriteSettings(General generalSettings)
		{
			using (RegistryKey local = GetRegistryKey())
			{
				// write all settings
				local.SetValue("CoorOrder", (int)generalSettings.CoordOrder);
				local.SetValue("Units", (int)generalSettings.DisplayUnit);
				local.SetValue("WithHeight", generalSettings.ShowHeight);
				local.SetValue("WithDescriptor", generalSettings.ShowDescriptor);
			}
		}
		#endregion

		#region Language settings
		/// <summary>
		/// Function for reading the language
		/// </summary>
		public static string ReadLanguage()
		{
			string result;

			using (RegistryKey registryKey = GetRegistryKey())
			{
				// read the language
				result = (string)registryKey.GetValue("Language", string.Empty);
                System.Console.WriteLine("languageName=" + result);
                try
				{
					// When no language is stored, the machine-wide DefaultLanguage is copied into
					// the key in use. If that machine key does not exist, OpenSubKey returns null
					// and the GetValue call throws, which lands in the catch below.
					if (result.Length == 0)
					{	// store the default language
						using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"Software\Alrinor Geosystems\ConstructionDataManager"))
						{	// default language
							result = (string)localKey.GetValue("DefaultLanguage", "English");
							registryKey.SetValue("Language", result);
						}
					}
				}
				catch
				{	// no default language
					result = "English";
					registryKey.SetValue("Language", result);
				}
			}
			return result;
		}

		/// <summary>
		/// Function for writing the language
		/// </summary>
		/// <param name="languageName"></param>
		public static void WriteLanguage(string languageName)
		{
			using (RegistryKey local = GetRegistryKey())
			{
				// write the language
				local.SetValue("Language", languageName);
			}
		}
		#endregion

		#region Private functions
		/// <summary>
		/// determine where we can write our keys and if these keys already exist
		/// </summary>
		private static void InitializeAccess()
		{
			// first determine which writes access we have
			if (permissionsTested == false)
			{
				// test HKEY_LOCAL_MACHINE access
				try
				{
					// Access is tested once per process by creating the machine key and writing
					// one value. Any exception, such as missing rights, leaves useLocalMachine
					// false.
					using (RegistryKey reg1 = Registry.LocalMachine.CreateSubKey(@"Software\Alrinor Geosystems\ConstructionDataManager"))
					{
						reg1.SetValue("Dummy", "dummy");
					}
					useLocalMachine = true;
				}
				catch
				{
					// use current user
				}
				// The flag is set even after a failed test, so the test is not retried. A change
				// in rights is not noticed until the next start.
				permissionsTested = true;
			}
		}

		/// <summary>
		/// Get the correct application key based on what access rights we have
		/// </summary>
		/// <returns></returns>
		private static RegistryKey GetRegistryKey()
		{
			// read registry access rights
			InitializeAccess();
			
			// try to write to the correct key
			if (useLocalMachine)
			{
				// CreateSubKey opens the key for writing, or creates it if it is missing. The same
				// subkey path is used under both hives, and callers dispose the key through using.
				return Registry.LocalMachine.CreateSubKey(@"Software\Alrinor Geosystems\ConstructionDataManager");
			}
			else
			{
				return Registry.CurrentUser.CreateSubKey(@"Software\Alrinor Geosystems\ConstructionDataManager");
			}
		}
		#endregion
	}
}
