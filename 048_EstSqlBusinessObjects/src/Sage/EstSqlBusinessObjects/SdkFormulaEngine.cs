using System.Diagnostics.CodeAnalysis;

using System;
using System.Runtime.InteropServices;

namespace Sage.EstSqlBusinessObjects
{
    public sealed partial class SdkFormulaEngine : DorriVia.Takeoff.ISdkFormulaEngine
    {
        private DatabaseProxy m_databaseProxy    =  null;
        private unsafe CEstDatabase* m_pDatabase        =  null;
        private string m_lastErrorMessage       =  null;
        private unsafe CSdkTakeoffInterface* m_pTakeoffInterface =  null;
        private bool m_isDisposed               =  false;  //  Set default to 'false'

        #region ISdkFormulaEngine Members
        /// <summary>
        /// Returns the assembly quantity times the unit depth, both read through emq(m_pDatabase).
        /// For example, a quantity of 12 with a depth of 0.5 gives 6.0. A zero depth gives zero,
        /// and NaN in either value carries through.
        /// </summary>
        public unsafe double CalculateAssemblyQuantity()
        {
            double UnitDepth = Module1.esu(Module1.emq(m_pDatabase));

            double AssemblyQuantity = Module1.esq(Module1.emq(m_pDatabase));

            return AssemblyQuantity * UnitDepth;
        }
        /// <summary>
        /// Returns the same pointer that CalculateAssemblyQuantity obtains inline through emq.
        /// </summary>
        private unsafe CCalculationSet* CalcSet()
        {
            return Module1.emq(m_pDatabase);
        }
        #endregion ISdkFormulaEngine Members

        #region Standard Methods
        /// <summary>
        /// Implement IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With false nothing is released; the true path is reached from Dispose().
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
        /// SdkFormulaEngine Class implements the interface IDisposable.
        /// </remarks>
        public void Dispose()
        {
            // Do not change this code.
            // Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        } // void Dispose()


        #endregion
    } // SdkFormulaEngine
} // Sage.EstSqlBusinessObjects
