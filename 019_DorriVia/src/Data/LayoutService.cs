/*
 * Every read here goes through UseStrategy. UseStrategy creates a service-strategy factory from
 * the connection info and asks that factory for a layout strategy bound to the same connection
 * info. It then runs the caller's lambda and disposes the factory before returning. No state is
 * kept between calls, so each read builds a fresh factory and strategy. The public readers pass
 * their arguments through unchanged, and any exception from the strategy reaches the caller
 * unaltered.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using DorriVia.Licensing;

namespace DorriVia.Data
{
  /// <summary>
  /// A convenience wrapper around <see cref="ILayoutServiceStrategy"/>. Creates the <see cref="ILayoutServiceStrategy"/> used for each read
  /// operation via an <see cref="IServiceStrategyFactory"/> created from the provided connection info.
  /// </summary>
  internal sealed class LayoutService : EntityService
  {
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is an internal class so maintaining the C# name makes more sense.")]
    internal LayoutService(EstimateDBConnectionInfo connectionInfo)
      : base(connectionInfo)
    {
    }

    /// <summary>
    /// The constructor only accepts an EstimateDBConnectionInfo and hands it to the base, which is
    /// what this downcast relies on.
    /// </summary>
    internal EstimateDBConnectionInfo ConnectionInfo => (EstimateDBConnectionInfo)base.ConnectionInfo;

    internal ReportLayoutEntityCollection ReadReportLayouts() => UseStrategy(strategy => strategy.ReadReportLayouts());

    internal ReportLayoutEntityCollection ReadSharedAndCurrentUserReportLayouts() => UseStrategy(strategy => strategy.ReadSharedAndCurrentUserReportLayouts());

    /// <summary>
    /// The name, report type and shared flag are forwarded as given, with no null or length checks
    /// at this level.
    /// </summary>
    internal ReportLayoutEntity ReadReportLayout(string reportType, string name, bool shared) => UseStrategy(strategy => strategy.ReadReportLayout(reportType, name, shared));

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We cannot know what other exception types implementations of ILayoutServiceStrategy.ReadReportLayout(int) may throw.")]
    internal ReportLayoutEntity ReadReportLayout(int layoutId) => UseStrategy(strategy => strategy.ReadReportLayout(layoutId));

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We cannot know what other exception types implementations of ILayoutServiceStrategy.ReadReportLayoutDetail(int) may throw.")]
    internal ReportLayoutDetailEntity ReadReportLayoutDetail(int layoutId) => UseStrategy(strategy => strategy.ReadReportLayoutDetail(layoutId));

    internal SpreadsheetLayoutEntityCollection ReadSpreadsheetLayouts() => UseStrategy(strategy => strategy.ReadSpreadsheetLayouts());

    internal SpreadsheetLayoutEntityCollection ReadSharedAndCurrentUserSpreadsheetLayouts() => UseStrategy(strategy => strategy.ReadSharedAndCurrentUserSpreadsheetLayouts());

    internal SpreadsheetLayoutEntity ReadSpreadsheetLayout(string name, bool shared) => UseStrategy(strategy => strategy.ReadSpreadsheetLayout(name, shared));

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We cannot know what other exception types implementations of ILayoutServiceStrategy.ReadSpreadsheetLayout(int) may throw.")]
    internal SpreadsheetLayoutEntity ReadSpreadsheetLayout(int layoutId) => UseStrategy(strategy => strategy.ReadSpreadsheetLayout(layoutId));

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We cannot know what other exception types implementations of ILayoutServiceStrategy.ReadSpreadsheetLayoutDetail(int) may throw.")]
    internal SpreadsheetLayoutDetailEntity ReadSpreadsheetLayoutDetail(int layoutId) => UseStrategy(strategy => strategy.ReadSpreadsheetLayoutDetail(layoutId));

    internal DefaultSpreadsheetLayoutEntityCollection ReadDefaultSpreadsheetLayouts() => UseStrategy(strategy => strategy.ReadDefaultSpreadsheetLayouts());

    internal DefaultSpreadsheetLayoutEntityCollection ReadCurrentUserDefaultSpreadsheetLayouts() => UseStrategy(strategy => strategy.ReadCurrentUserDefaultSpreadsheetLayouts());

    internal EstimateGridLayoutEntityCollection ReadSharedAndCurrentUserEstimateGridLayouts() => UseStrategy(strategy => strategy.ReadEstimateGridLayouts());

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We cannot know what other exception types implementations of ILayoutServiceStrategy.ReadEstimateGridLayout(int) may throw.")]
    internal EstimateGridLayoutEntity ReadEstimateGridLayout(int layoutId) => UseStrategy(strategy => strategy.ReadEstimateGridLayout(layoutId));

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We cannot know what other exception types implementations of ILayoutServiceStrategy.ReadCurrentEstimateGridLayout() may throw.")]
    internal EstimateGridLayoutCurrentEntity ReadCurrentEstimateGridLayout() => UseStrategy(strategy => strategy.ReadCurrentUserEstimateGridLayout());

    /// <summary>
    /// Runs one read against a short-lived strategy. The factory lives only for the duration of the
    /// call, so func must finish all database work before returning. The entities it returns are
    /// then used after the factory has been disposed.
    /// </summary>
    private TResult UseStrategy<TResult>(Func<ILayoutServiceStrategy, TResult> func)
    {
      using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
      {
        // The strategy receives the same connection info the factory was created from, so both
        // target one database.
        var strategy = factory.CreateLayoutServiceStrategy(ConnectionInfo);
        // Returning inside the using block still disposes the factory, whether func returns
        // normally or throws.
        return func(strategy);
      }
    }
  }
}
