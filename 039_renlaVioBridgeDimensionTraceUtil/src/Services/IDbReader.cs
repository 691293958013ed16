/*
 * Reads a standard database from a JSON file path and returns a DatabaseReadResult for that file.
 * It then serves the database's assemblies, items, folders, extensions, WBS codes, layers, bid
 * codes and totals.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public interface IDbReader
    {
        string CurrentStandardDatabase { get; }

        DatabaseReadResult Load(string jsonFilePath);

        EstRowDataCollection GetAllAssemblies();
        EstRowDataCollection GetAllAssemblyFolders();

        List<DimensionExtension> GetAllExtensions();

        EstRowDataCollection GetAllItemFolders();
        EstRowDataCollection GetAllItems();

        int GetTotalAssemblyCount();
        int GetTotalItemCount();
        List<WbsCode> GetAllWbsCodes();
        List<Layer> GetAllLayers();
        List<BidCode> GetBidCodeCollection();
    }
}
