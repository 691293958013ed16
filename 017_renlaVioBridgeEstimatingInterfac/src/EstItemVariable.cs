using System;
using renlaVio.Domain;
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating variable definition
    /// </summary>
    public class EstItemVariable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EstItemVariable class.
        /// </summary>
        public EstItemVariable()
        {
            // Both constructors set the same defaults; only the read-only flag differs between
            // them.
            Type = EstItemVariableType.Text;
            // -1 means no matching RVar in the pass array has been found, so the default value in
            // DfltVar is used.
            ItemIdx = -1;
            DfltVar = new RVar();
            MinVar = new RVar();
            MaxVar = new RVar();
            IsReadOnly = false;
        }

        public EstItemVariable(bool isReadyOnly)
        {
            Type = EstItemVariableType.Text;
            ItemIdx = -1;
            DfltVar = new RVar();
            MinVar = new RVar();
            MaxVar = new RVar();
            IsReadOnly = isReadyOnly;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether VariableType
        /// </summary>
        public EstItemVariableType Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating Format
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the index of an accompaning RVar in an item's pass array
        /// This is set by the resource database caching algorithm only. a value of -1 indicates that
        /// the caching algorithm cannot find an accompaning RVar so the application should fall to using
        /// the default rvar in this class.
        /// </summary>
        public int ItemIdx { get; set; }

        /// <summary>
        /// Gets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets Unit of Measure
        /// </summary>
        public string Uom { get; set; }

        /// <summary>
        /// Gets definition help
        /// </summary>
        public string Help { get; set; }

        /// <summary>
        /// Gets default value
        /// </summary>
        public RVar DfltVar { get; set; }

        /// <summary>
        /// Gets min value
        /// </summary>
        public RVar MinVar { get; set; }

        /// <summary>
        /// Gets max value
        /// </summary>
        public RVar MaxVar { get; set; }

        public bool IsReadOnly { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// AssignOk method
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool AssignOk(double qty, out string errMsg)
        {
            bool isValid = false;
            errMsg = null;

            // A bound applies only when its RVar holds a double, and equality passes; with 0 to
            // 10, for example, 10 is valid and 10.5 gets the W005 message.
            if (MinVar.Type == RVar.VarType.Double && qty < this.MinVar.GetDouble())
            {
                errMsg = string.Format(Messages.W004, MinVar.GetDouble());
            }
            else if (MaxVar.Type == RVar.VarType.Double && qty > this.MaxVar.GetDouble())
            {
                errMsg = string.Format(Messages.W005, MaxVar.GetDouble());
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }


        #endregion
    }
}
