namespace DorriVia.Models
{
    using System;
    using System.Collections.Generic;
    using Sage.EstBusinessObjects;
    using DorriVia.Takeoff;

	/// <summary>
    /// The exceptions that indicates an error occurred when using the ModelInterviewProxy class.
    /// </summary>
	public sealed class ModelInterviewProxyException : Exception
	{		
        /// <summary>
        /// Initializes a new instance of the ModelInterviewProxyException class.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
		public ModelInterviewProxyException(string message, Exception innerException) : base(message, innerException) 
		{			
		}

        /// <summary>
        /// Initializes a new instance of the ModelInterviewProxyException class.
        /// </summary>
        /// <param name="message">A description of the error.</param>
        public ModelInterviewProxyException(string message) : base(message) 
		{			
		}

        /// <summary>
        /// Initializes a new instance of the ModelInterviewProxyException class.
        /// </summary>
		public ModelInterviewProxyException() : base()
		{			
		}
	}

    /// <summary>
    /// Provides a managed wrapper around the unmanaged C++ classes that support Model Interviews.
    /// </summary>
    public sealed partial class ModelInterviewProxy : IModelInterviewProxy
    {
        /// <summary>
        /// The Estimate Proxy
        /// </summary>
        private EstimateProxy m_EstimateProxy;

        /// <summary>
        /// The unmanaged Model
        /// </summary>
        private unsafe CModel* m_pModel;

        /// <summary>
        /// The unmanaged ModelStorage
        /// </summary>
        private unsafe CModelStorage* m_pModelStorage;

        /// <summary>
        /// The unmanaged ModelCalc
        /// </summary>
        private unsafe CModelCalc* m_pModelCalc;

        /// <summary>
        /// Set if the model was loaded from the standard database estimate tables
        /// </summary>
        private bool m_bLoadedFromStandardDatabase = false;

        /// <summary>
        /// Saves the line number of the first line that changed as a result interview calculations.
        /// </summary>
        private int m_FirstChangedDisplaySequence = int.MaxValue;

        /// <summary>
        /// Saves a map that maps the line display sequence to the line index in the model.
        /// </summary>
        private Dictionary<int, int> m_pModelLineDisplaySequenceToIndexMap;

        /// <summary>
        /// Sets the status of the model (see the StatusCode enumeration for allowable values)
        /// </summary>
        public unsafe int Status
        {
            // The int is cast straight to ModelStatus with no range check, so callers must pass a
            // value that the enumeration defines.
            set
            {
                // Set the status of the model.
                CCLIModelTakeoff.SetModelStatus(this.m_pModel, (ModelStatus)value);
                
                // This makes sure that the garbage collector does not delete "this"
                // before the unmanaged code completes execution.
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Evaluates the model.
        /// </summary>
        public unsafe void EvaluateModel()
        {
            // Set up the default value for the display sequence.
            int firstChangedDisplaySequence = 0;
            // Evaluation is passed the display sequence of the first line, so the whole model is
            // treated as changed from that point as far as the overload uses it.
            int lineCount;

            // Obtain a line count to see if we have any lines in the model.
            lineCount = CCLIModelTakeoff.GetModelLineCount(this.m_pModel);
            // An empty model leaves the display sequence at 0, so evaluation starts from the
            // default rather than reading a line that does not exist.
            if (lineCount > 0)
            {
                // Obtain the display sequence of the first line.
                firstChangedDisplaySequence = CCLIModelTakeoff.GetModelLineDisplaySequence(CCLIModelTakeoff.GetModelLine(this.m_pModel, 0));
            }

			// Evaluate the model.
			this.EvaluateModel(firstChangedDisplaySequence);
        }

        /// <summary>
        /// Retrieves a dictionary that maps an line display sequence to a line index in the model.
        /// </summary>
        /// <returns>Returns a dictionary that maps an line display sequence to a line index in the model.</returns>
        private unsafe Dictionary<int, int> GetModelDictionary()
        {
            // The map is built once and cached; later changes to the native lines are not
            // reflected until m_pModelLineDisplaySequenceToIndexMap is cleared.
            int lineCount;

            // If the dictionary already exists...
            if (this.m_pModelLineDisplaySequenceToIndexMap != null)
            {
                // ... just return it.
                return this.m_pModelLineDisplaySequenceToIndexMap;
            }

            // Obtain the count of lines in the estimate.
            lineCount = CCLIModelTakeoff.GetModelLineCount(this.m_pModel);

            // Create the dictionary.
            this.m_pModelLineDisplaySequenceToIndexMap = new Dictionary<int, int>();

            // For all lines in the model...
            for (int i = 0; i < lineCount; i++)
            {
                // Obtain a pointer to the model line.
                var pModelLine = CCLIModelTakeoff.GetModelLine(this.m_pModel, i);

                // Add an entry to the dictionary that maps the line display sequence to a line index in the model.
                this.m_pModelLineDisplaySequenceToIndexMap.Add(CCLIModelTakeoff.GetModelLineDisplaySequence(pModelLine), i);
            }

            // This makes sure that the garbage collector does not delete "this"
            // before the unmanaged code completes execution.
            GC.KeepAlive(this);

            // Return the dictionary.
            return this.m_pModelLineDisplaySequenceToIndexMap;
        }

        /// <summary>
        /// Retrieves an unmanaged pointer to the specified model field.
        /// </summary>
        /// <param name="lineDisplaySequence">Specifies the display sequence of the model line.</param>
        /// <param name="takeoffPassNumber">Specifies the number of the takeoff pass that contains the specified model line.</param>
        /// <param name="fieldKind">Specifies the field kind (Description, NotesAndURL, OutputScript, QuantityFormula or FloatingPointFormat).</param>
        /// <returns>Returns a pointer to the unmanaged model field value (for the specified pass number and display sequence).</returns>
        private unsafe CModelFieldValue* GetModelFieldValue(int lineDisplaySequence, int takeoffPassNumber, int fieldKind)
        {
            // Field lookups apply the same line, type and pass checks as variable lookups, so both
            // reject bad input the same way before touching native data.
            CModelLine* pModelLine;
            // The line is located through the cached display-sequence map, so the display sequence
            // a caller sees is translated to the native index before any native access.
            int lineIndex;

            // Verify that the model has a line we're looking for...
            if (this.GetModelDictionary().TryGetValue(lineDisplaySequence, out lineIndex) == false)
            {
                // ... Throw an exception if the line was not found.
                throw new ModelInterviewProxyException(string.Format("The model does not have a line with the specified display sequence ({0}).", lineDisplaySequence));
            }

            // Obtain a pointer to the specified model line.
            pModelLine = CCLIModelTakeoff.GetModelLine(this.m_pModel, lineIndex);

            // Verify that the specified line is an Assembly Line or an Item Line.
            if (CCLIModelTakeoff.GetModelLineType(pModelLine) != ModelLineType.Assembly && CCLIModelTakeoff.GetModelLineType(pModelLine) != ModelLineType.Item)
            {
                // ... Throw an exception if the line is not an assembly line or item line.
                throw new ModelInterviewProxyException(string.Format("The model line is not an assembly line or an item line."));
            }

            // Verify that the specified takeoff pass number is valid for the line.
            if (takeoffPassNumber >= 0x0001 && takeoffPassNumber <= CCLIModelTakeoff.GetModelLinrenlaVioPassCount(pModelLine))
            {
                // Takeoff pass numbers are 1-based and the native pass array is 0-based, so pass 1
                // reads index 0. Valid numbers run from 1 up to and including the line's pass
                // count; zero or a negative number fails the check above and throws instead of
                // reaching native code.
                CModelFieldValue* pModelFieldValue = CCLIModelTakeoff.GetModelFieldValue(CCLIModelTakeoff.GetModelAssemblyOrItemLinrenlaVioPass(pModelLine, takeoffPassNumber - 0x0001), (ModelFieldType)fieldKind);

                // This makes sure that the garbage collector does not delete "this"
                // before the unmanaged code completes execution.
                GC.KeepAlive(this);

                // The returned pointer refers to native memory owned by the model; it is only
                // valid while m_pModel and this proxy stay alive, so callers must use it before
                // the proxy can be collected.
                return pModelFieldValue;
            }
            else
            {
                // ... Throw an exception if the takeoff pass number is not valid.
                throw new ModelInterviewProxyException(string.Format("Line# {0}, takeoff pass number ({1}) is out of bounds", lineDisplaySequence, takeoffPassNumber));
            }
        }

        /// <summary>
        /// Retrieves an unmanaged pointer to the specified model variable.
        /// </summary>
        /// <param name="lineDisplaySequence">Specifies the display sequence of the model line.</param>
        /// <param name="takeoffPassNumber">Specifies the number of the takeoff pass that contains the specified model line.</param>
        /// <param name="variablePassNumber">Specifies the number of the variable pass that contains the specified model variable.</param>
        /// <param name="name">Specifies the name of the variable.</param>
        /// <returns>Returns a pointer to the unmanaged model variable value (for the specified display sequence, pass numbers, and variable name).</returns>
        private unsafe CModelVariableValue* GetModelVariableValue(int lineDisplaySequence, int takeoffPassNumber, int variablePassNumber, string name)
        {
            // These pointers refer into native model data and are never freed here; the model owns
            // them.
            CModelLine* pModelLine;
            CModelVariablePass* pModelVariablePass;
            // The takeoff pass is fetched only after its number is validated, because the native
            // call takes a raw 0-based index.
            CModelTakeoffPass* pModelTakeoffPass;

            // An unknown display sequence throws before any native pointer is read, so m_pModel is
            // never indexed with a missing line.
            int lineIndex;

            // Verify that the model has a line we're looking for...
            if (this.GetModelDictionary().TryGetValue(lineDisplaySequence, out lineIndex) == false)
            {
                // ... Throw an exception if the line was not found.
                throw new ModelInterviewProxyException(string.Format("The model does not have a line with the specified display sequence ({0}).", lineDisplaySequence));
            }

            // The index comes from the map, so it is always within the line count captured when
            // the map was built.
            pModelLine = CCLIModelTakeoff.GetModelLine(this.m_pModel, lineIndex);

            // Only assembly and item lines carry takeoff passes; any other line type is rejected
            // before asking for its passes.
            if (CCLIModelTakeoff.GetModelLineType(pModelLine) != ModelLineType.Assembly && CCLIModelTakeoff.GetModelLineType(pModelLine) != ModelLineType.Item)
            {
                // The format call has no placeholder, so the display sequence argument does not
                // appear in this message.
                throw new ModelInterviewProxyException(string.Format("The model line is not an assembly line or an item line.", lineDisplaySequence));
            }

            // Verify that the specified takeoff pass number is valid for the line.
            if (takeoffPassNumber >= 0x0001 && takeoffPassNumber <= CCLIModelTakeoff.GetModelLinrenlaVioPassCount(pModelLine))
            {
                pModelTakeoffPass = CCLIModelTakeoff.GetModelAssemblyOrItemLinrenlaVioPass(pModelLine, takeoffPassNumber - 0x0001);

                // Verify that the specified variable pass number is valid.
                if (variablePassNumber >= 0x0001 && variablePassNumber <= CCLIModelTakeoff.GetModelTakeoffPassVariablePassCount(pModelTakeoffPass))
                {
                    // Variable pass numbers follow the same 1-based rule as takeoff passes: with 3
                    // variable passes, numbers 1 to 3 map to native indexes 0 to 2, and 0 or 4
                    // throws below.
                    pModelVariablePass = CCLIModelTakeoff.GetModelTakeoffPassVariablePass(pModelTakeoffPass, variablePassNumber - 0x0001);

                    // Obtain the model variable value.
                    CModelVariableValue* pModelVariableValue =  CCLIModelTakeoff.FindModelVariablePassVariable(pModelVariablePass, name);

                    // Throw an exception if we could not find the variable.
                    if (pModelVariableValue == null)
                    {
                        // A null result from the native lookup means the name is absent in this
                        // variable pass; it is reported with all four coordinates so the caller
                        // can identify the exact cell.
                        throw new ModelInterviewProxyException(string.Format("Line# {0}, takeoff pass number ({1}), variable pass number {2}, variable name '{3}' was not found.", lineDisplaySequence, takeoffPassNumber, variablePassNumber, name));
                    }

                    // This makes sure that the garbage collector does not delete "this"
                    // before the unmanaged code completes execution.
                    GC.KeepAlive(this);

                    // The variable pointer is owned by the native variable pass and must not be
                    // kept beyond the life of the model this proxy wraps.
                    return pModelVariableValue;
                }
                else
                {
                    // Reached when the variable pass number is below 1 or above the pass count of
                    // the chosen takeoff pass.
                    throw new ModelInterviewProxyException(string.Format("Line# {0}, takeoff pass number ({1}), variable pass number {2} is out of bounds.", lineDisplaySequence, takeoffPassNumber, variablePassNumber));
                }
            }
            else
            {
                // Reached when the takeoff pass number is below 1 or above the line's takeoff pass
                // count.
                throw new ModelInterviewProxyException(string.Format("Line# {0}, takeoff pass number ({1}) is out of bounds.", lineDisplaySequence, takeoffPassNumber));
            }
        }

        /// <summary>
        /// Updates the first changed line number.
        /// </summary>
        /// <param name="lineNumber">specifies the line number.</param>
        private void UpdateFirstChangedLineNumber(int lineNumber)
        {
            // Keeps the smallest display sequence seen; the field starts at int.MaxValue so the
            // first reported line always replaces it.
            if (lineNumber < this.m_FirstChangedDisplaySequence)
            {
                // Lower display sequences mean earlier lines, so keeping the minimum records where
                // recalculation must begin.
                this.m_FirstChangedDisplaySequence = lineNumber;
            }
        }
    }
}
