/*
 * Declares reads of city cost indexes, looked up by city name, with details fetched by the index's
 * int id.
 */
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface ICityCostIndexServiceStrategy : IEntityServiceStrategy
    {
        CityCostIndexEntityCollection ReadCityCostIndexes();
        CityCostIndexEntity ReadCityCostIndex(string city);
        int ReadCityCostIndexCount();
        CityCostIndexDetailEntityCollection ReadCityCostIndexDetails(int cityCostIndexId);
    }
}
