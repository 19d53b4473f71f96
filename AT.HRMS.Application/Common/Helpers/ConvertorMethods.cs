/*
 * Splits the absolute amount into a whole part and cents, spells the whole part out with recursive
 * scale words, and adds "Minus" for a negative amount. For 1250.5 the whole part is 1250 and the
 * cents are 50; 1250 becomes One Thousand followed by the words for 250.
 */
using System;

namespace AT.HRMS.Common.Helpers
{
    /// <summary>
    /// Writes amounts out in words for the printed vouchers, cheque style: 1250.5 gives
    /// "One Thousand Two Hundred Fifty and 50/100 Only".
    /// </summary>
    public static class ConvertorMethods
    {
        /// <summary>
        /// Indexed directly by values 0 to 19, so every number below 20 must have an entry here.
        /// </summary>
        private static readonly string[] Units =
        {
            "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven",
            "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen"
        };

        /// <summary>
        /// Indexed by the tens digit. Entries 0 and 1 are blank because numbers below 20 never
        /// reach this table.
        /// </summary>
        private static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        public static string ConvertAmountToWords(decimal amount)
        {
            // Casting to long throws OverflowException for amounts beyond the range of long.
            var whole = (long)Math.Truncate(Math.Abs(amount));
            var cents = (int)Math.Round((Math.Abs(amount) - whole) * 100);
            var words = (amount < 0 ? "Minus " : "") + ToWords(whole);
            // The format {cents:00} pads single digits, so 5 cents prints as "05/100"; zero cents
            // drops that part.
            return cents > 0 ? $"{words} and {cents:00}/100 Only" : $"{words} Only";
        }

        private static string ToWords(long number)
        {
            if (number < 20)
            {
                return Units[number];
            }
            if (number < 100)
            {
                return Tens[number / 10] + (number % 10 > 0 ? " " + Units[number % 10] : "");
            }
            // Tries the largest scale first, so 1250 matches Thousand and recurses on 1 and 250.
            foreach (var (size, name) in new[] { (1_000_000_000L, "Billion"), (1_000_000L, "Million"), (1_000L, "Thousand"), (100L, "Hundred") })
            {
                if (number >= size)
                {
                    return ToWords(number / size) + " " + name + (number % size > 0 ? " " + ToWords(number % size) : "");
                }
            }
            return string.Empty;
        }
    }
}
