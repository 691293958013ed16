using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Resource Pass Variable List Changed Event Arg.
    /// </summary>
    public class ResourceVariableCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The _variable collection.
        /// </summary>
        private readonly ICollection<EstResVariable> _variableCollection;

        /// <summary>
        /// The _pass index.
        /// </summary>
        private readonly int _passIndex;

        /// <summary>
        /// Initializes a new instance of
        /// the ResourceVariableCollectionChangedEventArgs class.
        /// </summary>
        /// <param name="variableCollection">The variable collection.</param>
        /// <param name="passIndex">Index of the pass.</param>
        public ResourceVariableCollectionChangedEventArgs(ICollection<EstResVariable> variableCollection, int passIndex)
        {
            // The collection is shared with the caller, not copied, so later changes to it show up
            // in these args.
            this._variableCollection = variableCollection;
            this._passIndex = passIndex;
        }

        /// <summary>
        /// Gets the variable collection.
        /// </summary>
        /// <value>The variable collection.</value>
        public ICollection<EstResVariable> VariableCollection
        {
            get
            {
                return this._variableCollection;
            }
        }

        /// <summary>
        /// Gets the index of the pass where the variable list belongs to.
        /// </summary>
        /// <value>The index of the pass.</value>
        public int PassIndex
        {
            get
            {
                return this._passIndex;
            }
        }
    }
}
