/*
 * Checks that negative values keep their sign, both through RPrefs' string number encoding and
 * through registry-backed preferences.
 */
using System;
using System.Text;
using Microsoft.Win32;
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Domain.Tests
{
    public class PrefsTests
    {
        [Fact]
        public void NegativeNumbersReadBackWithTheirSign()
        {
            var sb = new StringBuilder();
            RPrefs.NumberAppend(sb, -5);
            RPrefs.NumberAppend(sb, 7);
            // One idx is shared by both reads, so the first NumberRemove must leave it at the
            // start of the second number.
            int idx = 0;
            Assert.Equal(-5, RPrefs.NumberRemove(sb.ToString(), ref idx));
            Assert.Equal(7, RPrefs.NumberRemove(sb.ToString(), ref idx));

            // A fresh key under CurrentUser keeps runs apart; the finally block deletes the whole
            // tree even if an assert fails.
            string key = @"Software\renlaVioTests" + Guid.NewGuid().ToString("N");
            Registry.CurrentUser.CreateSubKey(key).Close();
            try
            {
                var prefs = new RPrefsReg(key);
                prefs.PrefWriteNumber("Number", -3);
                prefs.PrefWriteDec2("Dec2", -1.5);
                bool ok = false;
                Assert.Equal(-3, prefs.PrefReadNumber("Number", ref ok));
                // Compared to 6 decimal places, not for exact equality.
                Assert.Equal(-1.5, prefs.PrefReadDec2("Dec2", ref ok), 6);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key);
            }
        }
    }
}
