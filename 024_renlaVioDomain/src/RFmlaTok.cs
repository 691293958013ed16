/*
 * Base of every formula token. It records the token's start offset, text length, kind and
 * priority, and declares Evaluate and TextGet. Evaluation is driven by priority: NounNext and
 * NounNextPr evaluate the operand at the shared index and keep passing the result to the following
 * tokens while those bind tighter than a given priority. TokSkip finds where such an operand ends
 * without evaluating it.
 */
using System;

namespace renlaVio.Domain
{
	public abstract class RFmlaTok
	{
		public enum Oper
		{
			None,
			Add,		// +
			BkSlash,	// \
			BrktBgn,	// [
			BrktEnd,	// ]
			CmpEQ,		// =
			CmpGE,		// >=
			CmpGT,		// >
			CmpLE,		// <=
			CmpLT,		// <
			CmpNE,		// <>
			Comma,		// ,
			Concat,		// &, |
			Div,		// /
			Minus,		// Négatif, -
			Mult,		// *
			Power,		// ^
			PrnBgn,		// (
			PrnEnd,		// )
			Sub,		// '-'
			Count
		}

		/// <summary>
		/// Ordered from weakest to strongest binding. NounNext and TokSkip compare these values by
		/// their numeric order.
		/// </summary>
		public enum Prior
		{
			None,
			Unknown,
			Comma,
			Or,
			And,
			Cmp,
			Concat,
			AddSub,
			MultDiv,
			Power,
			Minus,
			Func,
			Noun,
			BrktBgn,
			PrnBgn,
			Count,
			Step = 16
		}

		public enum TokType
		{
			None,
			Func,
			Noun,
			Oper,
			DblQt,
			SglQt,
			Num,
			Err,
			Count
		}

		public RFmlaTok()
		{
			IdxBgn = 0;
			TextLen = 0;
			Type = TokType.Noun;
			Priority = Prior.None;
		}
		public RFmlaTok(TokType type, Prior priority)
		{
			IdxBgn = 0;
			TextLen = 0;
			Type = type;
			Priority = priority;
		}

		public int IdxBgn { get; set; }

		public int TextLen { get; protected set; }

		public TokType Type { get; protected set; }

		public Prior Priority { get; protected set; }

		public abstract void Evaluate(RFmla fmla, ref int next, RVar rvar);

		public abstract string TextGet();

		public void NounNext(RFmla fmla, ref int next, RVar rvar, RVar.VarType vtype)
		{
			RFmlaTok rtok = fmla.TokGet(next++);

			// With priority AddSub and tokens b * c, if '*' carries MultDiv it is stepped over by
			// ++next and evaluated on rvar, so rvar ends as b*c. The >= 0 test only lets that
			// increment run inside the loop condition.
			do
			{
				rtok.Evaluate(fmla, ref next, rvar);
				rtok = fmla.TokGet(next);
			}
			while (rtok != null && rtok.Priority > Priority && ++next >= 0);

			if (vtype != RVar.VarType.Null)
			{
				rvar.TypeChange(vtype);
			}
		}
		public void NounNextPr(RFmla fmla, ref int next, RVar rvar, Prior prior, RVar.VarType vtype)
		{
			RFmlaTok rtok = fmla.TokGet(next++);

			do
			{
				rtok.Evaluate(fmla, ref next, rvar);
				rtok = fmla.TokGet(next);
			}
			while (rtok != null && rtok.Priority > prior && ++next >= 0);

			if (vtype != RVar.VarType.Null)
			{
				rvar.TypeChange(vtype);
			}
		}
		/// <summary>
		/// Returns the index of the first token at nesting depth zero whose priority is at or below
		/// prior, or Count when the list ends first. Functions, '(' and '[' open a level, and ')'
		/// and ']' close one.
		/// </summary>
		public int TokSkip(RFmla fmla, int tokBgn, Prior prior)
		{
			int tokIdx = tokBgn;
			int nestCnt = 0;
			RFmlaTok rtok;

			for (; ; tokIdx++)
			{
				rtok = fmla.TokGet(tokIdx);
				if (rtok == null || (nestCnt == 0 && rtok.Priority <= prior))
				{
					break;
				}

				if (rtok.Type == TokType.Func)
				{
					nestCnt++;
				}
				else if (rtok.Type == TokType.Oper)
				{
					switch (((RFmlaTokOper)rtok).Operator)
					{
						case Oper.BrktBgn:
						case Oper.PrnBgn:
							nestCnt += 1;
							break;
						case Oper.BrktEnd:
						case Oper.PrnEnd:
							nestCnt -= 1;
							break;
					}
				}
			}

			return tokIdx;
		}
	}
}
