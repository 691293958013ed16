/*
 * Defines the concrete formula tokens: nouns that load a value into the result RVar, and operators
 * that combine the value already in rvar (the left side) with a right side obtained through
 * NounNext. NounNext takes next by reference, and so does each Evaluate. Numeric binary operators
 * force both sides to double and store Calculate's result. Comparison operators pass both sides,
 * unconverted, to RVar.Compare and map its three-way result to a boolean. Every token sets TextLen
 * and returns its source spelling from TextGet. The bracket, comma and closing-parenthesis tokens
 * do nothing when evaluated.
 */
using System;
using System.Text;
using System.Linq;

namespace renlaVio.Domain {
    // ==========================================================================
    // RFmlaTok Classes (Nouns)
    // ==========================================================================

    //------------------------------------------
    /// RFmlaTokFalse
    public class RFmlaTokFalse : RFmlaTokNoun {
        /// <summary>
        /// Matches the length of "FALSE".
        /// </summary>
        public RFmlaTokFalse() {
            TextLen = 5;
        }
        /// <summary>
        /// Evaluate ignores fmla and next and overwrites whatever rvar held with false.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.SetBoolean(false);
        }
        public override string TextGet() {
            return "FALSE";
        }
    }

    //------------------------------------------
    /// RFmlaTokLitNum
    public class RFmlaTokLitNum : RFmlaTokNoun {
        /// <summary>
        /// Value is what Evaluate produces, while Text keeps the source spelling so TextGet can
        /// reproduce it exactly, e.g. "1.50" rather than a reformatted double.
        /// </summary>
        private readonly double Value; // double-constant-value
        private readonly string Text; // double-constant-text
        
        public RFmlaTokLitNum(double dbl, string text) {
            Value = dbl;
            Text = text;
            // TextLen follows the kept text, so "1.50" gives 4.
            TextLen = Text.Length;
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.SetDouble(Value);
        }
        public override string TextGet() {
            return Text;
        }
    }

    //------------------------------------------
    /// RFmlaTokLitStr
    public class RFmlaTokLitStr : RFmlaTokNoun {
        private readonly char Delimiter; // string-constant-delimiter
        private readonly string TextEsc; // string-constant-text
        public RFmlaTokLitStr(string text, char delimiter) {
            TextEsc = text;
            Delimiter = delimiter;
            // TextLen adds 2 for the delimiters that TextGet wraps around TextEsc, so the text ab
            // with a '"' delimiter gives 4, matching "ab". TextEsc is kept in its escaped form and
            // passed to StringSetEsc as is.
            TextLen = TextEsc.Length + 2;
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.StringSetEsc(TextEsc);
        }
        public override string TextGet() {
            return Delimiter + TextEsc + Delimiter;
        }
    }

    //------------------------------------------
    /// RFmlaTokTrue
    public class RFmlaTokTrue : RFmlaTokNoun {
        public RFmlaTokTrue() {
            // TextLen is the 4 characters of TRUE that TextGet returns.
            TextLen = 4;
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.SetBoolean(true);
        }
        public override string TextGet() {
            return "TRUE";
        }
    }

    //------------------------------------------
    /// RFmlaTokNounVar
    public class RFmlaTokNounVar : RFmlaTokNoun {
        private readonly string Name;
        private readonly RVar VarVal = new RVar();
        
        public RFmlaTokNounVar(string name, RVar rvar) {
            Name = name;
            // The field initializer's RVar is replaced here by the caller's instance. Evaluate
            // reads this instance when it runs, so the formula sees the variable's value at
            // evaluation time, not at construction.
            VarVal = rvar;
            TextLen = Name.Length;
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.SetTo(VarVal);
        }
        public override string TextGet() {
            return Name;
        }
    }

    // ==========================================================================
    // RFmlaTok Classes (Operators)
    // ==========================================================================

    //------------------------------------------
    /// RFmlaTokOper
    public abstract class RFmlaTokOper : RFmlaTok {
        public Oper Operator { get; private set; }
        public string OperText { get; private set; }
        public bool InsNounBefore { get; private set; }
        public bool NeedNounAfter { get; private set; }
        public bool NeedNounBefore { get; private set; }

        /// <summary>
        /// All operator flags are fixed at construction. TextLen is taken from the operator text,
        /// so "&lt;&gt;" gives 2 and "+" gives 1.
        /// </summary>
        public RFmlaTokOper(Prior prior, Oper oper, 
            bool insNounBefore, bool nounBefore, bool nounAfter, string text)
            : base(TokType.Oper, prior) {
            Operator = oper;
            OperText = text;
            InsNounBefore = insNounBefore;
            NeedNounAfter = nounAfter;
            NeedNounBefore = nounBefore;
            TextLen = OperText.Length;
        }
        public override string TextGet() {
            return OperText;
        }
    }

    //------------------------------------------
    /// RFmlaTokOpBinNum
    public abstract class RFmlaTokOpBinNum : RFmlaTokOper {
        /// <summary>
        /// arg1 is the left side already in rvar and arg2 is the right side. The result replaces
        /// rvar.
        /// </summary>
        public abstract double Calculate(double arg1, double arg2);
        public RFmlaTokOpBinNum(Prior prior, Oper oper, string text) 
            : base(prior, oper, true, false, true, text) {
        }
        /// <summary>
        /// The left value is converted in place before the right side is fetched into a separate
        /// RVar. For example, with Sub, a left of 7 and a right of 2 leave 5.0 in rvar.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            RVar rvr = new RVar();
            rvar.TypeChange(RVar.VarType.Double);  // Changes RVar in place
            NounNext(fmla, ref next, rvr, RVar.VarType.Double);
            rvar.SetDouble(Calculate(rvar.GetDouble(), rvr.GetDouble()));
        }
    }

    //------------------------------------------
    /// RFmlaTokAdd
    public class RFmlaTokAdd : RFmlaTokOpBinNum {
        public RFmlaTokAdd()
            : base(Prior.AddSub, Oper.Add, "+") {
        }
        public override double Calculate(double arg1, double arg2) {
            return arg1 + arg2;
        }
    }

    //------------------------------------------
    /// RFmlaTokDiv
    public class RFmlaTokDiv : RFmlaTokOpBinNum {
        public RFmlaTokDiv()
            : base(Prior.MultDiv, Oper.Div, "/") {
        }
        public override double Calculate(double arg1, double arg2) {
            // A zero divisor returns 0.0 instead of infinity or NaN, so 5 / 0 evaluates to 0.
            if (arg2 != 0.0) {
                return arg1 / arg2;
            }
            return 0.0;
        }
    }

    //------------------------------------------
    /// RFmlaTokMult
    public class RFmlaTokMult : RFmlaTokOpBinNum {
        public RFmlaTokMult()
            : base(Prior.MultDiv, Oper.Mult, "*") {
        }
        public override double Calculate(double arg1, double arg2) {
            return arg1 * arg2;
        }
    }

    //------------------------------------------
    /// RFmlaTokPower
    public class RFmlaTokPower : RFmlaTokOpBinNum {
        public RFmlaTokPower()
            : base(Prior.Power, Oper.Power, "^") {
        }
        public override double Calculate(double arg1, double arg2) {
            // A zero exponent yields 1.0, so 5 ^ 0 evaluates to 1; any other exponent goes
            // through Math.Pow.
            if (arg2 != 0.0) {
                return System.Math.Pow(arg1, arg2);
            }
            return 1.0;
        }
    }

    //------------------------------------------
    /// RFmlaTokSub
    public class RFmlaTokSub : RFmlaTokOpBinNum {
        public RFmlaTokSub()
            : base(Prior.AddSub, Oper.Sub, "-") {
        }
        public override double Calculate(double arg1, double arg2) {
            return arg1 - arg2;
        }
    }

    //------------------------------------------
    /// RFmlaTokOpCmp
    public abstract class RFmlaTokOpCmp : RFmlaTokOper {
        /// <summary>
        /// Receives the result of comparing the left value to the right one and decides the
        /// operator's boolean.
        /// </summary>
        public abstract bool Compare(RVar.CmpResult cmp);
        public RFmlaTokOpCmp(Oper oper, string text)
            : base(Prior.Cmp, oper, true, false, true, text) {
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            RVar rvr = new RVar();
            // The right side is requested with VarType.Null and the left is not converted, so
            // RVar.Compare alone decides how mixed types such as a string and a number compare.
            NounNext(fmla, ref next, rvr, RVar.VarType.Null);
            RVar.CmpResult cmp = rvar.Compare(rvr);
            rvar.SetBoolean(Compare(cmp));
        }
    }

    //------------------------------------------
    /// RFmlaTokCmpEQ
    public class RFmlaTokCmpEQ : RFmlaTokOpCmp {
        public RFmlaTokCmpEQ()
            : base(Oper.CmpEQ, "=") {
        }
        public override bool Compare(RVar.CmpResult cmp) {
            return cmp == RVar.CmpResult.EQ;
        }
    }

    //------------------------------------------
    /// RFmlaTokCmpGE
    public class RFmlaTokCmpGE : RFmlaTokOpCmp {
        public RFmlaTokCmpGE()
            : base(Oper.CmpGE, ">=") {
        }
        /// <summary>
        /// True for EQ or GT, i.e. every result except LT.
        /// </summary>
        public override bool Compare(RVar.CmpResult cmp) {
            return cmp != RVar.CmpResult.LT;
        }
    }

    //------------------------------------------
    /// RFmlaTokCmpGT
    public class RFmlaTokCmpGT : RFmlaTokOpCmp {
        public RFmlaTokCmpGT()
            : base(Oper.CmpGT, ">") {
        }
        public override bool Compare(RVar.CmpResult cmp) {
            // Only GT gives true. EQ gives false, so 3 > 3 is false.
            return cmp == RVar.CmpResult.GT;
        }
    }

    //------------------------------------------
    /// RFmlaTokCmpLE
    public class RFmlaTokCmpLE : RFmlaTokOpCmp {
        public RFmlaTokCmpLE()
            : base(Oper.CmpLE, "<=") {
        }
        public override bool Compare(RVar.CmpResult cmp) {
            // True for EQ or LT, i.e. every result except GT.
            return cmp != RVar.CmpResult.GT;
        }
    }

    //------------------------------------------
    /// RFmlaTokCmpLT
    public class RFmlaTokCmpLT : RFmlaTokOpCmp {
        public RFmlaTokCmpLT()
            : base(Oper.CmpLT, "<") {
        }
        public override bool Compare(RVar.CmpResult cmp) {
            return cmp == RVar.CmpResult.LT;
        }
    }

    //------------------------------------------
    /// RFmlaTokCmpNE
    public class RFmlaTokCmpNE : RFmlaTokOpCmp {
        public RFmlaTokCmpNE()
            : base(Oper.CmpNE, "<>") {
        }
        public override bool Compare(RVar.CmpResult cmp) {
            // Every result other than EQ gives true, including LT and GT.
            return cmp != RVar.CmpResult.EQ;
        }
    }

    //------------------------------------------
    /// RFmlaTokBkSlash
    public class RFmlaTokBkSlash : RFmlaTokOper {
        public RFmlaTokBkSlash()
            : base(Prior.Concat, Oper.BkSlash, true, false, true, @"\") {
        }
        /// <summary>
        /// Joins two path parts with exactly one backslash. "a" \ "b", "a\" \ "b" and "a" \ "\b"
        /// all give "a\b". With an empty left, no separator is present, so "" \ "b" gives "\b".
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.TypeChange(RVar.VarType.String);
            string sLeft = rvar.GetString();
            // iLastChr is -1 for an empty left string. The check below keeps that index from being
            // read.
            int iLastChr = sLeft.Length - 1;
            bool bSlash = (iLastChr >= 0 && sLeft[iLastChr] == '\\');
            // NounNext writes the right value into rvar itself, so the left text must be saved in
            // sLeft first.
            NounNext(fmla, ref next, rvar, RVar.VarType.String);
            string sRight = rvar.GetString();
            // If sRight starts with a backslash, ignore it
            if (sRight.Length > 0 && sRight[0] == '\\') {
                bSlash = true;
                sRight = sRight.Substring(1);
            }
            rvar.SetString(bSlash ? sLeft + sRight : sLeft + @"\" + sRight);
        }
    }

    //------------------------------------------
    /// RFmlaTokBrktBgn
    public class RFmlaTokBrktBgn : RFmlaTokOper {
        public RFmlaTokBrktBgn()
            : base(Prior.BrktBgn, Oper.BrktBgn, true, false, true, "[") {
        }
        /// <summary>
        /// The bracket's Evaluate leaves rvar and next untouched.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
        }
    }

    //------------------------------------------
    /// RFmlaTokBrktEnd
    public class RFmlaTokBrktEnd : RFmlaTokOper {
        public RFmlaTokBrktEnd()
            : base(Prior.None, Oper.BrktEnd, true, false, false, "]") {
        }
        /// <summary>
        /// The closing bracket's Evaluate leaves rvar and next untouched.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
        }
    }

    //------------------------------------------
    /// RFmlaTokComma
    public class RFmlaTokComma : RFmlaTokOper {
        public RFmlaTokComma()
            : base(Prior.None, Oper.Comma, true, false, true, ",") {
        }
        /// <summary>
        /// The comma's Evaluate leaves rvar and next untouched.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
        }
    }

    //------------------------------------------
    /// RFmlaTokConcat
    public class RFmlaTokConcat : RFmlaTokOper {
        public RFmlaTokConcat()
            : base(Prior.Concat, Oper.Concat, true, false, true, "&") {
        }
        /// <summary>
        /// The left value is converted to string in place and saved before NounNext overwrites rvar
        /// with the right side. For example, 1 &amp; "x" gives the left's string form followed by
        /// x.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            rvar.TypeChange(RVar.VarType.String);
            string left = rvar.GetString();
            NounNext(fmla, ref next, rvar, RVar.VarType.String);
            string right = rvar.GetString();
            rvar.SetString(left + right);
        }
    }

    //------------------------------------------
    /// RFmlaTokMinus
    public class RFmlaTokMinus : RFmlaTokOper {
        /// <summary>
        /// Built with the same "-" text as RFmlaTokSub but a different Prior and Oper, with all
        /// three noun flags true.
        /// </summary>
        public RFmlaTokMinus()
            : base(Prior.Minus, Oper.Minus, true, true, true, "-") {
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            // rvar's earlier contents are discarded, since NounNext fills it with the operand as a
            // double before negation. An operand of 4 leaves -4.0.
            NounNext(fmla, ref next, rvar, RVar.VarType.Double);
            rvar.SetDouble(-rvar.GetDouble()); // Changes rvar in place
        }
    }

    //------------------------------------------
    /// RFmlaTokPrnBgn
    public class RFmlaTokPrnBgn : RFmlaTokOper {
        public RFmlaTokPrnBgn()
            : base(Prior.PrnBgn, Oper.PrnBgn, false, true, true, "(") {
        }
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
            // The parenthesised expression is evaluated straight into rvar with Prior.None and no
            // requested type. Its type is whatever that inner expression yields.
            NounNextPr(fmla, ref next, rvar, Prior.None, RVar.VarType.Null);
            next++; // Step over expression end (")") Operator
        }
    }

    //------------------------------------------
    /// RFmlaTokPrnEnd
    public class RFmlaTokPrnEnd : RFmlaTokOper {
        public RFmlaTokPrnEnd()
            : base(Prior.None, Oper.PrnEnd, true, false, false, ")") {
        }
        /// <summary>
        /// The closing parenthesis's Evaluate leaves rvar and next untouched.
        /// </summary>
        public override void Evaluate(RFmla fmla, ref int next, RVar rvar) {
        }
    }
}
