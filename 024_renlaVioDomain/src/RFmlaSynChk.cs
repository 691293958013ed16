/*
 * One frame of the stack RFmla.Validate keeps for open function calls, '(' and '['. Each frame
 * links to the one below it, Unstack returns that link as the pop, and ArgCnt counts the commas
 * seen inside the frame.
 */
namespace renlaVio.Domain
{
    public class RFmlaSynChk
    {
        public enum SCType
        {
            BrktBgn,
            Func,
            PrnBgn
        }

        public SCType Type { get; protected set; }

        public RFmlaSynChk SynChkPrev { get; protected set; }

        public RFmlaTokFunc TokFunc { get; protected set; }

        public RFmlaTokNoun TokNoun { get; protected set; }

        public int ArgCnt;

        /// <summary>
        /// Validate only passes a function token or a '[' or '(' operator. The noun is supplied for
        /// '[' so that ']' can check the subscript count.
        /// </summary>
        public RFmlaSynChk(RFmlaTok tok, RFmlaSynChk synChkPrev, RFmlaTokNoun tokNoun)
        {
            SynChkPrev = synChkPrev;
            TokFunc = null;
            TokNoun = tokNoun;

            switch (tok.Type)
            {
                case RFmlaTok.TokType.Func:
                    Type = SCType.Func;
                    TokFunc = (RFmlaTokFunc)tok;
                    break;
                case RFmlaTok.TokType.Oper:
                    switch (((RFmlaTokOper)tok).Operator)
                    {
                        case RFmlaTok.Oper.BrktBgn:
                            Type = SCType.BrktBgn;
                            break;
                        case RFmlaTok.Oper.PrnBgn:
                            Type = SCType.PrnBgn;
                            break;
                    }
                    break;
            }
        }

        public static RFmlaSynChk Unstack(RFmlaSynChk synChk)
        {
            return synChk.SynChkPrev;
        }
    }
}
