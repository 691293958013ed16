/*
 * Rounding direction: up, down or closest, with zero meaning none.
 */
namespace DorriVia.Data
{
	public enum RoundingDirection : int
	{
		None = 0, 
		Up = 1, 
		Down = 2, 
		Closest = 3
	}
}
