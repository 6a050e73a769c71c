// Stand-in for the outside DXF converter ("EN/DE/FR/SP DXF-Importer.rri") that
// EditableListView.ConvertDxfFileToTextFile starts; the real converter is not to be had here.
// Usage: -cdm -r "<dxf file>" -o "<text file>". It reads the POINT entities of the ENTITIES
// section (group codes 10, 20, 30) and writes one tab-separated line a point: ID (from 1), x, y, z.
// Exit codes: 0 success, 22 bad command line, 1 the DXF file could not be read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DxfImporter
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length != 5 || args[0] != "-cdm" || args[1] != "-r" || args[3] != "-o")
				return 22;
			List<string> lines = new List<string>();
			try
			{
				string[] dxf = File.ReadAllLines(args[2]);
				bool inEntities = false;
				string[] point = null;
				for (int i = 0; i + 1 < dxf.Length; i += 2)
				{
					string code = dxf[i].Trim();
					string value = dxf[i + 1].Trim();
					if (code == "0")
					{
						if (point != null)
							lines.Add((lines.Count + 1) + "\t" + string.Join("\t", point));
						point = inEntities && value == "POINT" ? new string[] { "0", "0", "0" } : null;
						if (value == "ENDSEC")
							inEntities = false;
					}
					else if (code == "2" && value == "ENTITIES")
						inEntities = true;
					else if (point != null && (code == "10" || code == "20" || code == "30"))
						point[code[0] - '1'] = double.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				}
				File.WriteAllLines(args[4], lines.ToArray());
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
				return 1;
			}
			return 0;
		}
	}
}
