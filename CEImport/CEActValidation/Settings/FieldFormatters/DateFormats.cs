namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// Orders of day (DD), month (MM, or MONTH: its name) and year (YYYY, or YY: two digits) a
    /// date formatter reads; the parts may be separated by spaces or . / - ,
    /// </summary>
    public enum DateFormats
    {
        DDMMYYYY,
        MMDDYYYY,
        YYYYMMDD,
        DDMMYY,
        MMDDYY,
        YYMMDD,
        DDMONTHYYYY,
        MONTHDDYYYY
    }
}
