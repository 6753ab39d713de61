/*
 * Tests the record procedures against a fresh Workplace database, using a context signed in as
 * JEFE, and then read the tables back over a separate SQLite connection to check what was stored.
 * Every test builds its own Workplace, so rows never carry over from one test to the next. The
 * worker-list test shows how procedures take an existing collection: they append to it in place
 * and leave the earlier entries alone.
 */
using System;
using System.Threading;
using GeneXus.Application;
using GeneXus.Utils;
using Xunit;

namespace GeneXus.Programs.Tests
{
   public class RecordTests
   {
      [Fact]
      public void Worker_list_appends_every_collaborator_under_the_boss_depth_first( )
      {
         using Workplace place = new Workplace();
         // C1 and C3 report to JEFE and C2 reports to C1, while X belongs to OTRO and must never
         // appear; depth-first order therefore gives C1, then C1's report C2, then C3.
         place.Exec("INSERT INTO ACTORGA10 VALUES ('C1','JEFE','Luis'),('C3','JEFE','Juan'),('C2','C1','Eva'),('X','OTRO','Pedro')");
         GxContext context = Workplace.Context("JEFE");
         GxSimpleCollection<string> codes = new GxSimpleCollection<string> { "PREVIO" };

         // The seeded PREVIO entry stays at the front, which shows the procedure appends to the
         // list it is given and does not replace it.
         new prc_listartrabajadores(context).execute("JEFE", ref codes);
         Assert.Equal(new[] { "PREVIO", "C1", "C2", "C3" }, codes);

         // C3 has no reports, so this call leaves the list exactly as it was: nothing is cleared
         // and nothing is added.
         new prc_listartrabajadores(context).execute("C3", ref codes);
         Assert.Equal(new[] { "PREVIO", "C1", "C2", "C3" }, codes);
         // executeUdp starts from an empty collection and returns it, so the seed entry is absent
         // here.
         Assert.Equal(new[] { "C1", "C2", "C3" }, new prc_listartrabajadores(context).executeUdp("JEFE"));
         context.CloseConnections();
      }

      [Fact]
      public void File_record_commits_one_row_with_a_new_key_and_the_server_time( )
      {
         using Workplace place = new Workplace();
         GxContext context = Workplace.Context("JEFE");
         // Backing off one second lets a stored time with no fractional seconds still fall inside
         // the range checked below.
         DateTime before = DateTime.Now.AddSeconds(-1);

         new prc_seg_guarda_file(context).execute("informe.pdf", "pdf");
         Assert.Equal(0, context.Gx_err);
         // The second identical call must still produce a distinct row, which the key comparison
         // below checks.
         new prc_seg_guarda_file(context).execute("informe.pdf", "pdf");

         var rows = place.Rows("SELECT ArcID, ArcNom, ArcTip, ArcFch FROM ACMARC10");
         Assert.Equal(2, rows.Count);
         Assert.NotEqual(rows[0][0], rows[1][0]);
         Assert.True(Guid.TryParse((string)rows[0][0], out _));
         Assert.Equal("informe.pdf", rows[0][1]);
         Assert.Equal("pdf", rows[0][2]);
         Assert.InRange(Workplace.Date((string)rows[0][3]), before, DateTime.Now);

         // A row the table refuses is not written, and Gx_err tells the caller.
         new prc_seg_guarda_file(context).execute(null, "pdf");
         Assert.Equal(1, context.Gx_err);
         Assert.Equal(2, place.Rows("SELECT ArcID FROM ACMARC10").Count);
         context.CloseConnections();
      }

      [Fact]
      public void Audit_entry_is_written_through_the_program_loaded_by_name( )
      {
         using Workplace place = new Workplace();
         GxContext context = Workplace.Context("JEFE");
         DateTime before = DateTime.Now.AddSeconds(-1);

         new pract_guardar_auditoria(context).execute("JEFE", "Ana Ruiz", "wp_tareas", "Tareas", "Exportó tareas");
         context.CloseConnections();

         var rows = place.Rows("SELECT AActID, AActFch, AActUsu, AActUsuNom, AActPgmNom, AActPgmDes, AActDes FROM ACTAACT10");
         Assert.Single(rows);
         Assert.True(Guid.TryParse((string)rows[0][0], out _));
         Assert.InRange(Workplace.Date((string)rows[0][1]), before, DateTime.Now);
         // The slice skips the generated ID and the timestamp, then compares the remaining five
         // columns with the execute arguments in order.
         Assert.Equal(new object[] { "JEFE", "Ana Ruiz", "wp_tareas", "Tareas", "Exportó tareas" }, rows[0][2..]);
         Assert.Equal(0, context.Gx_err);
      }

      [Fact]
      public void Submitted_audit_entry_is_written_in_the_background( )
      {
         using Workplace place = new Workplace();
         GxContext context = Workplace.Context("JEFE");

         // executeSubmit can return before the row exists, so the loop below polls for it.
         new pract_guardar_auditoria(context).executeSubmit("JEFE", "Ana Ruiz", "wp_tareas", "Tareas", "En segundo plano");

         // Polls at most 100 times at 100 ms, about ten seconds, and stops as soon as a row
         // appears; if none appears, Assert.Single fails.
         for ( int i = 0 ; i < 100 && place.Rows("SELECT AActDes FROM ACTAACT10").Count == 0 ; i++ )
         {
            Thread.Sleep(100);
         }
         Assert.Equal("En segundo plano", Assert.Single(place.Rows("SELECT AActDes FROM ACTAACT10"))[0]);
      }
   }
}
