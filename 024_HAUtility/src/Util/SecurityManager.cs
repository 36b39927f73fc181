using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace HAUtility.Util
{
    /// <summary>
    /// Static-only helper; the private constructor blocks instances.
    /// </summary>
    public class SecurityManager
    {
        public enum PasswordStrength
        {
            Blank = 0,
            LengthUnderEight = 1,
            NoNumbers = 2,
            NoLetters = 3,
            LengthUnderTenAndNoSymbols = 4,
            NormalSecurity = 5,
            RepeatedValue = 6,
            ConsecutiveValue = 7,
            ConsecutiveKeboard = 8,
            IterativePatterns = 9,
            NeighboringKeys = 10,
            ContainBadPassword = 11,
            HighSecurity = 12,
            MaxLengthOver = 13
        }

        /// <summary>
        /// Accepted length is 8 to 32 characters inclusive; MinimumLengthWithoutSymbols raises the
        /// floor to 10 when no symbol is present.
        /// </summary>
        private const int MinimumLength = 8;
        private const int MaximumLength = 32;
        private const int MinimumLengthWithoutSymbols = 10;
        private const int RepeatLimitation = 4;
        private const int ConsecutiveLimitation = 4;
        private const int KeyboardConcecutiveLimitation = 4;
        private const int PatternWordMinimumLength = 2;

        /// <summary>
        /// Rows are laid out 13, 12, 11, 10 keys long; RowOf and ColumnOf depend on exactly these
        /// counts, so adding or removing a key shifts every position after it.
        /// </summary>
        private const string KeyboardCharacters = "1234567890-=\\qwertyuiop[]asdfghjkl;'zxcvbnm,./"; // 키보드에서 첫행 부터 순서대로 key값.
        /// <summary>
        /// Each character must sit at the same index as its unshifted key in KeyboardCharacters,
        /// because ChangeShiftValues maps by index.
        /// </summary>
        private const string KeyboardShiftCharacters = "!@#$%^&*()_+|QWERTYUIOP{}ASDFGHJKL:\"ZXCVBNM<>?"; // Shift가 걸린 상태의 문자열.

        /// <summary>
        /// Filled lazily on first use and shared by all callers; the fill is not locked.
        /// </summary>
        private static List<string> passwordList = new List<string>();

        // 생성자 Private 숨김
        private SecurityManager()
        {
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins, so a password is reported with
        /// only one reason; NormalSecurity and ConsecutiveKeboard are never returned here.
        /// </summary>
        public static HAUtility.Util.SecurityManager.PasswordStrength CheckPasswordStrength(string password)
        {
            string numbersPattern = "[0-9]+"; // 특정문자열 체가 패턴.
            string lettersPattern = "[a-zA-Z]+";// 특정문자열 체가 패턴.
            string symbolsPattern = "[^a-zA-Z0-9]+";// 특정문자열 체가 패턴.

            if (string.IsNullOrEmpty(password))
            {
                return HAUtility.Util.SecurityManager.PasswordStrength.Blank;
            }

            if (password.Length < MinimumLength)
            { 
                return HAUtility.Util.SecurityManager.PasswordStrength.LengthUnderEight; 
            }

            if (password.Length > MaximumLength) 
            {
                return PasswordStrength.MaxLengthOver; // 8~32 까지만 되도록 설정. 하기는 불편하겠지만... 보안 인증절차는 모두 만족해야할 듯...;
            }

            // Symbol means any character other than ASCII letters and digits, so spaces and
            // non-Latin letters also count.
            bool hasSymbols = Regex.IsMatch(password, symbolsPattern, RegexOptions.ECMAScript); // 입력된 문자열(비밀번호)의 특수 문자 ^/() 사용유무.->(NoSympols Check)

            // e.g. "abcd12345" (9 chars, no symbol) fails here, while "abcd1234!" (9 chars) passes
            // on to the next checks.
            if (password.Length < MinimumLengthWithoutSymbols && !hasSymbols)
            {
                return HAUtility.Util.SecurityManager.PasswordStrength.LengthUnderTenAndNoSymbols;
            }

            bool hasNumbers = Regex.IsMatch(password, numbersPattern, RegexOptions.ECMAScript); // 입력된 문자열(비밀번호)의 숫자 사용 유무->( NumbersCheck)
            bool hasLetters = Regex.IsMatch(password, lettersPattern, RegexOptions.ECMAScript); // 입력된 문자열(비밀번호)의 알파벳 사용 유무->(Letters Check)

            // Letters are checked before numbers, so a symbols-only password reports NoLetters.
            if (!hasLetters)
            {
                return PasswordStrength.NoLetters; // 숫자/기호만 입력됬을때 표시되는 현상을 방지.
            }
            if (!hasNumbers)
            {
                return PasswordStrength.NoNumbers;  // 문자/기호만 입력됬을떄 표시되는 현상을 방지.
            }
            if (IsRepeatedValue(password, RepeatLimitation)) // 반복되는 값이 4개라면....계속 같은 값 ("aaaa, 1111, !!!!?")
            { 
                return HAUtility.Util.SecurityManager.PasswordStrength.RepeatedValue;
            }
            
            // Uses character codes, not keyboard layout: "abcd" and "dcba" both match, and so does
            // "9:;<" because those codes are consecutive.
            if (IsConsecutiveValue(password, ConsecutiveLimitation)) // 연속된 4개 이상의 값을 ex)"1234, abcd, zyxw" 이렇게 사용하면, 보안에서 방어 불가... 
            {
                return HAUtility.Util.SecurityManager.PasswordStrength.ConsecutiveValue;
            }

            if (IsIterativeValue(password, PatternWordMinimumLength))
            {
                return HAUtility.Util.SecurityManager.PasswordStrength.IterativePatterns;
            }

            // Keyboard adjacency is checked only after the code-sequence checks have passed.
            if (IsNeighboringValue(password, KeyboardConcecutiveLimitation))
            {
                return HAUtility.Util.SecurityManager.PasswordStrength.NeighboringKeys;
            }

            if (IsContainBadPassword(password))
            {
                return HAUtility.Util.SecurityManager.PasswordStrength.ContainBadPassword;
            }
        
            return HAUtility.Util.SecurityManager.PasswordStrength.HighSecurity;
        }

        /// <summary>
        /// Repeated character (aaaa, 1111)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool IsRepeatedValue(string input, int count)
        {
            int i, j; // 메소드안에 있으므로, 스코프.
            int length = 0;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            length = input.Length; // 최초 1회만 체크. 이유는 매번 체크하면 input.Length 수행하면서 성능저하.
            if (length < count)
            {
                return false;
            }

            // Every window of count characters is tested; one window with all neighbours equal is
            // enough.
            for (i = 0; i <= (length - count); i++)
            {
                bool isPattern = true; // 매번 값을 설정해줘야 함. 
                for (j = i; j < i + count - 1; j++)
                {
                    if (!input[j].Equals(input[j + 1]))
                    {
                        isPattern = false;
                    }
                }

                if (isPattern)
                {
                    return isPattern;
                }
            }

            return false;
        }

        /// <summary>
        /// Sequences of keyboard character (qwer, gfdsa, 1234, Asdf...)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool IsConsecutiveKey(string input, int count)
        {
            string keys = "`1234567890-=\\ qwertyuiop[] asdfghjkl;' zxcvbnm,./"; // 전체 키배열
            char[] cArray = keys.ToArray();
            Array.Reverse(cArray);
            string reversedKeys = new string(cArray); //(역순으로 입력받은 원본키배열)

            int i;
            int length = 0;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            // Shifted characters are folded to their base keys first, so "QWER" and "!@#$" are
            // matched like "qwer" and "1234". Uppercase letters only fold because they appear in
            // KeyboardShiftCharacters.
            ChangeShiftValues(ref input);
            length = input.Length;
            if (length < count)
            {
                return false;
            }

            for (i = 0; i <= (length - count); i++)
            {
                string sample = input.Substring(i, count);

                if (keys.Contains(sample) || reversedKeys.Contains(sample))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sequences of unicode character (abcd, 1234)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool IsConsecutiveValue(string input, int count)
        {
            int i, j;
            int length = 0;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            length = input.Length;
            if (length < count)
            {
                return false;
            }

            for (i = 0; i <= (length - count); i++)
            {
                bool isPattern = true; //매번 초기화 해줌.
                for (j = i; j < i + count - 1; j++)
                {
                    if ((Convert.ToInt32(input[j]) + 1) != Convert.ToInt32(input[j + 1]))
                    {
                        isPattern = false;
                    }
                }

                if (isPattern)
                {
                    return isPattern;
                }
            }

            for (i = (length - count); i >= 0; i--)
            {
                bool isPattern = true;
                for (j = i; j < i + count - 1; j++)
                {
                    // Descending check: each code must be one less than the one before it.
                    if ((Convert.ToInt32(input[j]) - 1) != Convert.ToInt32(input[j + 1]))
                    {
                        isPattern = false;
                    }
                }

                if (isPattern)
                {
                    return isPattern;
                }
            }

            return false;
        }

        /// <summary>
        /// Repeated word(="aaa", "AdminAdmin", "1234 1234")
        /// </summary>
        /// <param name="input"></param>
        /// <param name="minimumLength"></param>
        /// <returns></returns>
        public static bool IsIterativeValue(string input, int minimumLength) 
        {
            int i;
            int length = 0; // used lowest range for speed

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            length = input.Length; // 최초 한번만 체크.
            if (length < minimumLength)
            {
                return false;
            }

            // The loop variable j is fixed at length/2 while minimumLength is the value that
            // grows, so minimumLength is the substring length being tested.
            for (int j = length / 2; j >= minimumLength; minimumLength++) // minimumLength : 2 부터 시작한다. 1자리는 분해의 의미가 없으므로, 
            {
                for (i = 0; i <= (length - minimumLength); i++)
                {
                    string sample = input.Substring(i, minimumLength);
                    sample = string.Format("{0}{1}", sample, sample); // Iterative pattern always having 'iterative prattern'
                    if (input.Contains(sample))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Neighborhood of the letters(="qwer", "1235")
        /// </summary>
        /// <param name="input"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static bool IsNeighboringValue(string input, int count)
        {
            int i, j;
            int length = 0;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            ChangeShiftValues(ref input);
            length = input.Length;
            if (length < count)
            {
                return false;
            }

            for (i = 0; i <= (length - count); i++) // input을 각각의 문자/숫자/기호로 분리한 문자열의 수만큼 반복하며 체크.
            {
                bool isNeighboring = true; // 매번 초기화하여 값을 설정해 정리해줌.
                for (j = i; j < (i + count - 1); j++)
                {
                    // A character not in KeyboardCharacters, such as a space, gets an unreliable
                    // neighbour set from the distance helpers.
                    if (!GetNeighboringKeys(input[j]).Contains(input[j + 1])) // 선택된 문자에 근접한 문자리스트를 추출하여 문자가 붙어있는지 확인.
                    {
                        isNeighboring = false;
                    }
                }

                if (isNeighboring)
                {
                    return isNeighboring;
                }
            }

            return false;
        }

        /// <summary>
        /// 1차 비밀번호(DB에서 가져온 값이 아닌, 코드에서 기본으로 가지고 있는 부분.), 비밀번호의 경우는 Table 구조에 담고, Remote상에서 받는 방식으로 수정하는 것이 더 좋을것 같음.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsContainBadPassword(string input)
        {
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

            if (passwordList.Exists(item => input.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0)) 
            { 
                return true;  
            }

            return false;
        }

        /// <summary>
        /// 해당 문자/숫자/기호 와 연결된 문자/숫자/기호의 배열을 얻어옴.-키보드 상의 X,Y의 배열의 원리
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetNeighboringKeys(char key)
        {
            StringBuilder neighboringKeys = new StringBuilder();
            foreach (char c in KeyboardCharacters.ToArray())
            {
                if (c != key && GetKeyDistance(c, key) < 2.0)
                {
                    neighboringKeys.Append(c);
                }
            }

            return neighboringKeys.ToString();
        }

        /// <summary>
        /// 들어온 값(input)변수를 계산에 알맞는 형태(B->b, F->f)로 변경해줌.
        /// </summary>
        /// <param name="input"></param>
        private static void ChangeShiftValues(ref string input)
        {
            if (string.IsNullOrEmpty(input)) // 입력된 문자열이 빈 문자라면 바로 스킵함.
            {
                return;
            }

            StringBuilder output = new StringBuilder(); 
            foreach (char c in input)
            {
                if (KeyboardShiftCharacters.Contains(c)) // Shift값이 포함된 키과(특수문자/문자/숫자/) Shift 받아온 출력문자열(KeyboardShiftCharacters)의 IndexOf값을 이용해 추출함.->(NeighboringKeys Check) ->"!" 추출..
                {
                    output.Append(KeyboardCharacters[KeyboardShiftCharacters.IndexOf(c)]); // Shift+키 조합된 문자,-> 추출된 출력문자 해당키를 추출하여, 전체배열 중 항 번호의 index값을 알아냄 -> 해당 위치의 문자를 출력..ㅡㅡ;
                }
                else
                {
                    output.Append(c);
                }
            }

            input = output.ToString(); // 다시 input값을 stirng형으로 변환...
        }
      
        #region Calculation Methods
        /// <summary>
        /// Get key distance
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <returns></returns>
        private static double GetKeyDistance(char key1, char key2)
        {
            // 중학교 수학시간에 배운....피타고라스의 법칙....
            return Math.Sqrt(Math.Pow((ColumnOf(key2) - ColumnOf(key1)), 2.0) + Math.Pow((RowOf(key2) - RowOf(key1)), 2.0));
        }

        /// <summary>
        /// Get row of the keyboard
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static int RowOf(char key)
        {
            // For an index inside KeyboardCharacters, returns row 0 for 0-12, 1 for 13-24, 2 for
            // 25-35 and 3 for 36-45.
            int i;
            int index = KeyboardCharacters.IndexOf(key);
            // Starting at 13 and shrinking by one each row gives the 13/12/11/10 row lengths.
            int length = 13;
            for (i = 0; i < 4; i++)
            {
                index -= length;
                if (index < 0)
                {
                    return i;
                }

                length--;
            }

            return 0;
        }

        /// <summary>
        /// Get column of the keyboard
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static int ColumnOf(char key)
        {
            int i;
            int index = KeyboardCharacters.IndexOf(key);
            int length = 13;
            for (i = 0; i < 4; i++)
            {
                index -= length;
                if (index < 0)
                {
                    // Index within its row: 'a' is at index 25, row 2, so its column is 0.
                    return index + length;
                }

                length--;
            }

            return 0;
        }
        #endregion

    }
}
