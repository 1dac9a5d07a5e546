using System.Globalization;
using System.Text.RegularExpressions;
using CECommon.Structures;
using VeltaRio.Settings;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A formatter of the Amount kind: reads an amount written with ',' or '.' as decimal sign and
    /// the other (or spaces) between thousands, the last sign followed by one or two digits (three
    /// with AllowThreeDecimals) being the decimal sign; a minus before or after the amount, or
    /// parentheses, make it negative. It writes the amount with OutputDecimalCount decimals after
    /// OutputDecimalSign and no thousands signs. A value that is no amount, or negative without
    /// AllowNegativeAmounts, becomes 0 with DefaultEmptyField and stays as it is otherwise.
    /// </summary>
    [Serializable]
    public class FieldFormatterAmount : FieldFormatterBase
    {
        public bool AllowNegativeAmounts { get; set; }

        public bool AllowThreeDecimals { get; set; }

        public bool DefaultEmptyField { get; set; }

        public int OutputDecimalCount { get; set; } = 2;

        public string OutputDecimalSign { get; set; } = ".";

        public override string Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress)
        {
            string value = result.Value ?? "";
            decimal? amount = Read(value);
            if (amount == null || (amount < 0 && !AllowNegativeAmounts))
            {
                if (!DefaultEmptyField)
                    return value;
                amount = 0;
            }
            NumberFormatInfo format = new NumberFormatInfo { NumberDecimalSeparator = OutputDecimalSign ?? ".", NegativeSign = "-" };
            return Math.Round(amount.Value, OutputDecimalCount, MidpointRounding.AwayFromZero).ToString("F" + OutputDecimalCount, format);
        }

        private decimal? Read(string value)
        {
            string text = Regex.Replace(value, @"\s", "");
            bool negative = false;
            Match sign = Regex.Match(text, @"^\((.*)\)$|^-(.*)$|^(.*)-$");
            if (sign.Success)
            {
                negative = true;
                text = sign.Groups[1].Value + sign.Groups[2].Value + sign.Groups[3].Value;
            }
            if (!Regex.IsMatch(text, @"^\d[\d.,]*$"))
                return null;

            string digits = text;
            Match decimals = Regex.Match(text, @"[.,](\d{1," + (AllowThreeDecimals ? 3 : 2) + @"})$");
            string fraction = "0";
            if (decimals.Success)
            {
                digits = text.Substring(0, decimals.Index);
                fraction = decimals.Groups[1].Value;
            }
            digits = digits.Replace(".", "").Replace(",", "");
            decimal amount = decimal.Parse(digits + "." + fraction, CultureInfo.InvariantCulture);
            return negative ? -amount : amount;
        }
    }
}
