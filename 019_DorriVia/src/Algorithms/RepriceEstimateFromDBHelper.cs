/*
 * Reprices an estimate from a standard database and reports the bid groups that changed. Reprice
 * checks the estimate lock and encodes the requested cost categories as a letter string. It then
 * calls a static method that a lazy field resolves once by reflection from an assembly beside this
 * one. That method returns bid group IDs, which ReadBidGroupNames turns into sorted names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Resources;

namespace DorriVia.Algorithms
{
    internal static class RepriceEstimateFromDBHelper
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "They've gotta be kidding.")]
        internal static RepriceEstimateFromDBResult Reprice(EstimateConnectionInfo estimateConnectionInfo, RepriceEstimateFromDBParameters parameters)
        {
            string repriceCategories;
            IList<int> bidGroupIds;

            // The cast expects a SqlServiceStrategyFactory and throws InvalidCastException
            // otherwise; the factory is disposed right after the lock check.
            using (var serviceStrategyFactory = (SqlServiceStrategyFactory)estimateConnectionInfo.CreateServiceStrategyFactory())
            {
                var sqlCrudHelper = new SqlCrudHelper(serviceStrategyFactory, estimateConnectionInfo);

                //  This check is important because Reprice will fail uninformatively if the estimate is locked.
                sqlCrudHelper.ValidateEstimateLock();
            }

            // The lock check runs first, so a locked estimate fails even when there is nothing to
            // reprice. No categories or no standard database gives an empty result.
            if (parameters.RepriceCategories.Count == 0 || parameters.StandardDBConnectionInfo == null)
            {
                return new RepriceEstimateFromDBResult();
            }

            repriceCategories = GetStringCategories(parameters.RepriceCategories);

            bidGroupIds = RepriceFunc.Value(estimateConnectionInfo, parameters.StandardDBConnectionInfo, repriceCategories);
            return new RepriceEstimateFromDBResult(ReadBidGroupNames(estimateConnectionInfo, bidGroupIds));
        }

        private static string GetStringCategories(ICollection<CostCategory> categories)
        {
            // Letters are appended in the fixed order L, M, S, E, O whatever the set's order, so
            // {Equipment, Labor} becomes "LE".
            var buffer = new StringBuilder(categories.Count);

            AddIfContained(categories, CostCategory.Labor, 'L', buffer);
            AddIfContained(categories, CostCategory.Material, 'M', buffer);
            AddIfContained(categories, CostCategory.Subcontract, 'S', buffer);
            AddIfContained(categories, CostCategory.Equipment, 'E', buffer);
            AddIfContained(categories, CostCategory.Other, 'O', buffer);

            return buffer.ToString();
        }

        private static void AddIfContained(ICollection<CostCategory> categories, CostCategory category,
                                           char charCategory, StringBuilder buffer)
        {
            if (categories.Contains(category))
            {
                buffer.Append(charCategory);
            }
        }

        /// <summary>
        /// Resolves the reprice method once; the file is looked up beside this helper's assembly, so
        /// it must be deployed in that folder.
        /// </summary>
        private static Func<EstimateConnectionInfo, StandardDBConnectionInfo, string, IList<int>> GetRepriceEstimateFunc()
        {
            const string reportDLLFileName = "Interop.DorriVia.Report.DLL";
            const string reportDLLNamespace = "DorriVia.Report.ReportProxy";
            const string repriceMethodName = "RepriceEstimateFromDB";

            Assembly reportDLLAssembly;
            Type reportDLLType;
            MethodInfo repriceEstimateMethod;

            string entryAssemblyDirectory = Path.GetDirectoryName(typeof(RepriceEstimateFromDBHelper).Assembly.Location) ?? string.Empty;
            string reportDLLAssemblyName = Path.Combine(entryAssemblyDirectory, reportDLLFileName);
            // A missing or unloadable file throws here. The Lazy field caches a failure of this
            // factory, so later Reprice calls rethrow it.
            reportDLLAssembly = Assembly.LoadFrom(reportDLLAssemblyName);

            reportDLLType = reportDLLAssembly.GetType(reportDLLNamespace);
            if (reportDLLType == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.AssemblyGetTypeFailedMsg,
                        reportDLLFileName,
                        reportDLLNamespace));
            }

            // Only a public static method matches; if several overloads share the name, GetMethod
            // throws AmbiguousMatchException.
            repriceEstimateMethod = reportDLLType.GetMethod(repriceMethodName, BindingFlags.Public | BindingFlags.Static);
            if (repriceEstimateMethod == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.TypeGetMethodFailedMsg,
                        reportDLLFileName,
                        repriceMethodName,
                        reportDLLNamespace));
            }

            // The delegate captures the MethodInfo. Invoke wraps exceptions from the target in
            // TargetInvocationException, and the result must cast to IList<int>.
            return (estimateConnectionInfo, stdDBConnInfo, categories) =>
            {
                var args = new object[] {estimateConnectionInfo, stdDBConnInfo, categories};
                return (IList<int>)repriceEstimateMethod.Invoke(null, args);
            };
        }

        private static ICollection<string> ReadBidGroupNames(EstimateConnectionInfo connectionInfo, ICollection<int> bidGroupIds)
        {
            // With no IDs, the database is not read.
            if (bidGroupIds.Count == 0)
            {
                return new SortedSet<string>();
            }

            var estimateService = new EstimateService(connectionInfo);
            // Reads every bid group, keeps those whose ID was returned and orders names
            // case-insensitively. The result is a List, so equal names from different groups would
            // both appear.
            return estimateService.ReadBidGroups().Where(e => bidGroupIds.Contains(e.Id)).Select(e => e.Name).OrderBy(s => s, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// GetRepriceEstimateFunc runs only on the first Reprice that passes the early return, and
        /// with default Lazy thread safety it runs once across threads.
        /// </summary>
        private static readonly Lazy<Func<EstimateConnectionInfo, StandardDBConnectionInfo, string, IList<int>>> RepriceFunc =
            new Lazy<Func<EstimateConnectionInfo, StandardDBConnectionInfo, string, IList<int>>>(GetRepriceEstimateFunc);
    }
}
