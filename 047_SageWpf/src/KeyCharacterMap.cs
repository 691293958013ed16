/*
 * Maps a WPF key to the one-character string it would type on a US layout, or an empty string when
 * there is none. Letters follow both Shift and Caps Lock. The digit row and punctuation keys
 * follow only Shift, and numeric-keypad and operator keys ignore both. Modifier and lock state are
 * read live from the keyboard when the call is made, not taken from the key event. So the result
 * is only meaningful when called while the key is being handled.
 */
using System;
using System.Windows.Input;

namespace Sage.Wpf
{
    /// <summary>
    /// Contains methods that return the ASCII character corresponding to the specified System.Windows.Input.Key object.
    /// </summary>
    public static class KeyCharacterMap
    {
        /// <summary>
        /// Returns the ASCII character corresponding to the specified key.
        /// </summary>
        ///<param name="key">The key.</param>
        ///<returns>The ASCII character corresponding to the specified key.</returns>
        ///<remarks>An empty string is returned if there is no ASCII character corresponding to the key passed.</remarks>
        public static string GetKeyString(Key key)
        {
            // Shift on its own produces no character. Returning here skips reading the modifier
            // and Caps Lock state.
            if (key == Key.RightShift || key == Key.LeftShift)
                return string.Empty;

            // Keyboard.Modifiers gives the current state, so a call made after Shift is released
            // maps the key as unshifted.
            bool isShiftKeyDown = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            // XOR makes Shift invert Caps Lock. With Caps Lock on and Shift down, true ^ true =
            // false, so Key.A gives "a". With only one of the two active, it gives "A".
            bool isUsingUpperCase = isShiftKeyDown ^ System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Capital);

            switch (key)
            {
                // Digit-row keys look only at Shift, so Caps Lock alone still gives "1" for D1 and
                // only Shift+D1 gives "!".
                case Key.D0:
                    return isShiftKeyDown ? ")" : "0";

                case Key.D1:
                    return isShiftKeyDown ? "!" : "1";

                case Key.D2:
                    return isShiftKeyDown ? "@" : "2";

                case Key.D3:
                    return isShiftKeyDown ? "#" : "3";

                case Key.D4:
                    return isShiftKeyDown ? "$" : "4";

                case Key.D5:
                    return isShiftKeyDown ? "%" : "5";

                case Key.D6:
                    return isShiftKeyDown ? "^" : "6";

                case Key.D7:
                    return isShiftKeyDown ? "&" : "7";

                case Key.D8:
                    return isShiftKeyDown ? "*" : "8";

                case Key.D9:
                    return isShiftKeyDown ? "(" : "9";

                // Keypad digits return the same digit whatever the Shift or Num Lock state.
                case Key.NumPad0:
                    return "0";

                case Key.NumPad1:
                    return "1";

                case Key.NumPad2:
                    return "2";

                case Key.NumPad3:
                    return "3";

                case Key.NumPad4:
                    return "4";

                case Key.NumPad5:
                    return "5";

                case Key.NumPad6:
                    return "6";

                case Key.NumPad7:
                    return "7";

                case Key.NumPad8:
                    return "8";

                case Key.NumPad9:
                    return "9";

                // Only the letter cases use the combined Shift/Caps Lock flag.
                case Key.A:
                    return isUsingUpperCase ? "A" : "a";

                case Key.B:
                    return isUsingUpperCase ? "B" : "b";

                case Key.C:
                    return isUsingUpperCase ? "C" : "c";

                case Key.D:
                    return isUsingUpperCase ? "D" : "d";

                case Key.E:
                    return isUsingUpperCase ? "E" : "e";

                case Key.F:
                    return isUsingUpperCase ? "F" : "f";

                case Key.G:
                    return isUsingUpperCase ? "G" : "g";

                case Key.H:
                    return isUsingUpperCase ? "H" : "h";

                case Key.I:
                    return isUsingUpperCase ? "I" : "i";

                case Key.J:
                    return isUsingUpperCase ? "J" : "j";

                case Key.K:
                    return isUsingUpperCase ? "K" : "k";

                case Key.L:
                    return isUsingUpperCase ? "L" : "l";

                case Key.M:
                    return isUsingUpperCase ? "M" : "m";

                case Key.N:
                    return isUsingUpperCase ? "N" : "n";

                case Key.O:
                    return isUsingUpperCase ? "O" : "o";

                case Key.P:
                    return isUsingUpperCase ? "P" : "p";

                case Key.Q:
                    return isUsingUpperCase ? "Q" : "q";

                case Key.R:
                    return isUsingUpperCase ? "R" : "r";

                case Key.S:
                    return isUsingUpperCase ? "S" : "s";

                case Key.T:
                    return isUsingUpperCase ? "T" : "t";

                case Key.U:
                    return isUsingUpperCase ? "U" : "u";

                case Key.V:
                    return isUsingUpperCase ? "V" : "v";

                case Key.W:
                    return isUsingUpperCase ? "W" : "w";

                case Key.X:
                    return isUsingUpperCase ? "X" : "x";

                case Key.Y:
                    return isUsingUpperCase ? "Y" : "y";

                case Key.Z:
                    return isUsingUpperCase ? "Z" : "z";

                // Keypad operator keys return a fixed symbol with no shifted form.
                case Key.Add:
                    return "+";

                case Key.Decimal:
                    return ".";

                case Key.Divide:
                    return "/";

                case Key.Multiply:
                    return "*";

                case Key.Space:
                    return " ";

                // Oem102 returns a backslash whether or not Shift is held.
                case Key.Oem102:
                    return "\\";

                // OEM punctuation keys return the US-layout pair for each key: the unshifted
                // symbol, or the shifted one when Shift is down.
                case Key.Oem6:
                    return isShiftKeyDown ? "}" : "]";

                case Key.OemComma:
                    return isShiftKeyDown ? "<" : ",";

                case Key.OemMinus:
                    return isShiftKeyDown ? "_" : "-";

                case Key.Oem4:
                    return isShiftKeyDown ? "{" : "[";

                case Key.OemPeriod:
                    return isShiftKeyDown ? ">" : ".";

                case Key.Oem5:
                    return isShiftKeyDown ? "|" : "\\";

                case Key.OemPlus:
                    return isShiftKeyDown ? "+" : "=";

                case Key.Oem2:
                    return isShiftKeyDown ? "?" : "/";

                case Key.Oem7:
                    return isShiftKeyDown ? "\"" : "'";

                case Key.Oem1:
                    return isShiftKeyDown ? ":" : ";";

                case Key.Oem3:
                    return isShiftKeyDown ? "~" : "`";

                // Every key not listed above maps to an empty string, including function,
                // navigation, Enter, Tab and Backspace keys.
                default:
                    return string.Empty;
            }
        }
    }
}
