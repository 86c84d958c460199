/*
 * Holds one regex per kind of input; each is anchored with ^ and $, so the whole string must
 * match, not just a substring.
 */
namespace GameLogic
{
    class InputStringRegexName
    {
        public static readonly string UserName = @"^[A-Za-z0-9_]+$";    //数字，字母或者下划线
        public static readonly string Email = @"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$";   //匹配Email地址

        //[\u4e00-\u9fa5]表示中文
        public static readonly string NickName = @"^[\u4e00-\u9fa5]+$";
        public static readonly string Password = @"^.+$";      //任意

        public static readonly string Number = @"^[0-9]+$";    //数字
    }
}
