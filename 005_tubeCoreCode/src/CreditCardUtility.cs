using System.Linq;
using System.Text.RegularExpressions;

namespace tubeCore.Code
{
    /// <summary>
    /// Checks of a card number typed on the purchase form. Spaces and dashes in the number are
    /// ignored.
    /// </summary>
    public static class CreditCardUtility
    {
        /// <summary>
        /// The card types sold to, named as in CreditCardTypeList.
        /// </summary>
        public enum CardType
        {
            MasterCard,
            Visa,
            Amex,
            Discover
        }

        /// <summary>
        /// True for 12 to 19 digits that pass the Luhn check digit test.
        /// </summary>
        public static bool IsValidNumber(string cardNumber)
        {
            var digits = Digits(cardNumber);
            if (digits == null || digits.Length < 12 || digits.Length > 19)
            {
                return false;
            }

            // From the right, every second digit is doubled (less 9 when over 9); the sum must be a
            // multiple of 10.
            var sum = 0;
            for (var i = 0; i < digits.Length; i++)
            {
                var digit = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1)
                {
                    digit *= 2;
                    if (digit > 9)
                    {
                        digit -= 9;
                    }
                }

                sum += digit;
            }

            return sum % 10 == 0;
        }

        /// <summary>
        /// The card type the number's prefix and length belong to, or null for none of them.
        /// </summary>
        public static CardType? GetCardTypeFromNumber(string cardNumber)
        {
            var digits = Digits(cardNumber);
            if (digits == null)
            {
                return null;
            }

            if (Regex.IsMatch(digits, @"^(5[1-5]\d{2}|222[1-9]|22[3-9]\d|2[3-6]\d{2}|27[01]\d|2720)\d{12}$"))
            {
                return CardType.MasterCard;
            }

            if (Regex.IsMatch(digits, @"^4(\d{12}|\d{15})$"))
            {
                return CardType.Visa;
            }

            if (Regex.IsMatch(digits, @"^3[47]\d{13}$"))
            {
                return CardType.Amex;
            }

            if (Regex.IsMatch(digits, @"^(6011\d{12}|65\d{14}|64[4-9]\d{13})$"))
            {
                return CardType.Discover;
            }

            return null;
        }

        /// <summary>
        /// The number without spaces and dashes, or null when it is empty or holds anything but digits.
        /// </summary>
        private static string Digits(string cardNumber)
        {
            var digits = (cardNumber ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty);
            return digits.Length > 0 && digits.All(c => c >= '0' && c <= '9') ? digits : null;
        }
    }
}
