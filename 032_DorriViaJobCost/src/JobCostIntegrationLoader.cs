using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using DorriVia.Diagnostics;
using Sage.Platform.EventLogging;

namespace DorriVia.JobCost
{
    /// <summary>
    /// Process-wide registry of the job cost integrations. Every read and write of the shared
    /// dictionary goes through UseIntegrations, so it runs under one lock.
    /// </summary>
    public static class JobCostIntegrationLoader
    {
        #region Private members
        private static readonly object SyncLock = new object();
        #endregion Private members
        /// <summary>
        /// Pairs an integration's metadata with an instance that is created on first use and kept
        /// until Dispose.
        /// </summary>
        private sealed class IntegrationInfo : IDisposable
        {
            private IJobCostIntegration integrationObj;

            internal JobCostIntegrationMetadata Metadata { get; }

            internal IJobCostIntegration IntegrationObj
            {
                get
                {
                    // This must only be accessed from within the critical section of UseIntegrations
                    if (integrationObj == null)
                    {
                        // Created on first access and then reused. After Dispose the next access
                        // creates a new instance.
                        integrationObj = (IJobCostIntegration)Activator.CreateInstance(Metadata.Type);
                    }

                    return integrationObj;
                }
            }

            public IntegrationInfo(JobCostIntegrationMetadata metadata)
            {
                // Metadata must not be null, because it is needed both as the dictionary key and
                // as the type to instantiate.
                Metadata = metadata ?? throw new ArgumentNullException("metadata");
            }

            #region IDisposable
            public void Dispose()
            {
                integrationObj?.Dispose();
                integrationObj = null;
            }
            #endregion IDisposable
        }

        private static IDictionary<Guid, IntegrationInfo> integrations;

        #region Private methods
        private static TResult UseIntegrations<TResult>(Func<TResult> func)
        {
            // The metadata load, the lazy creation of instances and disposal all run under this
            // single lock, so they never overlap.
            lock (SyncLock)
            {
                return func.Invoke();
            }
        }

        /// <summary>
        /// Must be called while the lock is held. The load happens at most once; later calls return
        /// at once.
        /// </summary>
        private static void LoadMetadataNoLock()
        {
            if (integrations != null)
            {
                return; // Already loaded
            }

            // Instantiate the container
            IJobCostIntegrationMetadataContainer container =
                Activator.CreateInstance("DorriVia.JobCost.Integrations",
                                         "DorriVia.JobCost.JobCostIntegrationMetadataContainer").Unwrap() as IJobCostIntegrationMetadataContainer;

            // The dictionary is assigned before the null check on the container. A missing
            // container therefore leaves an empty set that is never loaded again.
            integrations = new Dictionary<Guid, IntegrationInfo>();
            if (container == null)
            {
                return; // There are no extensions
            }

            // Dictionary.Add throws if two of these entries share an Id, or if one of them is
            // null, because its Id is read.
            IEnumerable<JobCostIntegrationMetadata> all = new[]
            {
                container.S100CMetadata,
                container.S300CreMetadata,
                container.ConstructionManagementMetadata,
                container.IntacctMetadata,
                container.TextMetadata
            };

            foreach (JobCostIntegrationMetadata metadata in all)
            {
                var info = new IntegrationInfo(metadata);
                integrations.Add(metadata.Id, info);
            }
        }

        /// <summary>
        /// Adapter that lets an action use the generic overload. The returned zero is ignored.
        /// </summary>
        private static void UseIntegrations(Action action)
        {
            UseIntegrations(() =>
            {
                action.Invoke();
                return 0;
            });
        }
        #endregion Private  methods

        #region Public static methods
        /// <summary>
        /// Gets all Job Cost integration metadata included in the application.
        /// </summary>
        /// <returns>A list of JobCostIntegrationMetadata.</returns>
        public static IList<JobCostIntegrationMetadata> GetAllMetadata()
        {
            return UseIntegrations(() =>
            {
                LoadMetadataNoLock();

                // The None entry always comes first, even when no integrations are loaded.
                var list = new List<JobCostIntegrationMetadata>
                {
                    JobCostIntegrationMetadata.NoneMetadata
                };

                if (integrations != null)
                {
                    list.AddRange(integrations.Select(integration => integration.Value.Metadata));
                }

                return list;
            });
        }

        /// <summary>
        /// Gets the job cost integration metadata for the Job Cost System selected.
        /// </summary>
        /// <param name="integrationId">
        /// The integration "name" (ID) to match against the loaded integrations.
        /// </param>
        /// <returns>
        /// The JobCostIntegrationMetadata for the integration "name" (ID) provided.
        /// </returns>
        public static JobCostIntegrationMetadata GetMetadata(Guid integrationId)
        {
            return UseIntegrations(() =>
            {
                LoadMetadataNoLock();
                return (integrations == null) ? null : (integrations.TryGetValue(integrationId, out IntegrationInfo info)) ? info.Metadata : null;
            });
        }

        /// <summary>
        /// Gets the JobCostIntegration object from the Job Cost Plug-In that was selected in the company.
        /// </summary>
        /// <param name="integrationId">
        /// The integration "name" (ID) to match against the loaded integrations.
        /// </param>
        /// <returns>
        /// The IJobCostIntegration instance for the integration "name" (ID) provided,
        /// or null if it is not available or could not be created.
        /// </returns>
        public static IJobCostIntegration GetIntegrationObj(Guid integrationId)
        {
            try
            {
                // The integration object is created inside the lock. A constructor that throws is
                // logged by the catch below and the method returns null.
                return UseIntegrations(() =>
                {
                    LoadMetadataNoLock();
                    return (integrations == null) ? null : (integrations.TryGetValue(integrationId, out IntegrationInfo info)) ? info.IntegrationObj : null;
                });
            }
            catch (Exception ex) when (Sage.ExceptionHelper.IsCatchableExceptionType(ex))
            {
                var errorMsg = String.Format(CultureInfo.CurrentCulture, Resources.Strings.JCInterfaceGetExtensionsFailedMsg, ex.Message);
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex, errorMsg);
            }

            return null;
        }

        /// <summary>
        /// Performs Job cost extensions metadata loading.
        /// Use this method from UI applications
        /// </summary>
        public static void LoadMetadata()
        {
            // Loads the metadata early so that later calls do not pay for the load.
            UseIntegrations(LoadMetadataNoLock);
        }

        /// <summary>
        ///  Disposes integration objects previously created
        /// </summary>
        /// <remarks>
        ///Instances cached by the integrations container must be disposed to free unused handles
        /// and referenced objects. This function is an attempt to do this before the exiting the application.
        /// </remarks>
        public static void DisposeIntegrationObjects()
        {
            UseIntegrations(() =>
            {
                if (integrations == null)
                {
                    return; // Already disposed
                }

                // Disposes only the instances, not the dictionary, so the metadata stays available
                // and later calls can create new instances.
                foreach (KeyValuePair<Guid, IntegrationInfo> pair in integrations)
                {
                    pair.Value.Dispose();
                }
            });
        }
        #endregion Public static methods
    }
}
