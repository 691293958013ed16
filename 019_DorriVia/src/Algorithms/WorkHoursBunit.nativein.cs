/*
 * Two internal work-hour kinds: Man (0) and Crew (1).
 */
namespace DorriVia.Algorithms
{
  internal enum WorkHoursKind
  {
    Man,
    Crew
  }
}
