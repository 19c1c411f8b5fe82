/*
 * Holds static string helpers that swap lookalike Persian and Arabic letters in either direction
 * and turn Persian digits into ASCII digits.
 */
namespace LorviVan.Extensions
{
    public static class LanguageConvertor
    {
        /// <summary>
        /// Extension method that replaces Persian yeh and keheh with Arabic yeh and kaf, so "کی"
        /// becomes "كي". A null or empty input is returned unchanged.
        /// </summary>
        public static string ArabicConvertor(this string str)
        {
            try
            {
                return string.IsNullOrEmpty(str) ? str : str.Replace("ی", "ي").Replace("ک", "ك");
            }
            catch (Exception)
            {
                return str;
            }
        }
        /// <summary>
        /// Does the reverse swap of ArabicConvertor, and is not an extension method. A null input
        /// gives null through the null-conditional call.
        /// </summary>
        public static string PersianConvertor(string str)
        {
            try
            {
                return str?.Replace("ي", "ی").Replace("ك", "ک");
            }
            catch
            {
                return str;
            }
        }
        /// <summary>
        /// Maps the ten Persian digits to ASCII, so "۱۴۰۲" becomes "1402". A null argument throws,
        /// since there is no null check.
        /// </summary>
        public static string ChangeCharacter(string str)
        {
            return str.Replace("۱", "1")
                      .Replace("۲", "2")
                      .Replace("۳", "3")
                      .Replace("۴", "4")
                      .Replace("۵", "5")
                      .Replace("۶", "6")
                      .Replace("۷", "7")
                      .Replace("۸", "8")
                      .Replace("۹", "9")
                      .Replace("۰", "0");
        }
    }
}
