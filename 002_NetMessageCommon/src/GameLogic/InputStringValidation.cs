/*
 * Checks user input against a length cap from InputStringLimitLen, then against one of the regex
 * patterns; the input must pass both.
 */
using System.Text.RegularExpressions;

namespace GameLogic
{
    class InputStringLimitLen
    {
        public static readonly int UserName = 50;
        public static readonly int Email = 50;
        public static readonly int NickName = 4;
        public static readonly int Password = 50;
        public static readonly int UserId = 11;
        public static readonly int ChatRecordText = 30;
    }

    class InputStringValidation
    {
        public static bool Validate(string regexString, string inputString, int limitLen)
        {
            // Length is checked first, in UTF-16 code units, so overlong input never reaches the
            // regex; a null input throws here.
            if (inputString.Length > limitLen)
            {
                return false;
            }
            Regex regex = new Regex(regexString);
            return regex.IsMatch(inputString);
        }
    }
}
