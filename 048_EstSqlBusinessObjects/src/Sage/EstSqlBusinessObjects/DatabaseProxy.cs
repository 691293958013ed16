using System;
using System.Security.Principal;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;

namespace Sage.EstSqlBusinessObjects
{
    public sealed partial class DatabaseProxy : IDatabaseProxy
    {

        #region Member Variables

        // members used to track and manage the CEstDatabase object behind this Proxy
        // the user interacts with proxy objects
        private StandardDBConnectionInfo m_databaseConnectionInfo   = null;
        private unsafe CEstDatabase*            m_pDatabase                 = null;

        private ISdkFormulaEngine   m_sdkFormulaEngine          = null;
        private IDictionary<string, UnitEntity> m_unitsDictonary     = null;

        private bool m_bDeleteDatabase                              = false;
        private bool m_bDeleteGlobalDataSourceObjs                  = false;
        private bool m_isDisposed                                   = false;  //  Set default to 'false'
        #endregion

        #region Close / Cleanup

        private void CleanUp()
        {
            Close();
            m_isDisposed = true;
        } // void CleanUp()

        #endregion

        #region ClearCache()
        public unsafe void FlushTakeoffCache()
        {
            if (m_pDatabase != null)
            {
                // Flushes only when emd, given this database's emq result, returns this same
                // pointer. Otherwise, as when m_pDatabase is null, the method returns without any
                // error.
                if (Module1.emd(Module1.emq(m_pDatabase)) == m_pDatabase)
                {
                    Module1.ema(Module1.emq(m_pDatabase));
                    Module1.emb(Module1.emq(m_pDatabase));
                    Module1.emc(Module1.emq(m_pDatabase));
                    Module1.elz(Module1.emq(m_pDatabase));
                    Module1.eme(Module1.emq(m_pDatabase));
                }
            }
        }
        #endregion

        #region ReadAllUnits()
        private void ReadAllUnits()
        {
            // Units load once. Later calls reuse the dictionary even if the units stored in the
            // database change.
            if (m_unitsDictonary == null)
            {
                UnitService tmpService = new UnitService(m_databaseConnectionInfo);

                UnitEntityCollection tmpUnitCollection = tmpService.ReadUnits();

                // Keys use the default string comparer, so lookups are case-sensitive and must
                // match Name exactly.
                m_unitsDictonary = new Dictionary<string, UnitEntity>();

                foreach (UnitEntity tmpEnt in tmpUnitCollection)
                {
                    // Add throws ArgumentException on a duplicate unit name and
                    // ArgumentNullException on a null one.
                    m_unitsDictonary.Add(tmpEnt.Name, tmpEnt);
                }
            }
        }
        #endregion ReadAllUnits()


        #region Standard Methods

        #region CleanupUnmanagedResources() methods
        private void CleanupUnmanagedResources()
        {
            // Setting the field to null after Dispose makes a repeated call do nothing. The cast
            // throws InvalidCastException if the engine does not implement IDisposable.
            if (m_sdkFormulaEngine != null)
            {
                ((IDisposable)m_sdkFormulaEngine).Dispose();
                m_sdkFormulaEngine = null;
            }
        } // void CleanupUnmanagedResources()

        #endregion CleanupUnmanagedResources() methods

        /// <summary>
        /// Implement IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // These are the same steps as CleanUp(): Close first, then mark disposed, so a
            // throwing Close leaves the flag false.
            if (disposing == true)
            {
                // Free other state (managed objects).
                Close();

                m_isDisposed = true;
            } // if (disposing == true)
        } // void Dispose(System.Boolean)


        /// <summary>
        /// To provide a consistent means of resolving dependent resources when finished with using an object, use one of the Dispose methods.
        /// </summary>
        /// <remarks>
        /// DatabaseProxy Class implements the interface IDisposable.
        /// </remarks>
        public void Dispose()
        {
            // Do not change this code.
            // Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        } // void Dispose()

        #endregion Standard Methods

    } // DatabaseProxy
} // EstSqlBusinessObjects
