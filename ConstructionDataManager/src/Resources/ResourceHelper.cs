using System;
using System.IO;
using System.Text;

namespace ConstructionDataManager.Resources
{
	/// <summary>
	/// Reads the language files that ship inside the program.
	/// </summary>
	internal class ResourceHelper
	{
		/// <summary>
		/// The lines of a language file, such as "English.txt"; none for a file that is not there.
		/// </summary>
		internal static string[] GetLanguageStringArray(string fileName)
		{
			using (Stream stream = typeof(ResourceHelper).Assembly.GetManifestResourceStream("ConstructionDataManager.Resources." + fileName))
			{
				if (stream == null)
				{
					return new string[0];
				}
				using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				{
					return reader.ReadToEnd().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				}
			}
		}
	}
}
