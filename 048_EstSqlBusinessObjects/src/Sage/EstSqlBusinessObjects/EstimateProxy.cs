using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using DorriVia;
using DorriVia.Data;

namespace Sage.EstSqlBusinessObjects
{
    public sealed partial class EstimateProxy : IEstimateProxy
    {

        #region Member Variables

        // members used to track and manage the CEstimate object behind this Proxy
        // the user interacts with proxy objects
        private OpenEstimateSettings m_estimateSettings            = null;
        private bool                 m_bDeleteEstimate           = false;
        private bool                 m_bDeleteDatabase           = false;

        private IDatabaseProxy       m_databaseProxy             = null;
        /// <summary>
        /// These are raw native pointers, so reading or dereferencing them needs an unsafe context.
        /// </summary>
        private unsafe CEstimate*           m_pEstimate                 = null;
        private unsafe CEstDatabase*        m_pDatabase                 = null;

        private bool                 m_bDeleteGlobalDataSourceObjs = false;

        private bool m_isDisposed; //  Set default to 'false'

        #endregion

        #region Save / Close

        /// <summary>
        /// Close runs before the flag is set, so if Close throws, the object is not marked
        /// disposed.
        /// </summary>
        private void CleanUp()
        {
            Close();
            m_isDisposed = true;
        } // void CleanUp()

        #endregion Save / Close

        /// <summary>
        /// Implement IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With false nothing is released here; only the true path, reached from Dispose(),
            // calls CleanUp.
            if (disposing == true)
            {
                // Free other state (managed objects).
                CleanUp();
            } // if (disposing == true)
        } // void Dispose(System.Boolean)


        /// <summary>
        /// To provide a consistent means of resolving dependent resources when finished with using an object, use one of the Dispose methods.
        /// </summary>
        /// <remarks>
        /// EstimateProxy Class implements the interface IDisposable.
        /// </remarks>
        public void Dispose()
        {
            // Do not change this code.
            // Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Tells the runtime not to finalize this object, since Dispose(true) has already run
            // the cleanup.
            GC.SuppressFinalize(this);
        } // void Dispose()

    } // EstimateProxy
} // Sage.EstSqlBusinessObjects
