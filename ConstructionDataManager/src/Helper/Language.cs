using System.Collections;

using ConstructionDataManager.Resources;

namespace ConstructionDataManager.Helper
{
	/// <summary>
	/// Helper class for handling the language
	/// </summary>
	public class Language
	{
		#region Attributes

		#region Native name of languages
		/// <summary>
		/// GetLanguageFiles returns these names. GetText appends ".txt" to the current language
		/// name to pick the file, so a current language of "Deutsch" reads "Deutsch.txt".
		/// </summary>
		internal const string TXT_LANG_NATIVE_NAME_GERMAN = "Deutsch";
		internal const string TXT_LANG_NATIVE_NAME_ENGLISH = "English";
		internal const string TXT_LANG_NATIVE_NAME_SPANISH = "Espanol";
		internal const string TXT_LANG_NATIVE_NAME_FRENCH = "Francaise";
		internal const string TXT_LANG_NATIVE_NAME_ITALIAN = "Italiano";
		internal const string TXT_LANG_NATIVE_NAME_DUTCH = "Nederlands";
		internal const string TXT_LANG_NATIVE_NAME_JAPANESE = "Japanese";
		internal const string TXT_LANG_NATIVE_NAME_PORTUGUESE = "Portuges";
		internal const string TXT_LANG_NATIVE_NAME_FINNISH = "Suomi";
		internal const string TXT_LANG_NATIVE_NAME_RUSSIAN = "Russian";
		internal const string TXT_LANG_NATIVE_NAME_HUNGARIAN = "Magyarul";
		#endregion

		#region Attribute for currently used language
		/// <summary>
		/// the currently used language
		/// </summary>
		private static string currLanguage = string.Empty;
		/// <summary>
		/// the currently used texts
		/// </summary>
		private static Hashtable currHashtable = null;
		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// private constructor
		/// </summary>
		private Language()
		{ }
		#endregion

		#region Internal functions

		/// <summary>
		/// Function for returning language files
		/// </summary>
		/// <returns></returns>
		internal static ArrayList GetLanguageFiles()
		{
			// create the list of language files
			return new ArrayList
			{
				TXT_LANG_NATIVE_NAME_GERMAN,
				TXT_LANG_NATIVE_NAME_ENGLISH,
				TXT_LANG_NATIVE_NAME_SPANISH,
				TXT_LANG_NATIVE_NAME_FRENCH,
				TXT_LANG_NATIVE_NAME_ITALIAN,
				TXT_LANG_NATIVE_NAME_JAPANESE,
				TXT_LANG_NATIVE_NAME_PORTUGUESE,
				TXT_LANG_NATIVE_NAME_FINNISH,
				TXT_LANG_NATIVE_NAME_RUSSIAN,
				TXT_LANG_NATIVE_NAME_HUNGARIAN
			};
		}

		/// <summary>
		/// Function for reading text
		/// </summary>
		/// <param name="textName"></param>
		/// <returns></returns>
		internal static string GetText(string textName, string defaultText)
		{
			// With no current language set, the default text is returned and the cached table is
			// neither read nor built.
			if ((MainForm.CurrLanguage == null) || (MainForm.CurrLanguage.Length == 0))
			{	// return the default text if no language is currently set
				return defaultText;
			}

			// check if we have a new language
			if (currLanguage != MainForm.CurrLanguage)
			{
				// yes, we have. set the new language
				currLanguage = MainForm.CurrLanguage;
				// read the new language
				string[] lines = ResourceHelper.GetLanguageStringArray(MainForm.CurrLanguage + ".txt");
				// The file is read and the table rebuilt only when the language name changes, not
				// on every call. The line count is an upper bound on capacity, since blank and '#'
				// lines are skipped.
				currHashtable = new Hashtable(lines.Length);

				// add all texts
				foreach (string line in lines)
				{
					// trim the white spaces of the line
					string currLine = line.Trim();
					// check the line
					if ((currLine.Length > 0) && (currLine[0] != '#'))
					{	// valid line, extract the text
						// The line is split at the first '=', so a text may itself contain '='.
						// For example, "Title=a=b" gives the tag "Title" and the text "a=b".
						int pos = currLine.IndexOf("=");
						// A position of zero means an empty tag, and -1 means there is no '=';
						// both lines are ignored. When a tag appears twice, the later line
						// overwrites the earlier one.
						if (pos > 0)
						{	// found a valid text
							string tag = currLine.Substring(0, pos);
							string text = currLine.Substring(pos + 1);
							// add the text to the hastable
							currHashtable[tag.Trim()] = text.Trim();
						}
					}
				}
			}

			// get the text from the hashtable
			string foundText = (string)currHashtable[textName];
			// A missing ID is only logged to the console; the default text is still returned
			// below.
			if (foundText == null)
			{	// the text was not found
				System.Console.WriteLine("Text ID:" + textName + 
					" not found! default:" + defaultText + " in " + currLanguage);
			}
			// check if we have a valid text
			if ((foundText != null) && (foundText.Length > 0))
			{	// set the text
				// An ID that is present but has empty text also falls back to the default.
				return foundText;
			}
			// return the default text
			return defaultText;
		}

		/// <summary>
		/// Function for reading text without ":"
		/// </summary>
		/// <param name="textName"></param>
		/// <param name="defaultText"></param>
		/// <returns></returns>
		internal static string GetTextWithoutColon(string textName, string defaultText)
		{
			// read the message text
			string text = GetText(textName, defaultText);

			// check if we need to remove the ending ":"
			if ((text != null) && text.EndsWith(":"))
			{	// remove it
				// Only one trailing colon is removed, so "Name::" becomes "Name:".
				text = text.Substring(0, text.Length - 1);
			}
			// return the text
			return text;
		}
		#endregion
	}
}
