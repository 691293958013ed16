/*
 * Internal data types a model variable may take, with None as zero.
 */
using System;

namespace DorriVia.Data
{
	internal enum ModelVariableKind
	{
		None = 0,
		Boolean = 1,
		Date = 2,
		Number = 3,
		String = 4,
		Time = 5
	}
}
