/*
 * Runs Program.Main in-process the way the command line would, passing the user, a program name
 * and that program's arguments, and compares what it prints.
 */
using System;
using System.IO;
using GeneXus.Start;
using Xunit;

namespace GeneXus.Programs.Tests
{
   public class StartTests
   {
      /// <summary>
      /// Swaps Console.Out for a StringWriter and requires exit code 0. The finally block restores
      /// the console even when that assertion fails.
      /// </summary>
      static string Run( params string[] args )
      {
         TextWriter console = Console.Out;
         StringWriter output = new StringWriter();
         Console.SetOut(output);
         try
         {
            Assert.Equal(0, Program.Main(args));
         }
         finally
         {
            Console.SetOut(console);
         }
         return output.ToString();
      }

      [Fact]
      public void Start_makes_the_database_signs_the_user_in_and_prints_the_results( )
      {
         using Workplace place = new Workplace(schema: false);

         // With schema off, this first run must create the database file itself, and it prints
         // nothing because no workers exist yet.
         Assert.Equal("", Run("JEFE", "prc_listartrabajadores", "JEFE"));
         Assert.True(File.Exists(place.DataSource));

         place.Exec("INSERT INTO ACTORGA10 VALUES ('C1','JEFE','Luis Soto Vega'),('C2','C1','Eva Lima Mora')");
         // Each returned code is printed on its own line.
         Assert.Equal("C1\nC2\n", Run("JEFE", "prc_listartrabajadores", "JEFE"));
         // The empty first argument and the two dates are passed through as given; the output
         // names a numbered workbook under FORMATOS and leaves ErrorMessage blank.
         Assert.Matches(@"^Filename: FORMATOS/PRSEG_EXCEL_TIEMPO_FALTANTE-\d+\.xlsx\nErrorMessage: \n$", Run("JEFE", "pract_excel_tiempo_faltante", "", "2026-03-02", "2026-03-06"));
         // The folder is new, so this is the only workbook; cell row 4, column 1 holds the first
         // worker's name.
         Assert.Equal("Luis Soto Vega", Workplace.Sheet(Directory.GetFiles("FORMATOS")[0])(4, 1));
         Assert.Equal("Gx_err: 0\n", Run("JEFE", "pract_guardar_auditoria", "JEFE", "Ana Ruiz", "wp", "Web", "Prueba"));
      }
   }
}
