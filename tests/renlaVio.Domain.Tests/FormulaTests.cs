/*
 * Tests the formula engine: RFmla parses text against an RFmlaFactoryRVar, which also resolves
 * nouns, and evaluates into an RVar that is read as a double, boolean or string. Parse failures
 * are reported through RError as a flag, a description and a column. Further tests check that the
 * token and text stream classes read and write numbers and dates the same way under a culture that
 * uses a decimal comma.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Domain.Tests
{
    public class FormulaTests
    {
        /// <summary>
        /// Each call builds a new factory, so a noun added in one test does not reach another.
        /// </summary>
        private static RFmlaFactoryRVar NewFactory() => new RFmlaFactoryRVar("$", "_");

        /// <summary>
        /// A failed parse fails the test with the parser's own description. A successful parse is
        /// evaluated into a new RVar.
        /// </summary>
        private static RVar Eval(string text, RFmlaFactoryRVar factory = null)
        {
            var fmla = new RFmla(factory ?? NewFactory());
            var err = new RError();
            Assert.True(fmla.Parse(text, err), err.Description);
            var result = new RVar();
            fmla.Evaluate(result);
            return result;
        }

        /// <summary>
        /// The left-to-right cases: (10-2)-3 gives 5, where grouping from the right would give 11;
        /// (8/2)/2 gives 2, not 8.
        /// </summary>
        [Theory]
        [InlineData("2*3+4", 10)]
        [InlineData("10-2-3", 5)]
        [InlineData("8/2/2", 2)]
        [InlineData("2+3*4", 14)]
        public void BinaryOperatorsKeepPrecedenceAndLeftAssociativity(string text, double expected)
        {
            Assert.Equal(expected, Eval(text).GetDouble());
        }

        [Fact]
        public void ComparisonAndFunctionCallEvaluate()
        {
            Assert.True(Eval("2+2 = 4").GetBoolean());
            Assert.Equal(3.0, Eval("Round(2.6, 0)").GetDouble());
        }

        [Fact]
        public void QuotedTextIsTheTextBetweenTheQuotes()
        {
            Assert.Equal("abc", Eval("\"abc\"").GetString());
            // Mid counts from 1: starting at position 2 and taking 3 characters gives "ell".
            // Single and double quotes both delimit text.
            Assert.Equal("ell", Eval("Mid('Hello', 2, 3)").GetString());
        }

        /// <summary>
        /// For example, "#,##0.00" applied to 1234.5 adds a thousands separator and pads to two
        /// decimals: "1,234.50".
        /// </summary>
        [Theory]
        [InlineData("#,##0.00", "1234.5", "1,234.50")]
        [InlineData("0.00", "3.14159", "3.14")]
        [InlineData("$#,##0.00", "12345.6", "$12,345.60")]
        public void FmtNumFormatsToThePlaceholders(string format, string value, string expected)
        {
            Assert.Equal(expected, Eval($"FmtNum(\"{format}\", {value})").GetString());
        }

        /// <summary>
        /// Mid('abcdef', 3, 5) asks for more characters than remain and gets only the four there.
        /// Cos(720) gives 1, so the argument is read as degrees.
        /// </summary>
        [Theory]
        [InlineData("Clean('a,b', 'C')", "ab")]
        [InlineData("Mid('abcdef', 3, 5)", "cdef")]
        [InlineData("Mid('', 2)", "")]
        [InlineData("Cos(720)", "1")]
        [InlineData("5^0", "1")]
        public void FunctionsAndOperatorsGiveTheirValue(string text, string expected)
        {
            Assert.Equal(expected, Eval(text).GetString());
        }

        [Fact]
        public void TodayWithEmptyParenthesesParses()
        {
            Assert.Equal(DateTime.Now.Year, Eval("Year(Today())").GetDouble());
        }

        [Fact]
        public void DecimalPointReadsAndWritesTheSameUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a decimal comma, so parsing or writing that followed the current culture
            // would break these values.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(3.0, Eval("1.5*2").GetDouble());
                // The trailing "f" is ignored when the token is read as a double.
                Assert.Equal(2.5, new RTxtTok { Text = "2.5f" }.DoubleGet());
                string file = Path.GetTempFileName();
                var output = new RStrmTxtOut();
                output.Open(file);
                output.WriteDouble("Price", 12.5, 2);
                // The 500 milliseconds check that fractions of a second survive the round trip.
                output.WriteDateTime("When", new DateTime(1970, 1, 1, 0, 1, 30, 500));
                output.Close();
                var input = new RStrmTxtIn();
                input.Open(file);
                // Values are read back in the order they were written, with MoveNext called before
                // each read.
                Assert.True(input.MoveNext());
                Assert.Equal(12.5, input.ReadDouble());
                Assert.True(input.MoveNext());
                Assert.Equal(new DateTime(1970, 1, 1, 0, 1, 30, 500), input.ReadDateTime());
                input.Close();
                File.Delete(file);
            }
            finally
            {
                // The culture is restored so tests that run on this thread afterwards see the
                // original.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NounsResolveThroughTheFactory()
        {
            var factory = NewFactory();
            var width = new RVar();
            width.SetDouble(4);
            // Width is registered as 4, so Width*3 evaluates to 12.
            factory.NounAdd("Width", width);
            Assert.Equal(12.0, Eval("Width*3", factory).GetDouble());
        }

        [Fact]
        public void SyntaxErrorFailsTheParseAndLeavesNoTokens()
        {
            var fmla = new RFmla(NewFactory());
            var err = new RError();
            // The closing parenthesis is missing, so the parse fails with the critical flag set
            // and leaves no token at index 0.
            Assert.False(fmla.Parse("(2+3", err));
            Assert.Equal(RError.Flag.Critical, err.Flags & RError.Flag.Critical);
            Assert.False(string.IsNullOrEmpty(err.Description));
            Assert.Null(fmla.TokGet(0));
        }

        [Fact]
        public async Task CharacterOutsidePrintableAsciiFailsTheParseAsInvalid()
        {
            var fmla = new RFmla(NewFactory());
            var err = new RError();
            // The parse runs with a 5-second limit, so a hang fails the test instead of blocking
            // the run. The é is in column 3, counting from 1.
            var parse = Task.Run(() => fmla.Parse("2+\u00e9", err));
            Assert.Same(parse, await Task.WhenAny(parse, Task.Delay(5000)));
            Assert.False(await parse);
            Assert.Equal("Invalid character", err.Description);
            Assert.Equal("Col 3", err.Position);
        }

        [Fact]
        public void UnclosedParenthesisAfterFalseIsReportedJustAfterTheLiteral()
        {
            var err = new RError();
            Assert.False(new RFmla(NewFactory()).Parse("(FALSE", err));
            Assert.Equal("Unclosed parenthesis", err.Description);
            // "(FALSE" is six characters long, so column 7 is the position just after the literal.
            Assert.Equal("Col 7", err.Position);
        }
    }
}
