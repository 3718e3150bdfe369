/*
 * Separator and date-folder styles; None is zero, and Count values are 5, 3, 4, 3.
 */
namespace MELSAVIA.Rig.Output.FileWriters
{
    public enum Separator   { None, Space, Tabulator, Comma, Semicolon, Count }
    public enum YearFolders  { None, TwoDigit, FourDigit, Count };
    public enum MonthFolders { None, Digit, TwoDigit, Name, Count }
    public enum DayFolders   { None, Digit, TwoDigit, Count}
}
