/*
 * Wraps a model field value entity with an interview answer that is never null.
 */
using DorriVia.Data;

namespace DorriVia.Takeoff
{
    public sealed class ModelInterviewFieldValue : ModelInterviewObject<ModelFieldValueEntity>
    {
        private string answer = string.Empty;

        internal ModelInterviewFieldValue(ModelFieldValueEntity entity)
            : base(entity)
        {
        }

        public string Answer
        {
            get { return answer; }

            set
            {
                // A null answer becomes empty text, and every assignment marks the answer as
                // manual.
                answer = value ?? string.Empty;
                IsAnswerManual = true;
            }
        }

        public bool IsAnswerManual { get; set; }
    }
}
