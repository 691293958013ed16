/*
 * Declares reads of crews, crew resources and rate tables, each with a collection read and lookups
 * by name or by int id. Overloads that take a CostCategory narrow a collection to one category,
 * and the by-name rate table lookup also takes a category. Crew and rate table details and column
 * headings are fetched by the parent's int id.
 */
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface ICrewServiceStrategy : IEntityServiceStrategy
    {
        CrewEntityCollection ReadCrews();
        CrewEntity ReadCrew(string crewName);
        CrewEntity ReadCrewById(int crewId);
        int ReadCrewCount();
        CrewDetailEntityCollection ReadCrewDetails(int crewId);

        CrewResourceEntityCollection ReadCrewResources();
        CrewResourceEntityCollection ReadCrewResources(CostCategory category);
        CrewResourceEntity ReadCrewResource(string crewResourceName);
        CrewResourceEntity ReadCrewResourceById(int crewResourceId);

        /// <summary>
        /// Three overloads are declared: one unfiltered, one filtered by category, and a batch by
        /// ids returned as a dictionary keyed by int.
        /// </summary>
        RateTableEntityCollection ReadRateTables();
        RateTableEntityCollection ReadRateTables(CostCategory category);
        IDictionary<int, RateTableEntity> ReadRateTables(IEnumerable<int> rateTableIdentities);
        RateTableEntity ReadRateTable(string rateTableName, CostCategory category);
        RateTableEntity ReadRateTableById(int rateTableId);
        int ReadRateTableCount();
        RateTableDetailEntityCollection ReadRateTableDetails(int rateTableId);
        RateTableColumnHeadingEntityCollection ReadRateTableColumnHeadings(int rateTableId);
        /// <summary>
        /// Reads column headings without any rate table id, unlike ReadRateTableColumnHeadings
        /// above.
        /// </summary>
        RateTableColumnHeadingEntityCollection ReadNoRateTableColumnHeadings();
    }
}
