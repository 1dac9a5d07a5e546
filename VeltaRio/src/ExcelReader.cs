using System.Collections.Generic;
using System.Linq;
using CECommon.Interfaces;
using CECommon.Structures;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace VeltaRio
{
    /// <summary>
    /// Reads the text of Excel workbooks (.xlsx): a page for each sheet, a line for each row.
    /// </summary>
    public class ExcelReader
    {
        /// <summary>
        /// Returns what the patterns found in the file's text and the text as a recognition result.
        /// </summary>
        public (List<IAlternative> alternatives, OcrResult result) SearchRegex(string fileName, List<IExtractionPattern> patterns, Region region, bool ignoreEmptyAlternatives, bool stopOnFirst)
        {
            List<string> pages = new List<string>();
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, false))
            {
                WorkbookPart workbook = document.WorkbookPart;
                foreach (Sheet sheet in workbook.Workbook.Descendants<Sheet>())
                {
                    Worksheet worksheet = ((WorksheetPart)workbook.GetPartById(sheet.Id)).Worksheet;
                    pages.Add(string.Join("\n", worksheet.Descendants<Row>().Select(row => string.Join(" ", row.Elements<Cell>().Select(cell => CellText(cell, workbook))))));
                }
            }
            return WordReader.Search(pages, patterns, region, ignoreEmptyAlternatives, stopOnFirst);
        }

        /// <summary>
        /// A shared string cell holds the index of its text in the workbook's string table.
        /// </summary>
        private static string CellText(Cell cell, WorkbookPart workbook)
        {
            if (cell.DataType?.Value == CellValues.SharedString)
                return workbook.SharedStringTablePart.SharedStringTable.ElementAt(int.Parse(cell.CellValue.Text)).InnerText;
            return cell.InnerText;
        }
    }
}
