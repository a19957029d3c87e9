/*
 * Defines two enums: data source kinds and file data formats, with Binary as zero.
 */
using System;

namespace RALDAREN.Signal
{
	public enum DbgDataSource
	{
		Buffer,
		File,
		Synthesized		
	}

	public enum  DbgFileDataFormat
	{
		Binary = 0,
		Decimal,
		Hexidecimal
	}
}
