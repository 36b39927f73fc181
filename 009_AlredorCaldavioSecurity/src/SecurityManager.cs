/*
 * Grades a password by running ordered checks and returning the enum value of the first one that
 * fails, or HighSecurity if all pass. Three helpers scan the text for runs of one repeated
 * character, runs of ascending character codes and a block written twice in a row. A fourth
 * matches the text against a static list that is filled on first use. Separate keyboard helpers
 * place each key of a fixed QWERTY string on a grid of four left-aligned rows and use grid
 * distance to find neighbouring keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Alredor.Caldavio.Security
{
    /// <summary>
    /// 安全性管理
    /// 純物件類別
    /// </summary>
    public class SecurityManager
    {
        /// <summary>
        /// 密碼強度
        /// </summary>
        public enum PasswordStrength
        {
            /// <summary>
            /// The numeric values have gaps (8 and 10 are absent), so code that casts these numbers
            /// must not assume a contiguous range.
            /// </summary>
            Blank = 0,                    //空白
            LengthUnderEight = 1,  //長度少於8位數
            NoNumbers = 2,        //沒有數字
            NoLetters = 3,        //沒有字母
            LengthUnderTenAndNoSymbols = 4,       //英文字母和數字少於10位數且無特殊符號
            NormalSecurity = 5,   //中等安全性
            RepeatedValue = 6,    //重複字母超過4位或以上
            ConsecutiveValue = 7, //連續4個以上字元
            IterativePatterns = 9, //迭代模式
            ContainBadPassword=11, //檢查密碼清單
            HighSecurity=12,        //高安全性
        }

        //最小長度限制
        private const int MinimumLength = 8;
        //最小長度限制（沒有對稱號）
        private const int MinimumLengthWithoutSymbols = 10;
        //重複字母限制
        private const int RepeatLimitation = 4;
        //連續限制
        private const int ConsecutiveLimitation = 4;
        //鍵盤相鄰建字限制
        private const int KeyboardConcecutiveLimitation = 4;
        //迭代模式最短限制
        private const int PatternWordMinimumLength = 2;
        //鍵盤字母
        private const string KeyboardCharacters = @"1234567890-=\qwertyuiop[]asdfghjkl;'zxcvbnm,./";
        //鍵盤字母(Shift模式)
        private const string KeyboardShiftCharacters = @"!@#$%^&*()_+|QWERTYUIOP{}ASDFGHJKL:""ZXCVBNM<>?";

        //SecurityManager建構子宣告為private
        //不能從任何其他類別實體化
        //只能使用static成員
        private SecurityManager() { }

        //密碼檢查表
        static List<string> passwordList = new List<string>();

        //檢查密碼安全性
        public static PasswordStrength CheckPasswordStrength(string password)
        {
            //數字
            string passwordAnyNumber = @"[0-9]+";
            //字母
            string passwordAnyAlphabetical = @"[a-zA-Z]+";
            //標點符號
            string passwordPunctuationAndSpace = @"[^a-zA-Z0-9]+";

            //空白密碼
            if (string.IsNullOrEmpty(password))
            {
                // Null and empty both give Blank, so every later step can read the string safely.
                return PasswordStrength.Blank;
            }

            //小於最低限制的長度
            if (password.Length < MinimumLength)
            {
                return PasswordStrength.LengthUnderEight;
            }

            // With ECMAScript these classes are ASCII only. Letters are tested before digits, so
            // "12345678" gives NoLetters and "password" gives NoNumbers.
            bool IsAlphabetical = Regex.IsMatch(password, passwordAnyAlphabetical, RegexOptions.ECMAScript);
            bool IsAnyNumber = Regex.IsMatch(password, passwordAnyNumber, RegexOptions.ECMAScript);

            //檢查密碼裡是否有字母
            if (!IsAlphabetical)
            {
                //無字母
                return PasswordStrength.NoLetters;
            }
            //檢查密碼裡是否有數字
            if (!IsAnyNumber)
            {
                //無數字
                return PasswordStrength.NoNumbers;
            }

            //檢查密碼裡是否有特殊符號
            bool IsContainSymbol = Regex.IsMatch(password, passwordPunctuationAndSpace, RegexOptions.ECMAScript);

            //密碼長度少於最低限制(沒有特殊符號)
            if (password.Length < MinimumLengthWithoutSymbols && !IsContainSymbol)
            {
                // Anything other than an ASCII letter or digit counts as a symbol, including
                // spaces and non-ASCII letters. For example "abc123456" (9 characters, no symbol)
                // stops here, while "abc1234!" passes.
                return PasswordStrength.LengthUnderTenAndNoSymbols;
            }

            //檢查重複字母
            if (IsRepeatedValue(password, RepeatLimitation))
            {
                // Each check returns at once, so order decides the result. A password that is both
                // repeated and listed reports RepeatedValue.
                return PasswordStrength.RepeatedValue;
            }

            //檢查連續字母
            if (IsConsecutiveValue(password, ConsecutiveLimitation))
            {
                return PasswordStrength.ConsecutiveValue;
            }

            //檢查迭代模式
            if (IsIterativeValue(password, PatternWordMinimumLength))
            {
                return PasswordStrength.IterativePatterns;
            }

            if (IsContainBadPassword(password))
            {
                return PasswordStrength.ContainBadPassword;
            }

            // Reached only when every earlier check has passed.
            return PasswordStrength.HighSecurity;
        }

        /// <summary>
        /// 重複字母 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool IsRepeatedValue(string input, int count)
        {
        
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            //字母數
            int totalLength = 0;
            int j = 0;

            totalLength = input.Length;

            if (totalLength < count)
            {
                return false;
            }

            // Slides a window of count characters, e.g. for count 4 over "ab1111cd" the window at
            // i=2 is "1111" and returns true.
            for (int i = 0; i <= totalLength - count; i++)
            {
                bool result = true;

                // Compares each adjacent pair in the window. The loop does not stop at a mismatch;
                // it only clears result. With count of 1 or less this loop never runs, so any
                // non-empty input returns true.
                for (j = i; j < i + count - 1; j++)
                {
                    if (!input[j].Equals(input[j + 1]))
                    {
                        result = false;
                    }
                }

                if (result)
                {
                    return result;
                }
           }

            return false;

        }

        /// <summary>
        /// 連續字母
        /// </summary>
        /// <param name="input"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool IsConsecutiveValue(string input, int count)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            //字母數
            int totalLength = 0;
            int j = 0;

            totalLength = input.Length;

            if (totalLength < count)
            {
                return false;
            }

            for (int i = 0; i <= totalLength - count; i++)
            {
                bool result = true;

                for (j = i; j < i + count - 1; j++)
                {
                    // Compares UTF-16 code values, so "abcd" and "6789" match but "dcba" does not.
                    // Runs that cross character classes also count, e.g. "9:;<" is 57, 58, 59, 60.
                    if (!(Convert.ToInt32(input[j]) + 1 == Convert.ToInt32(input[j + 1])))
                    {
                        result = false;
                    }
                }

                if (result)
                {
                    return result;
                }
            }

            return false;
        }

        /// <summary>
        /// 重覆模式
        /// </summary>
        /// <param name="input"></param>
        /// <param name="minimumLength"></param>
        /// <returns></returns>
        public static bool IsIterativeValue(string input, int minimumLength)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            //字母數
            int totalLength = 0;

            totalLength = input.Length;

            if (totalLength < minimumLength)
            {
                return false;
            }

            // Block lengths are tried from minimumLength up to half the input. minimumLength is a
            // local copy and is increased below, which ends the loop.
            int maxLengthNumeric = totalLength / 2;

            while (maxLengthNumeric >= minimumLength)
            {
                for (int i = 0; i <= totalLength - minimumLength; i++)
                {
                    string words = input.Substring(i, minimumLength);

                    // A block is repeated only if it appears twice back to back. For "abcabc12",
                    // length 2 finds nothing, then "abc" becomes "abcabc" and matches. A
                    // minimumLength of 0 matches at once, since the doubled empty string is always
                    // contained.
                    words = string.Format("{0}{1}", words, words);

                    if (input.Contains(words))
                    {
                        return true;
                    }
                }

                minimumLength++;
            }
                
            return false;
        }

        /// <summary>
        /// 檢查密碼清單
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsContainBadPassword(string input)
        {
            // The list is static and shared by all calls. It is filled with 16 entries only while
            // it is empty, so later calls reuse it without adding duplicates.
            if (passwordList.Count == 0)
            {
                passwordList.Add("password");
                passwordList.Add("iloveyou");
                passwordList.Add("monkey");
                passwordList.Add("master");
                passwordList.Add("sunshine");
                passwordList.Add("superman");
                passwordList.Add("ashley");
                passwordList.Add("shadow");
                passwordList.Add("letmein");
                passwordList.Add("trustno1");
                passwordList.Add("bailey");
                passwordList.Add("michael");
                passwordList.Add("dragon");
                passwordList.Add("qazwsx");
                passwordList.Add("baseball");
                passwordList.Add("passw0rd");
            }

            // Matches a substring with case ignored, so "MyPASSWORD99!" is caught by "password". A
            // null input would throw here; CheckPasswordStrength never passes null.
            if (passwordList.Exists((item) => input.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 取得相鄰建字
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetNeighboringKeys(char key)
        {
            // For 's' (row 2, column 1) this returns "qweadzxc": the three keys above, the two
            // beside it and the three below, in string order.
            StringBuilder sb = new StringBuilder();
            char item;
            char[] charList = KeyboardCharacters.ToArray();

            for(int index = 0; index < charList.Length; index++)
            {
                item = charList[index];

                if (item != key)
                {
                    // A distance below 2 keeps the keys directly beside (1) and the diagonal ones
                    // (about 1.414), but drops keys two columns away. The rows are treated as
                    // left-aligned, not staggered.
                    if (GetKeyDistance(item, key) < 2)
                    {
                        sb.Append(item);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 改變Shift的組合建
        /// </summary>
        /// <param name="input"></param>
        static void ChangeShiftValues(ref string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            char item;

            foreach (char c in input)
            {
                // The two key strings line up index for index, so '!' becomes '1', 'Q' becomes 'q'
                // and '"' becomes the single quote.
                if (KeyboardShiftCharacters.Contains(c))
                {
                    sb.Append(KeyboardCharacters[KeyboardShiftCharacters.IndexOf(c)]);
                }
                else
                {
                    sb.Append(c);
                }
            }

            // Replaces the caller's string through ref. Null or empty input is left as it was.
            input = sb.ToString();
        }

        /// <summary>
        /// 取得字母間的距離
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <returns></returns>
        static double GetKeyDistance(char key1, char key2)
        {
            // Euclidean distance on the row/column grid.
            return Math.Sqrt(Math.Pow((double)ColumnOf(key2) - ColumnOf(key1), 2) + Math.Pow((double)RowOf(key2) - RowOf(key1), 2));
        }

        /// <summary>
        /// 取得鍵盤Row
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        static int RowOf(char key)
        {
            // Rows hold 13, 12, 11 and 10 keys. For 'a' (index 25), subtracting 13 leaves 12,
            // subtracting 12 leaves 0, and subtracting 11 goes below zero, so this returns row 2.
            // A character not in the string has index -1 and lands in row 0.
            int index = KeyboardCharacters.IndexOf(key);
            //長度不固定
            int keysInRow = 13;

            for (int keysInRowCount = 0; keysInRowCount < 4; keysInRowCount++)
            {
                index -= keysInRow;

                if (index < 0)
                {
                    return keysInRowCount;
                }

                keysInRow--;
            }

            // The highest index is 45, which falls in row 3, so this is reached only by indexes
            // past the string.
            return 0;
        }

        /// <summary>
        /// 取得鍵盤Column
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        static int ColumnOf(char key)
        {
            // Uses the same subtraction as RowOf, but returns the offset inside the row. 'a' gives
            // -11 + 11 = 0. A character that is not found gives -14 + 13 = -1, so it sits just
            // left of '1'.
            int index = KeyboardCharacters.IndexOf(key);
            //長度不固定
            int keysInRow = 13;

            for (int keysInRowCount = 0; keysInRowCount < 4; keysInRowCount++)
            {
                index -= keysInRow;

                if (index < 0)
                {
                    return (index + keysInRow);
                }

                keysInRow--;
            }

            return 0;
        }
    }
}
