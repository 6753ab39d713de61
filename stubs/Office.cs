// Stand-in for the GeneXus runtime: the Excel document, handed on to ClosedXML. Errors are not
// thrown: ErrCode and ErrDescription tell of them.
using System;
using System.IO;
using ClosedXML.Excel;
using GeneXus.Application;

namespace GeneXus.Office
{
   public class ExcelDocumentI
   {
      XLWorkbook workbook;
      IXLWorksheet sheet;
      string path;
      internal string DateFormat = "dd/mm/yy";
      internal string TimeFormat = "";

      public short ErrCode { get; private set; }
      public string ErrDescription { get; private set; } = "";

      // The file is read when it exists and made anew when it does not; its folder must exist.
      public void Open( string fileName )
      {
         try
         {
            path = Path.GetFullPath(fileName);
            if ( ! Directory.Exists(Path.GetDirectoryName(path)) )
            {
               throw new DirectoryNotFoundException("The folder of " + fileName + " does not exist.");
            }
            workbook = File.Exists(path) ? new XLWorkbook(path) : new XLWorkbook();
            sheet = workbook.Worksheets.Count > 0 ? workbook.Worksheet(1) : workbook.AddWorksheet("Hoja1");
            SetError(0, "");
         }
         catch ( Exception e )
         {
            SetError(1, e.Message);
         }
      }

      public void Clear( )
      {
         sheet.Clear();
      }

      public ExcelCells get_Cells( int row, int column, int height, int width )
      {
         return new ExcelCells(this, sheet.Range(row, column, row + height - 1, column + width - 1));
      }

      // Sets the format of the Date cells written after it: a date of 8 digits has a two-digit
      // year, of 10 a four-digit one, day first; a time of day shows only when the value has one.
      public void SetDateFormat( IGxContext context, short dateDigits, short timeLength, short ampm, short dateOrder, string dateSeparator, string timeSeparator, string dateTimeSeparator )
      {
         DateFormat = "dd" + dateSeparator + "mm" + dateSeparator + (dateDigits == 10 ? "yyyy" : "yy");
         TimeFormat = timeLength == 0 ? "" : dateTimeSeparator + "hh" + timeSeparator + "mm" + (timeLength >= 8 ? timeSeparator + "ss" : "");
      }

      public void Save( )
      {
         try
         {
            workbook.SaveAs(path);
         }
         catch ( Exception e )
         {
            SetError(2, e.Message);
         }
      }

      public void Close( )
      {
         workbook?.Dispose();
         workbook = null;
         sheet = null;
      }

      void SetError( short code, string description )
      {
         ErrCode = code;
         ErrDescription = description;
      }
   }

   public class ExcelCells
   {
      readonly ExcelDocumentI document;
      readonly IXLRange range;

      internal ExcelCells( ExcelDocumentI document, IXLRange range )
      {
         this.document = document;
         this.range = range;
      }

      public int Bold
      {
         set { range.Style.Font.Bold = value != 0; }
      }

      public string Text
      {
         set { range.Value = value; }
      }

      public double Number
      {
         set { range.Value = value; }
      }

      // The empty date leaves the cells empty.
      public DateTime Date
      {
         set
         {
            if ( value == DateTime.MinValue )
            {
               range.Value = Blank.Value;
               return;
            }
            range.Value = value;
            range.Style.NumberFormat.Format = document.DateFormat + (value.TimeOfDay == TimeSpan.Zero ? "" : document.TimeFormat);
         }
      }
   }
}
