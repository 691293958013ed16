/*
 * Token standing for text the tokenizer rejected. It does nothing when evaluated and returns the
 * rejected text, so RFmla.TextGet can still rebuild the full formula.
 */
namespace renlaVio.Domain
{
    class RFmlaTokErr : RFmlaTok
    {
        private string Desc;

        private readonly string ErrText;

        public RFmlaTokErr (string text, string desc) : base (TokType.Err, Prior.None)
        {
            ErrText = text;
            Desc = desc;
        }

        public override void Evaluate(RFmla fmla, ref int next, RVar rvar)
        {
            return;
        }

        public override string TextGet()
        {
            return ErrText;
        }
    }
}
