/*
 * Tells whether an item table detail is a row, a column or a value.
 */
namespace DorriVia.Data
{
	public enum ItemTableDetailKind : int
	{
		Row = 0, 
		Column = 1, 
		Value = 2
	}
}
