// The start: does the web pages' part, which is not in this project. It signs USER in, calls one
// procedure with its arguments and prints what comes back.
//   dotnet run --project app -- USER PROCEDURE ARGS...
using System;
using System.Globalization;
using System.IO;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using GeneXus.Utils;
using Microsoft.Data.Sqlite;

namespace GeneXus.Start
{
   public static class Program
   {
      public static int Main( string[] args )
      {
         // The user and the procedure name are both required; exit code 2 marks a usage error, the
         // same code as an unknown procedure name below.
         if ( args.Length < 2 )
         {
            Console.Error.WriteLine("usage: USER PROCEDURE ARGS...");
            return 2;
         }
         GxContext context = new GxContext();
         // GxContext.GetDataStore gives null for a name it does not hold, so the stores must be
         // loaded before the next line reads the Default store's DataSource.
         DataStoreUtil.LoadDataStores(context);
         string dataSource = ((GxDataStore)context.GetDataStore("Default")).DataSource;
         // The schema is only created for a missing file; an existing file is used as it is,
         // whatever tables it has.
         if ( ! File.Exists(dataSource) )
         {
            CreateDatabase(dataSource);
         }
         // The user is stored under SES_CODIGO_USUARIO in the context's session before any
         // procedure is constructed, so every procedure sees it.
         context.GetSession().Set("SES_CODIGO_USUARIO", args[0]);
         // With exactly two arguments, a is empty. A missing argument throws
         // IndexOutOfRangeException: "USER pract_excel_tareas X" gives a of length 1, so a[1]
         // fails.
         string[] a = args[2..];
         string filename, message;
         try
         {
            switch ( args[1] )
            {
               case "pract_excel_actividades":
                  new pract_excel_actividades(context).execute(a[0], a[1], Date(a[2]), Date(a[3]), out filename, out message);
                  break;
               case "pract_excel_tareas":
                  new pract_excel_tareas(context).execute(a[0], a[1], Date(a[2]), Date(a[3]), out filename, out message);
                  break;
               case "pract_excel_tiempo_empleado":
                  new pract_excel_tiempo_empleado(context).execute(a[0], Date(a[1]), Date(a[2]), out filename, out message);
                  break;
               case "pract_excel_tiempo_faltante":
                  new pract_excel_tiempo_faltante(context).execute(a[0], Date(a[1]), Date(a[2]), out filename, out message);
                  break;
               // This case, prc_seg_guarda_file and pract_guardar_auditoria return from inside the
               // try, and the finally still closes the connections.
               case "prc_listartrabajadores":
                  GxSimpleCollection<string> codes = new GxSimpleCollection<string>();
                  new prc_listartrabajadores(context).execute(a[0], ref codes);
                  codes.ForEach(Console.WriteLine);
                  return 0;
               case "prc_seg_guarda_file":
                  new prc_seg_guarda_file(context).execute(a[0], a[1]);
                  Console.WriteLine("Gx_err: " + context.Gx_err);
                  return 0;
               case "pract_guardar_auditoria":
                  new pract_guardar_auditoria(context).execute(a[0], a[1], a[2], a[3], a[4]);
                  Console.WriteLine("Gx_err: " + context.Gx_err);
                  return 0;
               default:
                  Console.Error.WriteLine("unknown procedure: " + args[1]);
                  return 2;
            }
         }
         finally
         {
            // This runs on every path out of the try: a normal break, an early return or an
            // exception from the procedure.
            context.CloseConnections();
         }
         // Only the four export cases reach here; they are the only cases that assign filename and
         // message, because every other case returns.
         Console.WriteLine("Filename: " + filename);
         Console.WriteLine("ErrorMessage: " + message);
         return 0;
      }

      // Makes the SQLite file with the tables of db/schema.sql.
      public static void CreateDatabase( string dataSource )
      {
         using SqliteConnection connection = new SqliteConnection("Data Source=" + dataSource + ";Pooling=False");
         // With Pooling=False, disposing the connection really closes it, so no pooled connection
         // keeps the new file open afterwards.
         connection.Open();
         using SqliteCommand command = connection.CreateCommand();
         // The script is read from the application's output folder, not from db/. ExecuteNonQuery
         // runs all of its statements in one call.
         command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
         command.ExecuteNonQuery();
      }

      // yyyy-MM-dd; an empty argument is the empty date.
      static DateTime Date( string text )
      {
         // For example, "2026-03-01" gives 1 March 2026 at midnight. Any other shape, such as
         // "01/03/2026", throws FormatException.
         return text == "" ? DateTime.MinValue : DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
      }
   }
}
