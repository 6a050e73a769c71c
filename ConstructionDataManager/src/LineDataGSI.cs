using System;

namespace ConstructionDataManager
{
	public class LineDataGSI
	{
		public string pointID = string.Empty;
		public long blockNumber = 0;
		public bool bIsCodeBlock = false;
		public string descriptor = string.Empty;
		public string descMeasure = string.Empty;
		
		public double east;
		public double north;
		public double height;
		public bool eastIsMeter = true;
		public bool eastIsNull = true;
		public bool northIsMeter = true;
		public bool northIsNull = true;
		public bool heightIsMeter = true;
		public bool heightIsNull = true;
		
		public static LineDataGSI ParseLineGSI(string line)
		{
			if( line.Length == 0 )
				return null;

			// The data of a panel is 16 characters long in lines starting with '*' and 8 characters otherwise;
			// each panel holds 8 more characters besides its data.
			// In GSI the starting position of the data is preceded by an '*'.
			int nOffset = 1;
			int nDataLen = 16;
			if( !line.StartsWith("*") ) // some files don't have the '*'
			{
				nOffset = 0;
				nDataLen = 8;
			}
			int nPanelLen = nDataLen + 8;

			LineDataGSI data = new LineDataGSI();

			// Characters after the last full panel are ignored; a 49-character '*' line holds two
			// 24-character panels.
			int nCount = line.Length/nPanelLen;
			for (int i = 0; i < nCount; ++i)
			{
				// These defaults are reset for every panel, so an unlisted decimals code reads as
				// millimetres in meters.
				int nDivider = 1000;
				bool bMeters = true;

				int nStart = i * nPanelLen + nOffset;
				string panelID = line.Substring(nStart, 2); // ID of this panel
				
				// Panel 81-86 only: 
				// Parse this to see if we need to transfer data to meters or if the data is already in meters.
				if	(panelID == "81" || panelID == "82" || panelID == "83" || panelID == "84" || panelID == "85" || panelID == "86")
				{
					string numDecimals = line.Substring(nStart+5, 1);

					switch (numDecimals)
					{
						case "0": // metric mm in the data file = meters in this file.
							nDivider = 1000;
							bMeters = true;
							break;
						case "1": // metric mm in the data file = decimeters in this file.
							nDivider = 1000;
							bMeters = false;
							break;
						case "6": // metric 1/10 mm in the data file = meters in this file.
							nDivider = 10000;
							bMeters = true;
							break;
						case "7": // metric 1/10 mm in the data file = decimeters in this file.
							nDivider = 10000;
							bMeters = false;
							break;
						case "8": // metric 1/100 mm in the data file = meters in this file.
							nDivider = 100000;
							bMeters = true;
							break;
					}
				}
	
				switch (panelID)
				{
					case "11":
						try
						{
  							// A non-numeric block number is ignored and leaves blockNumber at 0.
  							data.blockNumber = Int32.Parse(line.Substring(nStart + 2, 4));
						}
						catch
						{
							// if no block number found, do nothing.
						}
						data.pointID = line.Substring(nStart + 7, nDataLen);
						// An all-zero point ID becomes empty.
						data.pointID = data.pointID.TrimStart(new char[] { '0' });
						break;
					case "81":
					case "84":
						data.eastIsNull = false;
						// The read starts at the sign character, so "+0000000000012345" with
						// divider 1000 gives 12.345. A non-numeric value throws and is not caught
						// here.
						data.east = System.Convert.ToDouble(line.Substring(nStart + 6, nDataLen + 1));
						data.east /= nDivider;
						data.eastIsMeter = bMeters;
						break;
 					case "82":
					case "85":
						data.northIsNull = false;
						data.north = System.Convert.ToDouble(line.Substring(nStart + 6, nDataLen + 1));
						data.north /= nDivider;
						data.northIsMeter = bMeters;
						break;
					case "83":
					case "86":
						data.heightIsNull = false;
						data.height = System.Convert.ToDouble(line.Substring(nStart + 6, nDataLen + 1));
						data.height /= nDivider;
						data.heightIsMeter = bMeters;
						break;
					case "71":
						data.descriptor = line.Substring(nStart + 7, nDataLen);
						data.descriptor = data.descriptor.TrimStart(new char[] { '0' });
						break;
					case "41":
						data.descMeasure = line.Substring(nStart + 7, nDataLen);
						data.descMeasure = data.descMeasure.TrimStart(new char[] { '0' });
						// Zeros are trimmed before the '-', so zeros that follow the '-' are kept.
						data.descMeasure = data.descMeasure.TrimStart(new char[] { '-' }); // residual measurements have a '-' before the points begin, preceded by 0's.
						// Only a 41 panel marks the line as a code block.
						data.bIsCodeBlock = true;
						break;
				}
			}

			return data;
		}
	}
}
