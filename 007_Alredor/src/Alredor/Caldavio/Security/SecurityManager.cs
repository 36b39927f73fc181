using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Alredor.Caldavio.Security
{
    /// <summary>
    /// 패스워드 관리를 위한 Class
    /// </summary>
    public class SecurityManager
    {
        #region Internal Data Members

        private const int MinimumLength = 8;                // 최소 패스워드 글자수
        private const int MinimumLengthWithoutSymbols = 10; // 특수문자 미사용시 최소 패스워드 글자수
        private const int RepeatLimitation = 3;             // 동일한 문자열 사용 제한 글자수
        private const int ConsecutiveLimitation = 3;        // 증감 연속 문자열 사용 제한 글자수
        private const int KeyboardConcecutiveLimitation = 4;// 문자 배열 연속 문자열 사용 제한 글자수
        private const int PatternWordMinimumLength = 2;     // 유사 문자열 제한 최소 글자수

        // 키보드의 특수문자 포함 배열
        private const string KeyboardCharacters = "1234567890-=\\qwertyuiop[]asdfghjkl;'zxcvbnm,./";

        // 키보드의 shift key 적용 배열
        private const string KeyboardShiftCharacters = "!@#$%^&*()_+|QWERTYUIOP{}ASDFGHJKL:\"ZXCVBNM<>?";

        /// <summary>
        /// Filled on the first IsContainBadPassword call and then shared by every caller for the
        /// life of the process.
        /// </summary>
        private static List<string> passwordList = new List<string>();

        #endregion

        /// <summary>
        /// Password Security Level 정의
        /// </summary>
        public enum PasswordStrength
        {
            /// <summary>
            /// HAISManager.CheckPasswordSecurity returns these as integers in declaration order,
            /// Blank = 0 through HighSecurity = 12. Inserting or reordering members changes the
            /// numbers callers receive.
            /// </summary>
            Blank,                      // 비어있는 경우
            LengthUnderEight,           // 8자이하
            NoNumbers,                  // 숫자 없음
            NoLetters,                  // letter 없음
            LengthUnderTenAndNoSymbols, // 10자 이하이면서 특수기호 없음
            NormalSecurity,             // Normal Security
            RepeatedValue,              // 반복 문자열 3연속
            ConsecutiveValue,           // 연속 문자열 3연속
            ConsecutiveKeboard,         // 키보드 배열 4연속
            IterativePatterns,          // 유사문자열 2연속
            NeighboringKeys,            // 키보드 인접 입력(이웃 키)
            ContainBadPassword, // 금지 문자열
            HighSecurity // 좋은 보안 수준
        }

        #region Constructors
        /// <summary>
        /// All members are static; the private constructor keeps the class from being instantiated.
        /// </summary>
        private SecurityManager() { }
        #endregion Constructors

        #region Check Functions
        /// <summary>
        /// PW 규칙성 검사
        /// 2010.06.21 추가
        /// 최소 보안 수준 : normal
        /// PW는 영문-숫자 포함하여 8자 이상
        /// 최고 보안 수준 : High
        /// PW는 영문-숫자로만 구성하고, 10자 이상의 대문자-소문자-숫자의 조합을 포함하도록 설정해서 사용하는 것을 권장
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static PasswordStrength CheckPasswordStrength(string password)
        {
            // The checks run in a fixed order and the first one that fails decides the result. For
            // example, "12345678" gives NoLetters before NoNumbers is tested. HighSecurity needs
            // every check to pass.
            string numberExpression; // 숫자를 포함한 정규식 문자열
            string letterExpression; // 문자를 포함한 정규식 문자열
            string symbolExpression; // 특수문자를 포함한 정규식 문자열

            // set string for check PasswordStrength
            numberExpression = "[0-9]+";
            // Only ASCII letters count, so a password made of non-Latin letters and digits gives
            // NoLetters. Any other character, a space included, matches symbolExpression.
            letterExpression = "[a-zA-Z]+";
            symbolExpression = "[^a-zA-Z0-9]+";

            // 입력된 패스워드가 없으면 
            if (string.IsNullOrEmpty(password))
            {
                return PasswordStrength.Blank;
            }
            // 입력된 패스워드의 길이가 8자 미만이면
            else if (password.Length < MinimumLength)
            {
                return PasswordStrength.LengthUnderEight;
            }
            // 입력된 패스워드의 길이가 8자 미만이 아니면
            else
            {
                // 입력된 패스워드가 문자열을 포함하면 True로 설정
                bool containLetter = Regex.IsMatch(password, letterExpression, RegexOptions.ECMAScript);

                // 입력된 패스워드가 숫자를 포함하면 True로 설정
                bool containNumber = Regex.IsMatch(password, numberExpression, RegexOptions.ECMAScript);

                // 입력된 패스워드가 문자열을 포함하지 않으면
                if (!containLetter)
                {
                    return PasswordStrength.NoLetters;
                }
                // 입력된 패스워드가 문자열을 포함하면
                else
                {
                    // 입력된 패스워드가 숫자를 포함하지 않으면
                    if (!containNumber)
                    {
                        return PasswordStrength.NoNumbers;
                    }
                    // 입력된 패스워드가 숫자를 포함하면
                    else
                    {
                        // 입력된 패스워드가 특수문자를 포함하면 True로 설정
                        bool containSymbol = Regex.IsMatch(password, symbolExpression, RegexOptions.ECMAScript);

                        // 입력된 패스워드의 길이가 10자 미만이고 특수문자를 포함하지 않으면
                        if ((password.Length < MinimumLengthWithoutSymbols) && (!containSymbol))
                        {
                            // Example: "abcd1234" (8 characters, no symbol) stops here, while
                            // "abcd1234!" goes on to the pattern checks.
                            return PasswordStrength.LengthUnderTenAndNoSymbols;
                        }
                        // 입력된 패스워드 중 3글자 이상 반복되는 문자열임
                        else if (IsRepeatedValue(password, RepeatLimitation))
                        {
                            return PasswordStrength.RepeatedValue;
                        }
                        // 입력된 패스워드 중 3글자 이상 연속되는 문자열임
                        else if (IsConsecutiveValue(password, ConsecutiveLimitation))
                        {
                            return PasswordStrength.ConsecutiveValue;
                        }
                        // 입력된 패스워드 중 4글자 이상 키보드 순서와 동일한 문자열임
                        else if (IsConsecutiveKey(password, KeyboardConcecutiveLimitation))
                        {
                            return PasswordStrength.ConsecutiveKeboard;
                        }
                        // 입력된 패스워드 중 2글자 이상 단어가 유사한 문자열임
                        else if (IsIterativeValue(password, PatternWordMinimumLength))
                        {
                            return PasswordStrength.IterativePatterns;
                        }
                        // 입력된 패스워드 중 4글자 이상 키보드 이웃키 입력문자열임
                        else if (IsNeighboringValue(password, KeyboardConcecutiveLimitation))
                        {
                            return PasswordStrength.NeighboringKeys;
                        }
                        // 입력된 패스워드가 사용 금지된 단어를 포함함
                        else if (IsContainBadPassword(password))
                        {
                            return PasswordStrength.ContainBadPassword;
                        }
                        // 위의 검사에 모두 해당하지 않으면
                        // 높은 보안 수준으로 분류한다
                        else
                            return PasswordStrength.HighSecurity;
                    }
                }
            }
        }

        /// <summary>
        /// 입력 문자열에 동일한 단어가 n번 반복되는지 검사
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 비교임</param>
        /// <param name="count">분석 단어 수</param>
        /// <returns>3회 연속된 단어 반복이면 참</returns>
        public static bool IsRepeatedValue(string input, int count)
        {
            int inx, inxr;
            int inputLength = 0;

            // 입력값이 없으면
            if (string.IsNullOrEmpty(input))
                return false;

            // 입력값이 있으면
            inputLength = input.Length;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작으면
            if (inputLength < count)
                return false;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작지 않으면
            for (inx = 0; inx <= (inputLength - count); inx++)
            {
                // True when every character in this window is the same, compared case-sensitively:
                // "aaa" matches and "aAa" does not. With count 1 or less the inner loop never
                // runs, so any input at least count long returns true.
                bool retvalue = true;
                // for문 1회 분석 문자열을 기준값으로 설정
                // 연속된 단어가 선행 단어와 다르면 retvalue를 false로 설정 
                for (inxr = inx; inxr < (inx + count - 1); inxr++)
                {
                    if (!input[inxr].Equals(input[inxr + 1]))
                        retvalue = false;
                }

                // 입력된 문자열에 연속된 단어가 발견되었으면
                if (retvalue == true)
                {
                    return retvalue;
                }
            }

            // 입력된 문자열에 연속된 단어가 없으면
            return false;
        }

        /// <summary>
        /// 입력 문자열에 키보드 배열 상 연속된 문자열이 있는지 검사
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 구분 없이 shift단을 체크함</param>
        /// <param name="count">분석 단어 수</param>
        /// <returns>연속된 문자열 나타나면 참</returns>
        public static bool IsConsecutiveKey(string input, int count)
        {
            // 키보드 배치 문자열
            string virtualKeyboardLowercaseTyperwriter = "`1234567890-=\\ qwertyuiop[] asdfghjkl;' zxcvbnm,./";
            // The reversed copy lets descending runs such as "4321" or "rewq" match as well. The
            // spaces between rows stop a run from wrapping into the next row.
            char[] revCharArr = virtualKeyboardLowercaseTyperwriter.ToArray();
            Array.Reverse(revCharArr);
            string reversedVirtualKeyboardLowercaseTyperwriter = new string(revCharArr);

            // Upper-case letters and shifted symbols are folded to their unshifted keys first, so
            // "QWER" and "!@#$" match like "qwer" and "1234".
            int inx; // 연속된 문자열 분석 for문에서 사용
            int inputLength = 0;  // 입력된 문자열 길이 저장하기

            // 입력값이 없으면
            if (string.IsNullOrEmpty(input))
                return false;

            // 입력한 패스워드에 shift 기호가 있으면 제외한 문자를 재배치
            ChangeShiftValues(ref input);

            // 입력값이 있으면
            inputLength = input.Length;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작으면
            if (inputLength < count)
                return false;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작지 않으면
            for (inx = 0; inx <= (inputLength - count); inx++)
            {
                // for문 1회 분석 문자열을 index문자부터 잘라서
                string sample = input.Substring(inx, count);

                // 외부 배열 문자열에 해당 문자가 포함되어 있으면 결과 값을 true로 반환함
                if ((virtualKeyboardLowercaseTyperwriter.Contains(sample)) || (reversedVirtualKeyboardLowercaseTyperwriter.Contains(sample)))
                {
                    return true;
                }
            }

            // 입력된 문자열에 연속된 단어가 없으면
            return false;
        }

        /// <summary>
        /// 입력 문자열에 n자 이상 연속 증가하는 문자가 있는지 검사
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 비교임</param>
        /// <param name="count">분석 단어 수</param>
        /// <returns>n개의 연속된 문자가 나타나면 참</returns>
        public static bool IsConsecutiveValue(string input, int count)
        {
            int inx, inxr;
            int inputLength = 0;

            // 입력값이 없으면
            if (string.IsNullOrEmpty(input))
                return false;

            // 입력값이 있으면
            inputLength = input.Length;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작으면
            if (inputLength < count)
                return false;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작지 않으면
            for (inx = 0; inx <= (inputLength - count); inx++)
            {
                // Each character must be exactly one code point above the one before it. "abc",
                // "XYZ" and "789" match, while "cba" and "890" do not, because '9' + 1 is ':'.
                bool retvalue = true;
                // for문 1회 분석 문자열을 기준값으로 설정
                for (inxr = inx; inxr < (inx + count - 1); inxr++)
                {
                    // 연속된 단어가 선행 단어보다 1 크지 않으면 retvalue를 false로 설정
                    if (!((Convert.ToInt32(input[inxr]) + 1) == Convert.ToInt32(input[inxr + 1])))
                        retvalue = false;
                }

                // 입력된 문자열에 연속된 단어가 발견되었으면
                if (retvalue == true)
                {
                    return retvalue;
                }
            }

            // 입력된 문자열에 연속된 단어가 없으면
            return false;
        }

        /// <summary>
        /// 입력 문자열에 최소 정규화 글자수 이상 반복되는 단어가 있는지 검사
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 비교임</param>
        /// <param name="minimumLength">최소 정규화 글자수</param>
        /// <returns>유사 단어 2개 이상 발견되면 참</returns>
        public static bool IsIterativeValue(string input, int minimumLength)
        {
            // Looks for a substring, from minimumLength up to half the input length, that occurs
            // twice back to back. "xabab1" is found at length 2, while "abcabc" is found only at
            // length 3. minimumLength doubles as the loop counter.
            int inx;
            int inputLength = 0;

            // 입력값이 없으면
            if (string.IsNullOrEmpty(input))
                return false;

            // 입력값이 있으면
            inputLength = input.Length;

            // 입력된 문자열의 길이가 최소 정규화 글자수 보다 작으면
            if (inputLength < minimumLength)
                return false;

            //정규화 기본 단위 루프 체크
            for (; minimumLength <= (inputLength / 2); minimumLength++)
            {
                //입력 문자열수 체크
                for (inx = 0; inx <= (inputLength - minimumLength); inx++)
                {
                    //정규화 글자수를 분석하고
                    string part = input.Substring(inx, minimumLength);
                    //같은 문자열을 두 번 결합하여
                    part = string.Format("{0}{1}", part, part);

                    //분석되는 문자에 두 배로 합쳐진 문자가 있으면 true 리턴
                    if (input.Contains(part))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 입력 문자열에 키보드의 이웃키(인접키)를 연속입력하는지 체크
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 비교하지 않고 shift단도 체크하지 않음</param>
        /// <param name="count">분석 단어 수</param>
        /// <returns>이웃키가 분석수만큼 연속되어 나타나는 경우 참</returns>
        public static bool IsNeighboringValue(string input, int count)
        {
            int inx, inxr;
            int inputLength = 0;

            // 입력값이 없으면
            if (string.IsNullOrEmpty(input))
                return false;

            // 입력한 패스워드에 shift 기호가 있으면 제외한 문자를 재배치
            ChangeShiftValues(ref input);

            // 입력값이 있으면
            inputLength = input.Length;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작으면
            if (inputLength < count)
                return false;

            // 입력된 문자열의 길이가 분석 단어의 수 보다 작지 않으면
            for (inx = 0; inx <= (inputLength - count); inx++)
            {
                // Each step must go to a key within distance 2 of the previous key on the
                // RowOf/ColumnOf grid. With count 4, "asdf" and "qazx" match, but "aaaa" does not,
                // because a key is never its own neighbour.
                bool retvalue = true;

                // for문 1회 분석 문자열을 기준값으로 설정
                for (inxr = inx; inxr < (inx + count - 1); inxr++)
                {
                    // 연속된 단어가 선행 단어의 이웃 키이 찾을 수 없으면 결과 값을 false로 반환함
                    if (!GetNeighboringKeys(input[inxr]).Contains(input[inxr + 1]))
                    {
                        retvalue = false;
                    }
                }

                // 입력된 문자열에 연속된 단어가 발견되었으면
                if (retvalue == true)
                {
                    return retvalue;
                }
            }

            // 입력된 문자열에 연속된 단어가 없으면
            return false;
        }

        /// <summary>
        /// 입력 문자열에 사용이 금지된 단어가 있는지 체크
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 비교하지 않고 shift단도 체크하지 않음</param>
        /// <returns>참</returns>
        public static bool IsContainBadPassword(string input)
        {
            // The match is a case-insensitive substring test, so "MyPassword1!" is caught. Shifted
            // symbols are not folded, so "p@ssword" is not. input must not be null because IndexOf
            // is called on it.
            if (passwordList.Count == 0) // 사용될 예약어 단어 리스트를 담고 있는 List 확인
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

            //List.Exists 메소드를 이용해 금지 단어가 포함되어있는지 체크 
            if (passwordList.Exists(item => input.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return true;
            }
            // 포함되어 있지 않으면 false
            return false;

        }
        #endregion Password Checking Functions

        #region Etc Functions

        /// <summary>
        /// 키보드 배열에서 특정 문자의 이웃키(인접키)에 입력된 문자가 포함되는지 체크
        /// </summary>
        /// <param name="key">비교 대상이 되는 문자</param>
        /// <returns>이웃이 되는 문자 리스트</returns>
        public static string GetNeighboringKeys(char key)
        {
            // 이웃하는 문자를 저장할 StringBuilder 객체
            StringBuilder result = new StringBuilder();
            // Collects the keys whose grid distance is below 2. Straight neighbours are 1 apart
            // and diagonal ones about 1.414; a key two columns away (distance 2) is left out, and
            // so is the key itself. Example: 's' yields "qweadzxc".
            char keyCompare; // 키보드 배열에서 입력과 비교할 문자열만 저장

            // 입력된 문자를 키보드 배열로 선언된 KeyboardCharacters의 문자열과 비교
            foreach (char c in KeyboardCharacters.ToArray())
            {
                // 키보드 배열 중 현재 문자와 입력된 문자를 비교
                keyCompare = c;

                // 입력된 문자와 키보드 배열 중 현재 문자의 거리를 계산해서 2보다 작으면
                if ((keyCompare != key) && (GetKeyDistance(keyCompare, key) < 2.0))
                {
                    // StringBuilder 객체에 해당 문자를 저장
                    result.Append(keyCompare);
                }
            }

            // 저장한 문자열을 반환
            return result.ToString();
        }

        /// <summary>
        /// 입력된 문자를 KeyboardShiftCharacters에서 검색해서
        /// KeyboardCharacters의 문자열과 같은 위치의 문자로 변경하기
        /// </summary>
        /// <param name="input">입력 문자열. 대소문자 비교하지 않음</param>
        private static void ChangeShiftValues(ref string input)
        {
            // 입력값이 없으면
            if (string.IsNullOrEmpty(input))
                return;

            // 문자를 저장할 StringBuilder 객체
            StringBuilder result = new StringBuilder();
            // KeyboardShiftCharacters must stay aligned position by position with
            // KeyboardCharacters, 46 characters each: '!' maps to '1', 'Q' to 'q' and '|' to '\'.
            // Other characters pass through unchanged. The callers pass their own parameter by
            // ref, so the string their caller holds is not changed.
            char c;

            // 입력 중인 문자를 변수에 저장함
            foreach (char c1 in input)
            {
                c = c1;

                // 입력 중인 문자가 KeyboardShiftCharacters에 있으면
                if (KeyboardShiftCharacters.Contains(c))
                {
                    // KeyboardCharacters의 같은 위치 문자
                    // 예, KeyboardShiftCharacters의 !와 같은 위치의 문자 1이 StringBuilder 객체에 저장하기
                    result.Append(KeyboardCharacters[KeyboardShiftCharacters.IndexOf(c)]);
                }
                // 입력 중인 문자가 키보드 배열과 관계없다면 바꾸지 말고 StringBuilder 객체에 저장하기
                else
                {
                    result.Append(c);
                }
            }

            // 변경된 문자가 적용된 문자열을 반환
            input = result.ToString();
        }

        /// <summary>
        /// 두 문자의 키보드 배열상 거리를 계산하여 반환
        /// </summary>
        /// <param name="key1">첫번째 문자</param>
        /// <param name="key2">두번째 문자</param>
        /// <returns>두 문자 사이의 거리</returns>
        private static double GetKeyDistance(char key1, char key2)
        {
            // Euclidean distance on the row/column grid. Example: 'a' (row 2, col 0) to 'w' (row
            // 1, col 1) is √2 ≈ 1.414.
            return Math.Sqrt(Math.Pow(ColumnOf(key2) - ColumnOf(key1), 2.0) + Math.Pow(RowOf(key2) - RowOf(key1), 2.0));
        }

        /// <summary>
        /// 키보드의 행을 표현하기 위한 배열 문자에 가상의 맵핑값을 부여
        /// </summary>
        /// <param name="key">해당 행으로 연결할 문자</param>
        /// <returns>맵핑값으로 변환된 행에 대한 값. 맵핑값의 범위는 최대 3이며 문자열 길이가 늘어나면 변환 결과가 잘못될 수 있음</returns>
        private static int RowOf(char key)
        {
            // Rows are taken to be 13, 12, 11 and 10 keys long, matching the segments of
            // KeyboardCharacters. Example: 'a' is at index 25; 25−13 = 12, 12−12 = 0, 0−11 < 0, so
            // it is in row 2. A character that is not in the table (index −1) lands in row 0.
            int charLocation = KeyboardCharacters.IndexOf(key);
            int charLength = 13;
            for (int inx = 0; inx < 4; inx++)
            {
                charLocation = charLocation - charLength;
                if (charLocation < 0)
                {
                    return inx;
                }
                charLength--;
            }
            return 0;
        }

        /// <summary>
        /// 키보드의 열을 표현하기 위한 배열 문자에 가상의 맵핑값을 부여
        /// </summary>
        /// <param name="key">해당 열로 연결할 문자</param>
        /// <returns>맵핑값으로 변환된 열에 대한 값. 문자열 길이가 늘어나면 변환 결과가 잘못될 수 있음</returns>
        private static int ColumnOf(char key)
        {
            // This is the same walk as RowOf, but it returns the remainder within the row; for 'a'
            // that is −11 + 11 = 0. A character not in the table gets column −1, so '1' and 'q'
            // count as its neighbours.
            int charLocation = KeyboardCharacters.IndexOf(key);
            int charLength = 13;
            for (int inx = 0; inx < 4; inx++)
            {
                charLocation -= charLength;
                if (charLocation < 0)
                {
                    return charLocation + charLength;
                }
                charLength--;
            }
            return 0;
        }
        #endregion Etc Functions
    }
}
