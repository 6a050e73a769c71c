namespace ConstructionDataManager
{
/// <summary>
/// Values start at 1, so 0 is no defined format.
/// </summary>
public enum FileFormat
{
	Text = 1,
	CSV = 2,
	GSI = 3,
	DXF = 4
}
/// <summary>
/// This enum specifies the order of the coordinates.
/// </summary>
public enum CoordOrder
{
	EastNorth,     // order of the coordinates will be east north.
	NorthEast,     // order of the coordinates will be north east.
	LineOffset     // order of the coordinates will be offset and line.
}

/// <summary>
/// This enum specifies the display unit for the coordinates.
/// </summary>
public enum ValueUnit
{
	/// <summary>
	/// The numbers are explicit and 2 is unused, so keep them as they are when adding members.
	/// </summary>
	Metre = 0,             // metre
	IntFeetDecimal = 1,    // international feet
	USFeetDecimal = 3      // US feet
}
/// <summary>
/// Display Unit
/// </summary>
public enum DisplayUnit
{
	Metre,
	IntFeetDecimal,
	USFeetInch16,
	USFeetDecimal,
	Millimetre,
	USInch16,
	USInchDecimal
}
/// <summary>
/// Baudrates
/// </summary>
public enum Baudrate
{
	/// <summary>
	/// Members are indexes 0 to 6, not the rates themselves.
	/// </summary>
	Baud2400,
	Baud4800,
	Baud9600,
	Baud19200,
	Baud38400,
	Baud57600,
	Baud115200
}

/// <summary>
/// Flow Control.
/// </summary>
public enum FlowControl
{
	XOnXOff = 1,			/* Flow control using XON/XOFF */
	Hardware = 2,			/* Hardware control */
	None = 0,				/* no control */
}

/// <summary>
/// Parity.
/// </summary>
public enum Parity
{
	None = 0,			/* No parity bit */
	Odd = 1,			/* Odd parity */
	Even = 2,			/* Even parity */
	Mark = 3,			/* Mark parity */
	Space = 4,			/* Space parity */
}

/// <summary>
/// Stopbits
/// </summary>
public enum Stopbits
{
	One = 0,			/* 1 stop bit */
	OneAndHalf = 1,		/* 1 and a half stop bits */
	Two = 2,			/* 2 stop bits */
}

/// <summary>
/// Databits
/// </summary>
public enum Databits
{
	/// <summary>
	/// The value is 0 or 1, not the number of data bits.
	/// </summary>
	Data7 = 0x00,
	Data8 = 0x01
}

/// <summary>
/// Fieldreport type
/// </summary>
public enum FieldreportType
{
	FR_LONG			= 1,	/* book type fieldreport */
	FR_SHORT		= 2,	/* one line fieldreport  */
	FR_DXF			= 3		/* Autodesk .dxf file format */
}						
}
