/*
 * Holds one lexical token and turns its text into values. LoadOper or LoadStr fill a token, and
 * the copy constructor or Assign duplicates one. IsInt and IsDbl choose between IntGet and
 * DoubleGet, while StringGet expands backslash escapes in quoted text. TokStringConcat writes a
 * token back as source text, adding quotes and an optional leading space. ChType maps each
 * character code from 0 to 255 to a character class.
 */
using System;
using System.Diagnostics.Contracts;
using System.Text;

namespace renlaVio.Domain
{
	public class RTxtTok
	{

		public TokType Type;	// Token Type
		public Flags TokFlags;  // Token Flags
		public char ChOper;     // Operator character
		public string Text;     // Token Text

		public RTxtTok()
		{
			Type = TokType.None;
			TokFlags = Flags.None;
			ChOper = '\0';
			Text = "";
		}
		public RTxtTok(RTxtTok tokSrc)
		{
			Type = tokSrc.Type;
			TokFlags = tokSrc.TokFlags;
			ChOper = tokSrc.ChOper;
			Text = tokSrc.Text;
		}
		/// <summary>
		/// Overwrites all four fields of an existing token, matching what the copy constructor
		/// sets.
		/// </summary>
		public void Assign(RTxtTok tokSrc)
		{
			Type = tokSrc.Type;
			TokFlags = tokSrc.TokFlags;
			ChOper = tokSrc.ChOper;
			Text = tokSrc.Text;
		}
		/// <summary>
		/// Parses Text with the invariant culture, so '.' is the decimal point whatever the thread
		/// culture. A trailing f or l suffix is dropped. Text that is empty or not a number throws.
		/// </summary>
		public double DoubleGet()
		{
			// TrimEnd strips every trailing suffix letter in any mix, so "1.5fL" parses as 1.5.
			return Convert.ToDouble(Text.TrimEnd('f', 'F', 'l', 'L'), System.Globalization.CultureInfo.InvariantCulture);
		}
		public bool FlagCheck(Flags flag)
		{
			// True when any bit of flag is set, so passing a combination tests for either bit.
			return (TokFlags & flag) != 0;
		}
		/// <summary>
		/// A single-quoted token yields the code of its first character after escapes are expanded,
		/// so Text must not be empty.
		/// Other tokens are read digit by digit in base 10, 16 or 8, depending on the Hex and Oct
		/// flags.
		/// </summary>
		public int IntGet()
		{
			int Val = 0;

			if (Type == TokType.SglQt)
			{
				// Text holds the quoted content without its quotes. For example, Text "\n"
				// (backslash, n) expands to a newline, giving 10.
				Val = Convert.ToInt32(StringGet()[0]);
			}
			else
			{
				int Base = 10;
				int Cnt = Text.Length;
				if (FlagCheck(Flags.Hex))
					Base = 16;
				else if (FlagCheck(Flags.Oct))
					Base = 8;

				// Characters that are not 0-9, A-F or a-f are skipped without resetting Val. For
				// example, with Hex set, "0x1F" gives 0, skips x, then 1*16+15 = 31.
				for (int i = 0; i < Cnt; i++)
				{
					char ch = Text[i];
					if (ch >= '0' && ch <= '9')
					{
						Val *= Base;
						Val += (Convert.ToInt16(ch) - Convert.ToInt16('0'));
					}
					else if (ch >= 'A' && ch <= 'F')
					{
						Val *= Base;
						Val += (Convert.ToInt16(ch) - Convert.ToInt16('A') + 10);
					}
					else if (ch >= 'a' && ch <= 'f')
					{
						Val *= Base;
						Val += (Convert.ToInt16(ch) - Convert.ToInt16('a') + 10);
					}
				}
			}
			return Val;
		}
		public bool IsDbl()
		{
			return Type == TokType.Num && FlagCheck(Flags.Float);
		}
		public bool IsInt()
		{
			return Type == TokType.SglQt || (Type == TokType.Num && !FlagCheck(Flags.Float));
		}
		/// <summary>
		/// Convert.ToChar throws OverflowException for values outside 0..65535; Text is left
		/// unchanged.
		/// </summary>
		public void LoadOper(int oper, Flags flags)
		{
			LoadOper(Convert.ToChar(oper), flags);
			return;
		}
		public void LoadOper(char chOper, Flags flags)
		{
			Type = TokType.Oper;
			TokFlags = flags;
			ChOper = chOper;
			return;
		}
		/// <summary>
		/// Copies the inclusive range bgn..end, so bgn=3 and end=5 take 3 characters. With cont
		/// set, the piece is appended, so one token can be built from several spans.
		/// </summary>
		public void LoadStr(TokType type, Flags flags, ref string src, int bgn, int end,
							bool cont = false)
		{
			Type = type;
			TokFlags = flags;
			if (cont)
				Text += src.Substring(bgn, end - bgn + 1);
			else
				Text = src.Substring(bgn, end - bgn + 1);
			return;
		}
		/// <summary>
		/// Escape names are case-insensitive, and octal and hex escapes run for as many digits as
		/// follow.
		/// </summary>
		public string StringGet()
		{
			int i;
			int Cnt = Text.Length;
			char ch;
			StringBuilder sb = new StringBuilder();
			for (i = 0; i < Cnt; i++)
			{
				ch = Text[i];
				if (ch != '\\')
					sb.Append(ch);
				else
				{
					// Steps past the backslash so that the escape character is examined next.
					i++;
					ch = Text[i];
					if (ch >= '0' && ch <= '7')
					{
						int Val = 0;
						do
						{
							// Example: "\101" gives 1*64 + 0*8 + 1 = 65, which is 'A'.
							Val *= 8;
							Val += (Convert.ToInt16(ch) - Convert.ToInt16('0'));
							i++;
							if (i >= Cnt)
								break;
							ch = Text[i];
						} while (ch >= '0' && ch <= '7');
						// The digit loop stops one character past the last digit, and the outer
						// for loop advances again, so step back one.
						i--;
						// Only the low 7 bits are kept, so "\377" (255) becomes 127.
						sb.Append(Convert.ToChar(Val & 0x7F));
					}
					else if (ch == 'x' || ch == 'X')
					{
						int Val = 0;
						// Consumes hex digits until the first other character or the end of Text.
						// For example, "\x41" gives 65.
						for (; ; )
						{
							i++;
							if (i >= Cnt)
								break;
							ch = Char.ToUpper(Text[i]);
							if (Char.IsDigit(ch))
							{
								Val *= 16;
								Val += (Convert.ToInt16(ch) - Convert.ToInt16('0'));
							}
							else if (ch >= 'A' && ch <= 'F')
							{
								Val *= 16;
								Val += (Convert.ToInt16(ch) - Convert.ToInt16('A') + 10);
							}
							else
								break;
						}
						// Same step back as the octal case, because the loop overshoots by one.
						i--;
						sb.Append(Convert.ToChar(Val & 0x7F));
					}
					else
					{
						// Letters not listed, and characters such as a backslash or quote, are
						// appended as themselves, so "\\" yields one backslash.
						switch (Char.ToUpper(ch))
						{
						case 'A':
							ch = '\a';
							break;
						case 'B':
							ch = '\b';
							break;
						case 'F':
							ch = '\f';
							break;
						case 'N':
							ch = '\n';
							break;
						case 'R':
							ch = '\r';
							break;
						case 'T':
							ch = '\t';
							break;
						case 'V':
							ch = '\v';
							break;
						}
						sb.Append(ch);
					}
				}
			}
			return sb.ToString();
		}
		public void TokStringConcat(StringBuilder sb)
		{
			// The separating space is added only when the token had leading whitespace and sb
			// already has text, so the first token never starts with a space.
			if ((sb.Length > 0) && FlagCheck(Flags.LdWht))
				sb.Append(' ');
			// None and Cmt tokens append nothing.
			switch (Type)
			{
			case TokType.Oper:
				sb.Append(ChOper);
				break;
			case TokType.SglQt:
				sb.Append('\'');
				sb.Append(Text);
				sb.Append('\'');
				break;
			case TokType.DblQt:
				sb.Append('\"');
				sb.Append(Text);
				sb.Append('\"');
				break;
			case TokType.Num:
			case TokType.Ident:
				sb.Append(Text);
				break;
			}
			return;
		}

		#region Enums
		public enum ChTp
		{
			Err,    // Err=0
			Dblq,   // '"'
			Decp,   // '.'
			Dgt,    // '0'..'9'
			Frsl,   // '/'
			Idnt,   // Other Alphas plus '_'
			InQt,   // Inside Quoted
			Oper,   // ';', '=', '<>', '(', ... Characters that are operators that we know about.
			Sglq,   // "'"
			Whit,   // ' ', '\t'
		}
		/// <summary>
		/// Bit values, so one token can carry several flags, such as Long together with Hex.
		/// </summary>
		public enum Flags
		{
			None = 0,
			LdWht = 0x00001,
			Long = 0x00002,
			Float = 0x00004,
			Hex = 0x00008,
			Oct = 0x00010,
		}
		public enum TokType
		{
			None = 0,
			Oper = 1,
			SglQt = 2,
			DblQt = 3,
			Num = 4,
			Ident = 5,
			Cmt = 6,
		}
		#endregion

		#region Statics / Externals

		/// <summary>
		/// Indexed by character code, so a char above 255 throws IndexOutOfRangeException. Codes 9,
		/// 11, 12 and 32 are whitespace, and all codes from 128 up are InQt.
		/// </summary>
		public static RTxtTok.ChTp[] ChType = new RTxtTok.ChTp[256] {
		// 000..015
				ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Whit,ChTp.Err,ChTp.Whit,ChTp.Whit,ChTp.Err,ChTp.Err,ChTp.Err,
		// 016..031
				ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,ChTp.Err,
		// 032..047   ' ' ! " # $ % & ' ( ) * + , - . /
				ChTp.Whit,ChTp.Oper,ChTp.Dblq,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Sglq,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Decp,ChTp.Frsl,
		// 048..063   0..9 : ; < = > ?
				ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Dgt,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,
		// 064..079   @ A..O
				ChTp.Oper,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,
		// 080..095   P..Z [ \ ] ^ _
				ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Idnt,
		// 096..111   ` a..o
				ChTp.Oper,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,
		// 112..127   p..z { | } ~ DEL
				ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Idnt,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Oper,ChTp.Err,
		// 128..143
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 144..159
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 160..175
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 176..191
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 192..207
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 208..223
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 224..239
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,
		// 240..255
				ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt,ChTp.InQt
		};
		#endregion
	}
}
