using System;
using System.Collections.ObjectModel;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating row returned by <see cref="renlaVio.Bridge.EstimatingInterface.EstResData"/>
    /// </summary>
    public abstract class EstRowData
    {
        #region Static Variables

        /// <summary>
        /// Holds the last unique ID assigned to an EstRowData instance.  
        /// </summary>
        public static int LastId;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor takes schema as a parameter so we can infer what row
        /// data is going to have
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="isItem">true or false indicating if it is a line item</param>
        protected EstRowData(EstResSchema schema, bool isItem = true)
        {
            Schema = schema;
            IsItem = isItem;
            // The array has one slot more than the schema has fields, so any index from 0 to Count
            // fits; a schema of 3 fields gives 4 slots, all null until set.
            RVarArray = new RVar[Schema.Count + 1];
            // LastId is static and shared by every row type, and the increment is not atomic, so
            // rows built on several threads at once can end up with the same RowId.
            LastId++;
            RowId = LastId;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Data collection associated to this object instance.
        /// </summary>
        public abstract EstRowDataCollection Data { get; }

        /// <summary>
        /// Gets Schema
        /// </summary>
        public EstResSchema Schema { get; private set; }

        /// <summary>
        /// Gets or set a value indicating whether or not to mark this object as a line item.
        /// </summary>
        public bool IsItem { get; set; }

        /// <summary>
        /// Gets or sets the tree view level used to represent this item in a grid.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the row id of this object.
        /// </summary>
        public int RowId { get; set; }

        /// <summary>
        /// Gets or sets the resource id of this object.
        /// </summary>
        public virtual string ResourceId
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the rvar array of this object.
        /// </summary>
        public RVar[] RVarArray { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// GetFieldValue method - get's RVar object based on field schema
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public RVar GetFieldValue(EstResFieldSchema field)
        {
            // This throws if the field's Index is -1, which happens when it was never added
            // through EstResSchema.Add, or if the index is past the end of an array sized for a
            // smaller schema.
            RVar rvar = RVarArray[field.Index];
            // An unset slot yields a fresh RVar of the field's type that is not stored back, so
            // writing to it leaves the row unchanged.
            if (rvar == null)
            {
                rvar = new RVar();
                rvar.TypeChange(field.Type);
            }
            return rvar;
        }

        /// <summary>
        /// SetFieldValue method - sets RVar based on field schema
        /// </summary>
        /// <param name="field"></param>
        /// <param name="rvar"></param>
        public void SetFieldValue(EstResFieldSchema field, RVar rvar)
        {
            RVarArray[field.Index] = rvar;
        }

        /// <summary>
        /// SetFieldValue method - sets RVar based on field name
        /// </summary>
        /// <param name="field"></param>
        public bool SetFieldValue(string name, string data)
        {
            bool isValid = false;
            // An unknown name gives false instead of letting the KeyedCollection indexer throw.
            EstResFieldSchema field = Schema.Contains(name) ? Schema[name] : null;
            if (field != null)
            {
                var rvar = new RVar();
                rvar.SetString(data);
                // The value is stored only if the text converts to the field's type; on a failed
                // conversion the old value stays and the call returns false.
                if (rvar.TypeChange(field.Type))
                {
                    SetFieldValue(field, rvar);
                    isValid = true;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Fetch method
        /// </summary>
        /// <returns></returns>
        public virtual EstRowDataCollection Fetch()
        {
            return null;
        }

        /// <summary>
        /// Adds an item to the estimate part of this row data. 
        /// Note that this callback is only called for item rows. 
        /// When ETO detects that a user has taken off a group/tree view estimate
        /// line, it calls this routine.  
        /// This functions is responsible 
        /// working up a <see cref="EstMapItem"/> object and returning it. The 
        /// <see cref="EstMapItem"/> is eventually embedded in the estimate 
        /// for later retrival.
        /// </summary>
        /// <returns></returns>
        public virtual EstMapping AddResource(int currentPassIndex)
        {
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether this item can be added as one time item.
        /// </summary>
        /// <param name="error"></param>
        /// <returns>
        /// 	<c>true</c> if item can be added as one time item; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool CanAddOneTimeItem(out string error)
        {
            error = string.Empty;
            return false;
        }

        #endregion
    }

    /// <summary>
    /// EstRowData collection used to hold the rows of a tree view level
    /// </summary>
    public class EstRowDataCollection : Collection<EstRowData>
    {
        #region Constructors

        /// <summary>
        /// constructor takes level as a parameter so we can infer what level 
        /// this collection is in the treeview in
        /// </summary>
        /// <param name="level"></param>
        public EstRowDataCollection(int level = 0)
        {
            Level = level;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Level
        /// </summary>
        public int Level { get; set; }

        #endregion
    }
}
