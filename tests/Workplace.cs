/*
 * Gives each test a new temporary folder as its working directory and points GX_DATASOURCE at an
 * SQLite file inside it, optionally building the schema through Program.CreateDatabase. Exec and
 * Rows open their own unpooled connections to seed or read that file directly. Context, Sheet and
 * Date are stateless helpers for signing in, reading generated workbooks and parsing stored times.
 * Dispose leaves the folder and deletes it with everything in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ClosedXML.Excel;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Start;
using Microsoft.Data.Sqlite;
using Xunit;

// Each test changes the working folder and GX_DATASOURCE, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GeneXus.Programs.Tests
{
   // A new working folder with FORMATOS/ and a database made by the start from db/schema.sql.
   public sealed class Workplace : IDisposable
   {
      /// <summary>
      /// The "N" format gives 32 hex digits without dashes, so every instance gets its own folder
      /// name.
      /// </summary>
      public readonly string Folder = Path.Combine(Path.GetTempPath(), "gx-" + Guid.NewGuid().ToString("N"));
      public string DataSource => Path.Combine(Folder, "afdata.db");

      /// <summary>
      /// Passing schema false leaves the database file for whatever runs first to create, as
      /// StartTests relies on.
      /// </summary>
      public Workplace( bool formatos = true, bool schema = true )
      {
         Directory.CreateDirectory(Folder);
         if ( formatos )
         {
            Directory.CreateDirectory(Path.Combine(Folder, "FORMATOS"));
         }
         // After this call, relative paths such as FORMATOS resolve inside the new folder.
         Directory.SetCurrentDirectory(Folder);
         Environment.SetEnvironmentVariable("GX_DATASOURCE", DataSource);
         if ( schema )
         {
            Program.CreateDatabase(DataSource);
         }
      }

      SqliteConnection Open( )
      {
         // Pooling is off so that disposing the connection releases the file, which lets Dispose
         // delete the folder.
         SqliteConnection connection = new SqliteConnection("Data Source=" + DataSource + ";Pooling=False");
         connection.Open();
         return connection;
      }

      public void Exec( string sql )
      {
         using SqliteConnection connection = Open();
         using SqliteCommand command = connection.CreateCommand();
         command.CommandText = sql;
         command.ExecuteNonQuery();
      }

      /// <summary>
      /// Returns each row as an object array in select-list order, or an empty list when the query
      /// matches nothing.
      /// </summary>
      public List<object[]> Rows( string sql )
      {
         using SqliteConnection connection = Open();
         using SqliteCommand command = connection.CreateCommand();
         command.CommandText = sql;
         using SqliteDataReader reader = command.ExecuteReader();
         List<object[]> rows = new List<object[]>();
         while ( reader.Read() )
         {
            object[] row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
         }
         return rows;
      }

      // A context with USER signed in, as the sign-in page leaves it.
      public static GxContext Context( string user )
      {
         GxContext context = new GxContext();
         DataStoreUtil.LoadDataStores(context);
         // The user code goes under the SES_CODIGO_USUARIO session key, after the data stores have
         // been loaded into the context.
         context.GetSession().Set("SES_CODIGO_USUARIO", user);
         return context;
      }

      // The cells of a workbook's first sheet as text, dates as dd/MM/yyyy, "" where empty.
      public static Func<int, int, string> Sheet( string filename )
      {
         using XLWorkbook workbook = new XLWorkbook(filename);
         IXLWorksheet sheet = workbook.Worksheet(1);
         Dictionary<(int, int), string> cells = new Dictionary<(int, int), string>();
         foreach ( IXLCell cell in sheet.CellsUsed() )
         {
            // Formats with the invariant culture: a date of 2 March 2026 becomes "02/03/2026", and
            // the number 7.5 becomes "7.5".
            cells[(cell.Address.RowNumber, cell.Address.ColumnNumber)] = cell.DataType switch {
               XLDataType.DateTime => cell.GetDateTime().ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
               XLDataType.Number => cell.GetDouble().ToString(CultureInfo.InvariantCulture),
               _ => cell.GetText()
            };
         }
         // The lambda captures only the dictionary, so lookups still work after the workbook is
         // disposed; unused cells return "".
         return (row, column) => cells.TryGetValue((row, column), out string text) ? text : "";
      }

      public static DateTime Date( string text )
      {
         // Empty text gives DateTime.MinValue, so a missing time fails a range assertion instead
         // of throwing a parse error.
         return text == "" ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture);
      }

      public void Dispose( )
      {
         // The process must step out of the folder before it can delete it, since the working
         // directory lies inside.
         Directory.SetCurrentDirectory(Path.GetTempPath());
         Directory.Delete(Folder, true);
      }
   }
}
