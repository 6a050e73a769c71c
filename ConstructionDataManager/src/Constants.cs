/*
 * Holds the shared settings for device communication and file handling: the connection types, port
 * and baud rate limits, device and file type codes, file search patterns, default line settings
 * and settings file names. Other classes read these values. tempUserPathFull is the only plain
 * mutable string here, and it stays empty until some code assigns it.
 */
namespace ConstructionDataManager
{
	public class Constants
	{
		internal const string INIT_POINT_ID="0001";
		internal const int GLOB_MAXDOUBLE_LEN= 14;

		/// <summary>
		/// Supported connection types
		/// </summary>
		public enum CONTYPE : int
		{
			/// <summary>
			/// The values count up from 0, so SERIAL is 0, USB is 1 and BLUETOOTH is 2; adding a
			/// member before another shifts the later values.
			/// </summary>
			SERIAL = 0,
			USB,
			BLUETOOTH
		};
    /// <summary>
    /// These are strings in ascending order. Each per-model maximum baud value below (19200, 38400,
    /// 57600, 115200) appears in this list.
    /// </summary>
    internal static readonly string[] baudrates = new string[] {"2400", "4800", "9600", "19200", "38400", "57600", "115200"};

    internal const int minComPortNumber = 1;
    internal const int maxComPortNumber = 255;
    internal static string[] Builder22xEnabledLanguage = { "French", "English"};              // 22x FW languages (enabled)
    internal static string[] ReducedLanguageSetDevices = {"Builder 226", "Builder 229"};      // devices with only a few enabled languages

		internal const string aboutHomepage = "http://www.instruments.example/builder";
    internal const string registrationKey = "Software\\Alrinor Valleren\\ConstructionDataManager";

    internal const uint devTypeInternal = 0;
    internal const uint devTypePCCard = 1;
    internal const uint devTypeSystemMem = 2;
    internal const uint devTypeAppMem = 3;

    internal const uint fileTypeFw = 118;
    internal const uint fileTypeLanguage = 121;
    internal const uint fileTypeTermFw = 122;
    internal const uint fileTypeKey = 120;

    internal const string fwFileFormat = "*.fw";
    /// <summary>
    /// "BUILDER" is a prefix of the language and EDM search strings, so a substring match on it
    /// also matches those file names.
    /// </summary>
    internal const string fwFileSearchString = "BUILDER";

    internal const string keyFileFormat = "*.key";
    internal const string langFileSearchString = "BUILDER_LANG";
    internal const string edmFileSearchString = "BUILDER_EDM";
    internal const string instNameSearchString = "BUILDER";
    internal const string fwLogName = "Firmware";
    internal const string langName = "Language";
    internal const string edmName = "DR DRL FW";

    internal const int Builder200MaxBaud = 38400;
    internal const int Builder300MaxBaud = 57600;
    internal const int Builder400MaxBaud = 115200;
    internal const int Builder500MaxBaud = 115200;
    internal const int BuilderOLDMaxBaud = 19200;

    internal const uint ContentType = 377;

    internal const string initParity = "None";
    internal const string initDatabits = "8 Databits";
    /// <summary>
    /// The spacing is part of the value, so an exact comparison must include all three spaces.
    /// </summary>
    internal const string initStopBits = "1   Stopbit";

    // Helper Constants
    internal const char fileVerSplitter = '/';
    /// <summary>
    /// The trailing backslash lets a file name be appended directly to give a path inside this
    /// folder.
    /// </summary>
    internal const string tempUserFolder = @"Alrinor Construction Data Manager\";
    internal static string tempUserPathFull = "";

    internal const string CommSetFileName = "commsettings.cfg";
    internal const string WizardSetFileName = "wizardSettings.cfg";
	}
}
