using System;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
    /// <summary>
    /// Represents a takeoff line that is being edited as part of a model interview.
    /// </summary>
    [CLSCompliant(true)]
	public sealed class ModelInterviewLine : ModelInterviewObject<ModelLineEntity>
	{
        /// <summary>
        /// Builds a wrapper over an existing line entity. Each takeoff pass shares this line's
        /// session, so passes added later go through the same session.
        /// </summary>
        internal ModelInterviewLine(ModelInterviewSession session, ModelLineEntity entity)
            : base(entity)
        {
            this.Session = session ?? throw new ArgumentNullException(nameof(session));

            this.TakeoffPasses.Capacity = this.Entity.TakeoffPasses.Count;
            foreach (var pass in this.Entity.TakeoffPasses)
            {
                // The public collection is read-only, so the initial fill bypasses that with
                // AddIgnoreReadOnly.
                this.TakeoffPasses.AddIgnoreReadOnly(new ModelInterviewTakeoffPass(this.Session, pass));
            }
        }

        /// <summary>
        /// Starts empty rather than null. The setter also turns null into empty, so Answer never
        /// returns null.
        /// </summary>
        private string answer = string.Empty;
        /// <summary>
        /// Gets or sets the <see cref="System.String"/> that contains the answer value of the takeoff line.
        /// Setting this property automatically sets <see cref="IsAnswerManual"/> to true.
        /// </summary>
        public string Answer
        {
            get => this.answer;
            set
            {
                // Any assignment counts as manual, even null, empty or the current value. To mark
                // the answer as not manual, set IsAnswerManual afterwards.
                this.answer = value ?? string.Empty;
                this.IsAnswerManual = true;
            }
        }

        /// <summary>
        /// Gets or sets a boolean flag indicating whether the takeoff line's answer value has been manually set.
        /// </summary>
        public bool IsAnswerManual { get; set; }

        private ModelInterviewSession Session { get; }

        /// <summary>
        /// Gets a boolean flag indicating whether the takeoff line should be shown in its current context.
        /// </summary>
        public bool ShowLine { get; internal set; } = true;

        /// <summary>
        /// Gets the collection of takeoff passes in the takeoff line.
        /// </summary>
        public ModelInterviewTakeoffPassCollection TakeoffPasses { get; } = new ModelInterviewTakeoffPassCollection { IsReadOnlyInternal = true };

        /// <summary>
        /// Adds a takeoff pass to the takeoff line.
        /// </summary>
        /// <returns>The <see cref="ModelInterviewTakeoffPass"/> that was added.</returns>
        public ModelInterviewTakeoffPass AddTakeoffPass() => this.Session.AddTakeoffPass(this);
	}
}
