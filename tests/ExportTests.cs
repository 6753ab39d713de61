/*
 * Checks the four Excel exports end to end against a SQLite workplace seeded with the Rows script.
 * Each test creates a Workplace in a using block, runs Exec, gets a context signed in as JEFE and
 * calls one export. It then reads the written file back through Sheet, whose cell(row, column)
 * gives a cell's text, with "" for an empty cell. Each test closes the context's connections at
 * its end, before the Workplace is disposed.
 */
using System;
using System.Linq;
using GeneXus.Application;
using Xunit;
using static GeneXus.Programs.Tests.Workplace;

namespace GeneXus.Programs.Tests
{
   public class ExportTests
   {
      // JEFE has C1 and C3 under them, and C2 under C1. TAR1 and TAR2 are JEFE's tasks, TAR3 is
      // OTRO's. The limit date of TAR1 is its end (no reprogramming), of TAR2 its reprogramming
      // (after the end), and TAR3 has none (reprogrammed before the end).
      const string Rows = @"
INSERT INTO NMUSU10 VALUES ('JEFE','Ana','Ruiz','Paz'),('C1','Luis','Soto','Vega'),('C2','Eva','Lima','Mora'),('C3','Juan','Diaz','Rey'),('OTRO','Pedro','Gil','Sanz');
INSERT INTO ACTORGA10 VALUES ('C1','JEFE','Luis Soto Vega'),('C3','JEFE','Juan Diaz Rey'),('C2','C1','Eva Lima Mora');
INSERT INTO FATCLI10 VALUES ('CL1','Cliente Uno');
INSERT INTO ACMTRAB10 VALUES ('T1','Desarrollo');
INSERT INTO ACMTTRA10 VALUES ('TT1','Interno');
INSERT INTO ACMTTAC10 VALUES ('T1','AN','Análisis');
INSERT INTO ACMACTI10 VALUES
 ('TAR1','Informe mensual','JEFE','OTRO','T1','CL1','TT1','2026-03-02 00:00:00','2026-03-10 00:00:00','1753-01-01 00:00:00',50,1,'Urgente',''),
 ('TAR2','Informe anual','JEFE','C1','T1',NULL,'TT1','2026-03-05 00:00:00','2026-03-20 00:00:00','2026-03-25 00:00:00',20,2,'','Cliente libre'),
 ('TAR3','Soporte','OTRO','JEFE','T1','CL1','TT1','2026-02-01 00:00:00','2026-03-10 00:00:00','2026-03-05 00:00:00',0,9,'','');
INSERT INTO ACTRESP10 VALUES ('TAR1','C2'),('TAR1','C1'),('TAR2','C3');
INSERT INTO ACTACTI10 VALUES
 ('TAR1',1,'C1','2026-03-02 00:00:00','1753-01-01 09:15:00','1753-01-01 10:45:00','Redacción','T1','AN'),
 ('TAR1',2,'C2','2026-03-03 00:00:00','1753-01-01 08:00:00','1753-01-01 17:00:00','Revisión','T1','AN'),
 ('TAR1',3,'OTRO','2026-03-03 00:00:00','1753-01-01 08:00:00','1753-01-01 12:00:00','Ajeno','T1','AN'),
 ('TAR2',1,'C1','2026-03-03 00:00:00','1753-01-01 13:00:00','1753-01-01 17:00:00','Cálculo','T1','AN'),
 ('TAR2',2,'C1','2026-04-01 00:00:00','1753-01-01 08:00:00','1753-01-01 09:00:00','Cierre','T1','AN'),
 ('TAR3',1,'C1','2026-03-03 00:00:00','1753-01-01 08:00:00','1753-01-01 13:00:00','Soporte','T1','AN'),
 ('TAR3',2,'C1','2026-02-28 00:00:00','1753-01-01 08:00:00','1753-01-01 10:00:00','Sábado','T1','AN');";

      /// <summary>
      /// The function takes columns 1 to columns of one row. For example, Row(cell, 4, 12)[6..12]
      /// holds columns 7 to 12.
      /// </summary>
      static string[] Row( Func<int, int, string> cell, int row, int columns )
      {
         return Enumerable.Range(1, columns).Select(column => cell(row, column)).ToArray();
      }

      [Fact]
      public void Activities_export_lists_the_activities_of_the_supervisors_tree( )
      {
         using Workplace place = new Workplace();
         place.Exec(Rows);
         GxContext context = Context("JEFE");

         // "Informe" leaves out TAR3, whose description is "Soporte", and the March range leaves
         // out TAR2's activity of 1 April.
         new pract_excel_actividades(context).execute("Informe", "", Date("2026-03-01"), Date("2026-03-31"), out string filename, out string message);

         Assert.Equal("", message);
         Assert.Matches(@"^FORMATOS/PRSEG_EXCEL_ACTIVIDADES-\d+\.xlsx$", filename);
         var cell = Sheet(filename);
         Assert.Equal("CÓDIGO ACTIVIDAD", cell(1, 1));
         Assert.Equal("MINUTOS EMPLEADOS", cell(1, 18));
         // The last column counts 09:15 to 10:45 as 90 minutes. The responsible people appear in
         // ResUseCod order, C1 before C2, even though ACTRESP10 lists C2 first.
         Assert.Equal(new[] { "TAR1", "Informe mensual", "Cliente Uno", "Desarrollo", "Interno", "02/03/2026", "10/03/2026", "50", "Pedro  Gil Sanz", "Ana  Ruiz Paz", "Luis Soto Vega, Eva Lima Mora", "C1 - Luis Soto Vega", "02/03/2026", "Análisis", "Redacción", "09:15", "10:45", "90" }, Row(cell, 2, 18));
         // Row 3 is TAR1's activity by C2. OTRO's activity on TAR1 gets no row, because OTRO is
         // not in JEFE's tree.
         Assert.Equal("C2 - Eva Lima Mora", cell(3, 12));
         // TAR2 has a NULL client, so the third column shows the free client text "Cliente libre"
         // instead.
         Assert.Equal(new[] { "TAR2", "Informe anual", "Cliente libre" }, Row(cell, 4, 3));
         Assert.Equal(new[] { "25/03/2026", "20", "Luis  Soto Vega", "Ana  Ruiz Paz", "Juan Diaz Rey", "C1 - Luis Soto Vega" }, Row(cell, 4, 12)[6..12]);
         // Only TAR2's activity of 3 March falls in the range: 13:00 to 17:00 gives 240 minutes.
         Assert.Equal("240", cell(4, 18));
         // Nothing follows row 4: TAR2's April activity is past 31 March, and TAR3 does not match
         // "Informe".
         Assert.Equal("", cell(5, 1));

         // With no description and no dates, every activity of the tree is listed; TAR3 has no
         // limit date and no responsible.
         new pract_excel_actividades(context).execute("", "", DateTime.MinValue, DateTime.MinValue, out filename, out message);
         cell = Sheet(filename);
         // Without bounds, both of TAR2's activities are listed, and both of TAR3's (each by C1).
         // TAR1 still has only two rows, since OTRO's activity is excluded. Row 8 is empty.
         Assert.Equal(new[] { "TAR1", "TAR1", "TAR2", "TAR2", "TAR3", "TAR3", "" }, Enumerable.Range(2, 7).Select(row => cell(row, 1)));
         // Row 6 is TAR3's first activity; its limit date, responsible people and the collaborator
         // column of row 8 are all empty.
         Assert.Equal(new[] { "Soporte", "", "", "" }, new[] { cell(6, 2), cell(6, 7), cell(6, 11), cell(8, 12) });
         context.CloseConnections();
      }

      [Fact]
      public void Tasks_export_writes_each_task_or_only_those_of_the_responsible( )
      {
         using Workplace place = new Workplace();
         place.Exec(Rows);
         GxContext context = Context("JEFE");

         // No filters, so all three tasks appear, one per row, from row 2 to row 4.
         new pract_excel_tareas(context).execute("", "", DateTime.MinValue, DateTime.MinValue, out string filename, out string message);

         Assert.Equal("", message);
         var cell = Sheet(filename);
         Assert.Equal(new[] { "CÓDIGO", "TAREA" }, Row(cell, 1, 2));
         // Column 8 is empty for TAR1. Priority 1 shows as "Alta" and priority 2 (TAR2, next row)
         // as "Media".
         Assert.Equal(new[] { "TAR1", "Informe mensual", "Cliente Uno", "Desarrollo", "Interno", "02/03/2026", "10/03/2026", "", "50", "Pedro  Gil Sanz", "Ana  Ruiz Paz", "Luis Soto Vega, Eva Lima Mora", "Alta", "Urgente" }, Row(cell, 2, 14));
         Assert.Equal(new[] { "TAR2", "Informe anual", "Cliente libre", "Desarrollo", "Interno", "05/03/2026", "20/03/2026", "25/03/2026", "20", "Luis  Soto Vega", "Ana  Ruiz Paz", "Juan Diaz Rey", "Media", "" }, Row(cell, 3, 14));
         // TAR3's priority 9 is outside the priority domain, so its column 13 is empty.
         Assert.Equal(new[] { "TAR3", "" }, new[] { cell(4, 1), cell(4, 13) });

         // C3 is responsible only for TAR2 in ACTRESP10, so row 3 stays empty.
         new pract_excel_tareas(context).execute("", "C3", DateTime.MinValue, DateTime.MinValue, out filename, out message);
         cell = Sheet(filename);
         Assert.Equal(new[] { "TAR2", "" }, new[] { cell(2, 1), cell(3, 1) });

         // Started on or after the first date, limit date on or before the second.
         new pract_excel_tareas(context).execute("Inf", "", Date("2026-03-01"), Date("2026-03-15"), out filename, out message);
         cell = Sheet(filename);
         // TAR1 starts on 02/03 and its limit date is 10/03, so it passes. TAR2's limit date of
         // 25/03 is after 15/03, and TAR3 does not match "Inf".
         Assert.Equal(new[] { "TAR1", "" }, new[] { cell(2, 1), cell(3, 1) });
         context.CloseConnections();
      }

      [Fact]
      public void Time_spent_export_totals_each_task_of_the_supervisor( )
      {
         using Workplace place = new Workplace();
         place.Exec(Rows);
         GxContext context = Context("JEFE");

         new pract_excel_tiempo_empleado(context).execute("", DateTime.MinValue, DateTime.MinValue, out string filename, out string message);

         Assert.Equal("", message);
         var cell = Sheet(filename);
         Assert.Equal("MINUTOS EMPLEADOS POR TAREAS ", cell(1, 1));
         // The two task blocks are found by scanning rows 2 to 15 and sorting, so the test does
         // not depend on the order in which the blocks are written.
         string[] titles = Enumerable.Range(2, 14).Select(row => cell(row, 1)).Where(text => text != "").ToArray();
         Assert.Equal(new[] { "TAREA: Informe anual", "TAREA: Informe mensual" }, titles.OrderBy(text => text));
         // From the title row, the header is at top+1, the activities follow from top+2 and the
         // total comes after the last activity.
         int top = Enumerable.Range(2, 14).First(row => cell(row, 1) == "TAREA: Informe mensual");
         Assert.Equal(new[] { "COLABORADOR", "FECHA DE ACTIVIDAD", "TIPO DE ACTIVIDAD ", "ACTIVIDAD REALIZADA", "HORA DE INICIO", "HORA FIN", "MINUTOS EMPLEADOS" }, Row(cell, top + 1, 8)[1..]);
         Assert.Equal(new[] { "C1 - Luis Soto Vega", "02/03/2026", "Análisis", "Redacción", "09:15", "10:45", "90" }, Row(cell, top + 2, 8)[1..]);
         // OTRO's activity on TAR1 is listed here although OTRO is outside JEFE's tree, and TAR3
         // gets no block.
         Assert.Equal(new[] { "C2 - Eva Lima Mora", "OTRO - Pedro Gil Sanz" }, new[] { cell(top + 3, 2), cell(top + 4, 2) });
         // 870 = 90 (09:15–10:45) + 540 (08:00–17:00) + 240 (08:00–12:00).
         Assert.Equal(new[] { " TOTAL EMPLEADO ", "870" }, Row(cell, top + 5, 8)[6..]);
         top = Enumerable.Range(2, 14).First(row => cell(row, 1) == "TAREA: Informe anual");
         // TAR2 has two activities, so its total is at top+4: 300 = 240 (13:00–17:00) + 60
         // (08:00–09:00 on 1 April, counted because no dates bound it).
         Assert.Equal(new[] { " TOTAL EMPLEADO ", "300" }, Row(cell, top + 4, 8)[6..]);

         // The description is matched anywhere in the task's.
         new pract_excel_tiempo_empleado(context).execute("mensual", DateTime.MinValue, DateTime.MinValue, out filename, out message);
         cell = Sheet(filename);
         // The empty cell in row 9 shows that no second block follows the single "mensual" task.
         Assert.Equal(new[] { "TAREA: Informe mensual", "" }, new[] { cell(2, 1), cell(9, 1) });
         context.CloseConnections();
      }

      [Fact]
      public void Missing_time_export_gives_each_collaborator_the_minutes_short_of_480_per_weekday( )
      {
         using Workplace place = new Workplace();
         place.Exec(Rows);
         GxContext context = Context("JEFE");

         // The range runs from Friday 27/02 to Wednesday 04/03. Saturday 28/02 and Sunday 01/03
         // are dropped, which leaves four day columns.
         new pract_excel_tiempo_faltante(context).execute("", Date("2026-02-27"), Date("2026-03-04"), out string filename, out string message);

         Assert.Equal("", message);
         var cell = Sheet(filename);
         Assert.Equal("MINUTOS FALTANTES DESDE EL 27/02/2026 HASTA EL 04/03/2026", cell(1, 1));
         Assert.Equal(new[] { "COLABORADOR", "VIERNES", "LUNES", "MARTES", "MIÉRCOLES", "" }, Row(cell, 2, 6));
         Assert.Equal(new[] { "", "27/02/2026", "02/03/2026", "03/03/2026", "04/03/2026", "" }, Row(cell, 3, 6));
         // Luis: 27/02 has nothing, so 480. 02/03 has 90 minutes, so 390. 03/03 has 240 + 300 =
         // 540, which gives 0, not -60. TAR3's Saturday activity is ignored.
         Assert.Equal(new[] { "Luis Soto Vega", "480", "390", "0", "480", "" }, Row(cell, 4, 6));
         // Only C1 and C3, the ACTORGA10 rows that have JEFE as their superior, get rows; C2, who
         // is under C1, gets none. Juan has no activities, so he lacks 480 every day.
         Assert.Equal(new[] { "Juan Diaz Rey", "480", "480", "480", "480", "" }, Row(cell, 5, 6));
         Assert.Equal("", cell(6, 1));

         new pract_excel_tiempo_faltante(context).execute("C3", Date("2026-02-27"), Date("2026-03-04"), out filename, out message);
         cell = Sheet(filename);
         // Passing C3 restricts the sheet to Juan's row alone.
         Assert.Equal(new[] { "Juan Diaz Rey", "" }, new[] { cell(4, 1), cell(5, 1) });
         context.CloseConnections();
      }

      [Fact]
      public void Exports_without_the_FORMATOS_folder_give_no_file_and_the_error( )
      {
         using Workplace place = new Workplace(formatos: false);
         // No rows are seeded here, so the missing FORMATOS folder is the only condition under
         // test.
         GxContext context = Context("JEFE");
         string[] filenames = new string[4], messages = new string[4];

         new pract_excel_actividades(context).execute("", "", DateTime.MinValue, DateTime.MinValue, out filenames[0], out messages[0]);
         new pract_excel_tareas(context).execute("", "", DateTime.MinValue, DateTime.MinValue, out filenames[1], out messages[1]);
         new pract_excel_tiempo_empleado(context).execute("", DateTime.MinValue, DateTime.MinValue, out filenames[2], out messages[2]);
         new pract_excel_tiempo_faltante(context).execute("", DateTime.MinValue, DateTime.MinValue, out filenames[3], out messages[3]);

         // Each export gives an empty filename together with a message that names FORMATOS.
         Assert.All(filenames, filename => Assert.Equal("", filename));
         Assert.All(messages, message => Assert.Contains("FORMATOS", message));
         context.CloseConnections();
      }
   }
}
