/*
 * Builds an activity report as a spreadsheet. It opens a workbook at a randomly numbered path,
 * writes a bold header row of fourteen columns, then walks cursor P00272 and appends one row per
 * activity. That cursor joins activities to client, job, job type and two user rows, and can
 * filter on a description LIKE pattern and on date bounds. When a responsible-user code is given,
 * S121 runs cursor P00273 for each activity and skips rows with no matching assignment. S111
 * checks the workbook after open and after save, and on error returns an empty filename with the
 * error text. The helper class pract_excel_tareas__default builds the SQL and maps parameters and
 * result columns.
 */
using System;
using System.Data;
using System.Threading;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Web.Security;
namespace GeneXus.Programs {
   /// <summary>
   /// All working state lives in instance fields shared by executePrivate, S111 and S121, so
   /// results are read back from AV20Filename and AV15ErrorMessage after executePrivate returns.
   /// </summary>
   public class pract_excel_tareas : GXProcedure
   {
      /// <summary>
      /// Standalone entry: creates and owns its own context and sets IsMain, so cleanup closes the
      /// connections this instance opened.
      /// </summary>
      public pract_excel_tareas( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores(context);
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      /// <summary>
      /// Entry used by another object: it shares the caller's context and leaves IsMain false, so
      /// cleanup leaves the caller's connections open.
      /// </summary>
      public pract_excel_tareas( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// Synchronous run. A blank aP0_CActDes, a blank aP1_ResUseCod, or a DateTime.MinValue date
      /// turns off the matching filter (see conditional_P00272 and S121). aP4_Filename is the
      /// workbook path, which is empty when a workbook error occurred.
      /// </summary>
      public void execute( string aP0_CActDes ,
                           string aP1_ResUseCod ,
                           DateTime aP2_FechaInicio ,
                           DateTime aP3_FechaFin ,
                           out string aP4_Filename ,
                           out string aP5_ErrorMessage )
      {
         this.AV10CActDes = aP0_CActDes;
         this.AV28ResUseCod = aP1_ResUseCod;
         this.AV19FechaInicio = aP2_FechaInicio;
         this.AV18FechaFin = aP3_FechaFin;
         this.AV20Filename = "" ;
         this.AV15ErrorMessage = "" ;
         // initialize must run after the inputs are stored and before executePrivate, because it
         // creates the session, workbook and data provider that executePrivate dereferences.
         initialize();
         executePrivate();
         aP4_Filename=this.AV20Filename;
         aP5_ErrorMessage=this.AV15ErrorMessage;
      }

      /// <summary>
      /// Same run as execute, but the error text comes back as the return value, so an empty result
      /// means S111 reported no workbook error.
      /// </summary>
      public String executeUdp( string aP0_CActDes ,
                                string aP1_ResUseCod ,
                                DateTime aP2_FechaInicio ,
                                DateTime aP3_FechaFin ,
                                out string aP4_Filename )
      {
         execute(aP0_CActDes, aP1_ResUseCod, aP2_FechaInicio, aP3_FechaFin, out aP4_Filename, out aP5_ErrorMessage);
         return AV15ErrorMessage ;
      }

      /// <summary>
      /// Runs the report on a thread-pool thread using a fresh instance that gets copies of the
      /// inputs; this method returns without waiting for that work to finish.
      /// </summary>
      public void executeSubmit( string aP0_CActDes ,
                                 string aP1_ResUseCod ,
                                 DateTime aP2_FechaInicio ,
                                 DateTime aP3_FechaFin ,
                                 out string aP4_Filename ,
                                 out string aP5_ErrorMessage )
      {
         pract_excel_tareas objpract_excel_tareas;
         objpract_excel_tareas = new pract_excel_tareas();
         objpract_excel_tareas.AV10CActDes = aP0_CActDes;
         objpract_excel_tareas.AV28ResUseCod = aP1_ResUseCod;
         objpract_excel_tareas.AV19FechaInicio = aP2_FechaInicio;
         objpract_excel_tareas.AV18FechaFin = aP3_FechaFin;
         objpract_excel_tareas.AV20Filename = "" ;
         objpract_excel_tareas.AV15ErrorMessage = "" ;
         // The new instance comes from the parameterless constructor, so it owns its context; the
         // submit configuration is applied to it before initialize builds the session and provider
         // from it.
         objpract_excel_tareas.context.SetSubmitInitialConfig(context);
         objpract_excel_tareas.initialize();
         // The instance goes in as the work item's state object; executePrivateCatch casts it back
         // and runs its executePrivate.
         System.Threading.ThreadPool.QueueUserWorkItem(GeneXus.Procedure.GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)), objpract_excel_tareas);
         aP4_Filename=this.AV20Filename;
         aP5_ErrorMessage=this.AV15ErrorMessage;
      }

      /// <summary>
      /// Worker body for executeSubmit: any exception is written to the event log under "Design"
      /// and then rethrown.
      /// </summary>
      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((pract_excel_tareas)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw ;
         }
      }

      /// <summary>
      /// Steps run in a fixed order: read session values, open the workbook, check it, clear it and
      /// write the header, query and write the rows, save, check again, close. Each early exit goes
      /// through cleanup.
      /// </summary>
      private void executePrivate( )
      {
         AV8ActSupUseCod = AV35WEBSESSION.Get("SES_CODIGO_USUARIO");
         // The session value is stored as text; Val parses it with "." as the decimal separator
         // and the result is narrowed to short.
         AV11CactEstado = (short)(NumberUtil.Val( AV35WEBSESSION.Get("SES_CactEstado"), "."));
         // Worked example: a random value of 0.48213 times 10000 truncates to 4821.
         AV27Random = (int)(NumberUtil.Random( )*10000);
         // Str with width 8 and 0 decimals pads the number and Trim removes the padding, so 4821
         // gives FORMATOS/PRSEG_EXCEL_TAREAS-4821.xlsx.
         AV20Filename = "FORMATOS/PRSEG_EXCEL_TAREAS-" + StringUtil.Trim( StringUtil.Str( AV27Random, 8, 0)) + ".xlsx";
         // A failure here shows up in the workbook's ErrCode, and S111 checks it next; on error
         // the run stops with an empty filename and the workbook's error description.
         AV16ExcelDocument.Open(AV20Filename);
         S111 ();
         if ( returnInSub )
         {
            cleanup();
            return;
         }
         // Clear runs before anything is written, so content already in the opened file does not
         // mix with this run's rows.
         AV16ExcelDocument.Clear();
         // Row 1 holds the header; AV12CellRow is incremented before each data write, so the first
         // activity lands on row 2.
         AV12CellRow = 1;
         // Every column is addressed as an offset from AV21FirstColumn, so changing this value
         // shifts the whole table sideways.
         AV21FirstColumn = 1;
         // get_Cells(row, column, 1, 1) addresses one cell; only header cells get Bold, and data
         // cells keep the default style.
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn, 1, 1).Text = "CÓDIGO";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+1, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+1, 1, 1).Text = "TAREA";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+2, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+2, 1, 1).Text = "CLIENTE";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+3, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+3, 1, 1).Text = "TRABAJO";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+4, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+4, 1, 1).Text = "TIPO DE TRABAJO";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+5, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+5, 1, 1).Text = "FECHA DE INICIO";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+6, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+6, 1, 1).Text = "FECHA FIN";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+7, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+7, 1, 1).Text = "FECHA DE REPROGRAMACIÓN";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+8, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+8, 1, 1).Text = "POCENTAJE DE AVANCE";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+9, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+9, 1, 1).Text = "REQUERIDO POR";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+10, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+10, 1, 1).Text = "SUPERVISADO POR";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+11, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+11, 1, 1).Text = "RESPONSABLES";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+12, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+12, 1, 1).Text = "PRIORIDAD";
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+13, 1, 1).Bold = 1;
         AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+13, 1, 1).Text = "OBSERVACIÓN";
         AV29USECOD = AV35WEBSESSION.Get("SES_CODIGO_USUARIO");
         // Reset before the loop; S121 sets it again for every activity, so this value matters
         // only if the cursor returns no rows.
         AV13CodError = 0;
         // dynParam passes these values to getDynamicStatement case 0, which emits a WHERE clause
         // only for the filters that are set. The A-fields go along because conditional_P00272
         // takes them as parameters, but it does not use them.
         pr_default.dynParam(0, new Object[]{ new Object[]{
                                              AV10CActDes ,
                                              AV19FechaInicio ,
                                              AV18FechaFin ,
                                              A215CActDes ,
                                              A221CActFchIni ,
                                              A219CActFchFin ,
                                              A224CActFchRepr } ,
                                              new int[]{
                                              7, 8, 8, 7, 10, 8, 10, 8, 10, 8, 10
                                              }
         });
         // Builds the LIKE pattern: trailing blanks are removed and % appended, so "Informe  "
         // becomes "Informe%" and matches descriptions that start with that text. When AV10CActDes
         // is blank, no LIKE clause is emitted and setParameters skips this value.
         lV10CActDes = StringUtil.Concat( StringUtil.RTrim( AV10CActDes), "%", "");
         /* Using cursor P00272 */
         pr_default.execute(0, new Object[] {lV10CActDes, AV19FechaInicio, AV18FechaFin});
         // Status 101 marks the end of the result set; readNext at the bottom of the loop fetches
         // the following row.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // Copy the current row out of the one-element buffers that getResults fills; each
            // n-prefixed flag records whether that column came back NULL.
            A2FATCLICod = P00272_A2FATCLICod[0];
            n2FATCLICod = P00272_n2FATCLICod[0];
            A4TrabCod = P00272_A4TrabCod[0];
            n4TrabCod = P00272_n4TrabCod[0];
            A3TTraCod = P00272_A3TTraCod[0];
            n3TTraCod = P00272_n3TTraCod[0];
            A5ActReqUseCod = P00272_A5ActReqUseCod[0];
            n5ActReqUseCod = P00272_n5ActReqUseCod[0];
            A6ActSupUseCod = P00272_A6ActSupUseCod[0];
            A221CActFchIni = P00272_A221CActFchIni[0];
            n221CActFchIni = P00272_n221CActFchIni[0];
            A215CActDes = P00272_A215CActDes[0];
            n215CActDes = P00272_n215CActDes[0];
            A232CActPrio = P00272_A232CActPrio[0];
            n232CActPrio = P00272_n232CActPrio[0];
            A651TrabDes = P00272_A651TrabDes[0];
            A658TTraDes = P00272_A658TTraDes[0];
            A231CActPorAva = P00272_A231CActPorAva[0];
            n231CActPorAva = P00272_n231CActPorAva[0];
            A216CActComExt = P00272_A216CActComExt[0];
            n216CActComExt = P00272_n216CActComExt[0];
            A1CActCod = P00272_A1CActCod[0];
            A179ActSupUseApeMat = P00272_A179ActSupUseApeMat[0];
            n179ActSupUseApeMat = P00272_n179ActSupUseApeMat[0];
            A178ActSupUseApePat = P00272_A178ActSupUseApePat[0];
            n178ActSupUseApePat = P00272_n178ActSupUseApePat[0];
            A177ActSupUseNom = P00272_A177ActSupUseNom[0];
            n177ActSupUseNom = P00272_n177ActSupUseNom[0];
            A173ActReqUseApeMat = P00272_A173ActReqUseApeMat[0];
            n173ActReqUseApeMat = P00272_n173ActReqUseApeMat[0];
            A172ActReqUseApePat = P00272_A172ActReqUseApePat[0];
            n172ActReqUseApePat = P00272_n172ActReqUseApePat[0];
            A171ActReqUseNom = P00272_A171ActReqUseNom[0];
            n171ActReqUseNom = P00272_n171ActReqUseNom[0];
            A311FATCLINom = P00272_A311FATCLINom[0];
            n311FATCLINom = P00272_n311FATCLINom[0];
            A638TareClie = P00272_A638TareClie[0];
            n638TareClie = P00272_n638TareClie[0];
            A224CActFchRepr = P00272_A224CActFchRepr[0];
            n224CActFchRepr = P00272_n224CActFchRepr[0];
            A219CActFchFin = P00272_A219CActFchFin[0];
            n219CActFchFin = P00272_n219CActFchFin[0];
            A311FATCLINom = P00272_A311FATCLINom[0];
            n311FATCLINom = P00272_n311FATCLINom[0];
            A651TrabDes = P00272_A651TrabDes[0];
            A658TTraDes = P00272_A658TTraDes[0];
            A173ActReqUseApeMat = P00272_A173ActReqUseApeMat[0];
            n173ActReqUseApeMat = P00272_n173ActReqUseApeMat[0];
            A172ActReqUseApePat = P00272_A172ActReqUseApePat[0];
            n172ActReqUseApePat = P00272_n172ActReqUseApePat[0];
            A171ActReqUseNom = P00272_A171ActReqUseNom[0];
            n171ActReqUseNom = P00272_n171ActReqUseNom[0];
            A179ActSupUseApeMat = P00272_A179ActSupUseApeMat[0];
            n179ActSupUseApeMat = P00272_n179ActSupUseApeMat[0];
            A178ActSupUseApePat = P00272_A178ActSupUseApePat[0];
            n178ActSupUseApePat = P00272_n178ActSupUseApePat[0];
            A177ActSupUseNom = P00272_A177ActSupUseNom[0];
            n177ActSupUseNom = P00272_n177ActSupUseNom[0];
            // Derives a limit date. With no reprogramming date (MinValue) it is the end date. When
            // the end date is on or before the reprogramming date, it is the reprogramming date;
            // otherwise it is MinValue. Example: end 10/03 with reprogramming 15/03 gives 15/03,
            // while end 20/03 with reprogramming 15/03 gives MinValue. The SQL CASE in
            // conditional_P00272 follows the same first two branches.
            if ( DateTime.MinValue == A224CActFchRepr )
            {
               A223CActFchLim = A219CActFchFin;
            }
            else if ( A219CActFchFin <= A224CActFchRepr )
            {
               A223CActFchLim = A224CActFchRepr;
            }
            else
            {
               A223CActFchLim = DateTime.MinValue;
            }
            // Client column: the joined client's name when it is not blank after trailing spaces
            // are trimmed, otherwise the client text stored on the activity itself.
            if ( ! String.IsNullOrEmpty(StringUtil.RTrim( A311FATCLINom)) )
            {
               A639TareClieNom = A311FATCLINom;
            }
            else if ( String.IsNullOrEmpty(StringUtil.RTrim( A311FATCLINom)) )
            {
               A639TareClieNom = A638TareClie;
            }
            else
            {
               A639TareClieNom = "";
            }
            // Called for every fetched activity, including ones S121 later skips; it fills
            // A233CActResponsables, which goes into the RESPONSABLES column.
            new pract_responsables(context ).execute( A1CActCod, out  A233CActResponsables) ;
            // Each full name is the UseNom, ApePat and ApeMat parts, each trimmed, joined by two
            // spaces and then one, so "A", "B", "C" gives "A  B C"; an empty part leaves its
            // spaces in place.
            A170ActReqFullName = StringUtil.Trim( A171ActReqUseNom) + "  " + StringUtil.Trim( A172ActReqUseApePat) + " " + StringUtil.Trim( A173ActReqUseApeMat);
            A176ActSupFullName = StringUtil.Trim( A177ActSupUseNom) + "  " + StringUtil.Trim( A178ActSupUseApePat) + " " + StringUtil.Trim( A179ActSupUseApeMat);
            // Copied because cursor P00273 binds this field. S121 then overwrites A1CActCod with
            // the matched row's code, which equals it by that query's WHERE clause.
            AV33VAR_CActCod = A1CActCod;
            S121 ();
            if ( returnInSub )
            {
               pr_default.close(0);
               cleanup();
               return;
            }
            // Zero means either no responsible filter was given or ACTRESP10 links this activity
            // to that user. Any other value skips the activity without using up a sheet row.
            if ( AV13CodError == 0 )
            {
               AV12CellRow = AV12CellRow+1;
               // Priority goes into a short variable for the domain lookup in column 12, which
               // writes the description text rather than the stored code.
               AV34VAR_CActPrio = A232CActPrio;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn, 1, 1).Text = A1CActCod;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+1, 1, 1).Text = A215CActDes;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+2, 1, 1).Text = A639TareClieNom;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+3, 1, 1).Text = A651TrabDes;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+4, 1, 1).Text = A658TTraDes;
               // The date format is set before each date cell. ResetTime drops the time of day, so
               // each cell holds only the date.
               AV16ExcelDocument.SetDateFormat(context, 8, 5, 0, 3, "/", ":", " ");
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+5, 1, 1).Date = DateTimeUtil.ResetTime( A221CActFchIni );
               AV16ExcelDocument.SetDateFormat(context, 8, 5, 0, 3, "/", ":", " ");
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+6, 1, 1).Date = DateTimeUtil.ResetTime( A219CActFchFin );
               AV16ExcelDocument.SetDateFormat(context, 8, 5, 0, 3, "/", ":", " ");
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+7, 1, 1).Date = DateTimeUtil.ResetTime( A224CActFchRepr );
               // Progress is written as a number rather than text, so the column stays numeric in
               // the workbook.
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+8, 1, 1).Number = A231CActPorAva;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+9, 1, 1).Text = A170ActReqFullName;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+10, 1, 1).Text = A176ActSupFullName;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+11, 1, 1).Text = A233CActResponsables;
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+12, 1, 1).Text = gxdomaincactprio.getDescription(context,AV34VAR_CActPrio);
               AV16ExcelDocument.get_Cells(AV12CellRow, AV21FirstColumn+13, 1, 1).Text = A216CActComExt;
            }
            // readNext runs for skipped activities too, so each fetched row is visited exactly
            // once.
            pr_default.readNext(0);
         }
         // The cursor is closed once the loop ends, and then Save writes the workbook. S111 checks
         // the result of Save before the normal Close; on error S111 closes the workbook itself
         // and clears the filename.
         pr_default.close(0);
         AV16ExcelDocument.Save();
         S111 ();
         if ( returnInSub )
         {
            cleanup();
            return;
         }
         // Reached only after a successful save, so the caller receives the non-empty path built
         // earlier.
         AV16ExcelDocument.Close();
         cleanup();
      }

      /// <summary>
      /// Error check shared by the open and save steps. On a nonzero ErrCode it clears the
      /// filename, copies ErrDescription to the error output, closes the workbook and sets
      /// returnInSub so executePrivate exits. Nothing in this class sets returnInSub back to false.
      /// </summary>
      protected void S111( )
      {
         if ( AV16ExcelDocument.ErrCode != 0 )
         {
            AV20Filename = "";
            AV15ErrorMessage = AV16ExcelDocument.ErrDescription;
            AV16ExcelDocument.Close();
            returnInSub = true;
         }
      }

      /// <summary>
      /// When no responsible code is given (blank after trimming), the result is 0 and every
      /// activity passes. Otherwise AV13CodError starts at 1 and becomes 0 only if P00273 finds an
      /// ACTRESP10 row pairing this activity with that user. Example: code "U1" and activity "A7"
      /// with a row (U1, A7) gives 0, so the activity is written; without that row it stays 1 and
      /// the activity is skipped.
      /// </summary>
      protected void S121( )
      {
         AV13CodError = 0;
         if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV28ResUseCod)) )
         {
            AV13CodError = 1;
            /* Using cursor P00273 */
            pr_default.execute(1, new Object[] {AV33VAR_CActCod, AV28ResUseCod});
            while ( (pr_default.getStatus(1) != 101) )
            {
               A7ResUseCod = P00273_A7ResUseCod[0];
               A1CActCod = P00273_A1CActCod[0];
               AV13CodError = 0;
               // One matching row is enough, so the loop stops after the first and never calls
               // readNext.
               break;
            }
            // Closed each time so cursor 1 can be executed again for the next activity.
            pr_default.close(1);
         }
      }

      /// <summary>
      /// Connections are closed only when this instance created its own context (IsMain), so a
      /// caller's shared context is left open.
      /// </summary>
      public override void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      /// <summary>
      /// No cursor is tracked here; executePrivate and S121 close both cursors explicitly.
      /// </summary>
      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Gives every field a starting value and builds the data provider. Each P0027x field is a
      /// one-element array that the provider hands to getResults as buf, so the array order in each
      /// Object[] must match the buf indexes there. In the first group, index 0 is the client code
      /// and index 41 is the end-date null flag.
      /// </summary>
      public override void initialize( )
      {
         AV8ActSupUseCod = "";
         AV35WEBSESSION = context.GetSession();
         AV16ExcelDocument = new GeneXus.Office.ExcelDocumentI();
         AV29USECOD = "";
         scmdbuf = "";
         lV10CActDes = "";
         A215CActDes = "";
         A221CActFchIni = DateTime.MinValue;
         A219CActFchFin = DateTime.MinValue;
         A224CActFchRepr = DateTime.MinValue;
         P00272_A2FATCLICod = new string[] {""} ;
         P00272_n2FATCLICod = new bool[] {false} ;
         P00272_A4TrabCod = new string[] {""} ;
         P00272_n4TrabCod = new bool[] {false} ;
         P00272_A3TTraCod = new string[] {""} ;
         P00272_n3TTraCod = new bool[] {false} ;
         P00272_A5ActReqUseCod = new string[] {""} ;
         P00272_n5ActReqUseCod = new bool[] {false} ;
         P00272_A6ActSupUseCod = new string[] {""} ;
         P00272_A221CActFchIni = new DateTime[] {DateTime.MinValue} ;
         P00272_n221CActFchIni = new bool[] {false} ;
         P00272_A215CActDes = new string[] {""} ;
         P00272_n215CActDes = new bool[] {false} ;
         P00272_A232CActPrio = new short[1] ;
         P00272_n232CActPrio = new bool[] {false} ;
         P00272_A651TrabDes = new string[] {""} ;
         P00272_A658TTraDes = new string[] {""} ;
         P00272_A231CActPorAva = new short[1] ;
         P00272_n231CActPorAva = new bool[] {false} ;
         P00272_A216CActComExt = new string[] {""} ;
         P00272_n216CActComExt = new bool[] {false} ;
         P00272_A1CActCod = new string[] {""} ;
         P00272_A179ActSupUseApeMat = new string[] {""} ;
         P00272_n179ActSupUseApeMat = new bool[] {false} ;
         P00272_A178ActSupUseApePat = new string[] {""} ;
         P00272_n178ActSupUseApePat = new bool[] {false} ;
         P00272_A177ActSupUseNom = new string[] {""} ;
         P00272_n177ActSupUseNom = new bool[] {false} ;
         P00272_A173ActReqUseApeMat = new string[] {""} ;
         P00272_n173ActReqUseApeMat = new bool[] {false} ;
         P00272_A172ActReqUseApePat = new string[] {""} ;
         P00272_n172ActReqUseApePat = new bool[] {false} ;
         P00272_A171ActReqUseNom = new string[] {""} ;
         P00272_n171ActReqUseNom = new bool[] {false} ;
         P00272_A311FATCLINom = new string[] {""} ;
         P00272_n311FATCLINom = new bool[] {false} ;
         P00272_A638TareClie = new string[] {""} ;
         P00272_n638TareClie = new bool[] {false} ;
         P00272_A224CActFchRepr = new DateTime[] {DateTime.MinValue} ;
         P00272_n224CActFchRepr = new bool[] {false} ;
         P00272_A219CActFchFin = new DateTime[] {DateTime.MinValue} ;
         P00272_n219CActFchFin = new bool[] {false} ;
         A2FATCLICod = "";
         A4TrabCod = "";
         A3TTraCod = "";
         A5ActReqUseCod = "";
         A6ActSupUseCod = "";
         A651TrabDes = "";
         A658TTraDes = "";
         A216CActComExt = "";
         A1CActCod = "";
         A179ActSupUseApeMat = "";
         A178ActSupUseApePat = "";
         A177ActSupUseNom = "";
         A173ActReqUseApeMat = "";
         A172ActReqUseApePat = "";
         A171ActReqUseNom = "";
         A311FATCLINom = "";
         A638TareClie = "";
         A223CActFchLim = DateTime.MinValue;
         A639TareClieNom = "";
         A233CActResponsables = "";
         A170ActReqFullName = "";
         A176ActSupFullName = "";
         AV33VAR_CActCod = "";
         P00273_A7ResUseCod = new string[] {""} ;
         P00273_A1CActCod = new string[] {""} ;
         A7ResUseCod = "";
         // Group 0 of this array holds the buffers for cursor 0 (P00272), and group 1 holds those
         // for cursor 1 (P00273).
         pr_default = new DataStoreProvider(context, new pract_excel_tareas__default(),
            new Object[][] {
                new Object[] {
               P00272_A2FATCLICod, P00272_n2FATCLICod, P00272_A4TrabCod, P00272_n4TrabCod, P00272_A3TTraCod, P00272_n3TTraCod, P00272_A5ActReqUseCod, P00272_n5ActReqUseCod, P00272_A6ActSupUseCod, P00272_A221CActFchIni,
               P00272_n221CActFchIni, P00272_A215CActDes, P00272_n215CActDes, P00272_A232CActPrio, P00272_n232CActPrio, P00272_A651TrabDes, P00272_A658TTraDes, P00272_A231CActPorAva, P00272_n231CActPorAva, P00272_A216CActComExt,
               P00272_n216CActComExt, P00272_A1CActCod, P00272_A179ActSupUseApeMat, P00272_n179ActSupUseApeMat, P00272_A178ActSupUseApePat, P00272_n178ActSupUseApePat, P00272_A177ActSupUseNom, P00272_n177ActSupUseNom, P00272_A173ActReqUseApeMat, P00272_n173ActReqUseApeMat,
               P00272_A172ActReqUseApePat, P00272_n172ActReqUseApePat, P00272_A171ActReqUseNom, P00272_n171ActReqUseNom, P00272_A311FATCLINom, P00272_n311FATCLINom, P00272_A638TareClie, P00272_n638TareClie, P00272_A224CActFchRepr, P00272_n224CActFchRepr,
               P00272_A219CActFchFin, P00272_n219CActFchFin
               }
               , new Object[] {
               P00273_A7ResUseCod, P00273_A1CActCod
               }
            }
         );
         /* GeneXus formulas. */
         context.Gx_err = 0;
      }

      private short AV11CactEstado ;
      private short A232CActPrio ;
      private short A231CActPorAva ;
      private short AV34VAR_CActPrio ;
      private int AV27Random ;
      /// <summary>
      /// Current sheet row: 1 is the header, and it grows by one for each activity written.
      /// </summary>
      private int AV12CellRow ;
      /// <summary>
      /// Left edge of the table, fixed at 1; all columns are offsets from it.
      /// </summary>
      private int AV21FirstColumn ;
      /// <summary>
      /// 0 means write the current activity and 1 means skip it; S121 sets it for each activity.
      /// </summary>
      private int AV13CodError ;
      private string scmdbuf ;
      private string A4TrabCod ;
      private string A3TTraCod ;
      private string A1CActCod ;
      private string A179ActSupUseApeMat ;
      private string A178ActSupUseApePat ;
      private string A177ActSupUseNom ;
      private string A173ActReqUseApeMat ;
      private string A172ActReqUseApePat ;
      private string A171ActReqUseNom ;
      /// <summary>
      /// Activity code bound as the first parameter of cursor P00273.
      /// </summary>
      private string AV33VAR_CActCod ;
      private DateTime AV19FechaInicio ;
      private DateTime AV18FechaFin ;
      private DateTime A221CActFchIni ;
      private DateTime A219CActFchFin ;
      private DateTime A224CActFchRepr ;
      private DateTime A223CActFchLim ;
      /// <summary>
      /// Set by S111 after a workbook error to make executePrivate stop.
      /// </summary>
      private bool returnInSub ;
      private bool n2FATCLICod ;
      private bool n4TrabCod ;
      private bool n3TTraCod ;
      private bool n5ActReqUseCod ;
      private bool n221CActFchIni ;
      private bool n215CActDes ;
      private bool n232CActPrio ;
      private bool n231CActPorAva ;
      private bool n216CActComExt ;
      private bool n179ActSupUseApeMat ;
      private bool n178ActSupUseApePat ;
      private bool n177ActSupUseNom ;
      private bool n173ActReqUseApeMat ;
      private bool n172ActReqUseApePat ;
      private bool n171ActReqUseNom ;
      private bool n311FATCLINom ;
      private bool n638TareClie ;
      private bool n224CActFchRepr ;
      private bool n219CActFchFin ;
      private string A216CActComExt ;
      private string AV10CActDes ;
      private string AV28ResUseCod ;
      private string AV15ErrorMessage ;
      private string AV8ActSupUseCod ;
      /// <summary>
      /// Workbook path returned to the caller; cleared to empty on a workbook error.
      /// </summary>
      private string AV20Filename ;
      private string AV29USECOD ;
      /// <summary>
      /// LIKE pattern built from AV10CActDes with a trailing %.
      /// </summary>
      private string lV10CActDes ;
      private string A215CActDes ;
      private string A2FATCLICod ;
      private string A5ActReqUseCod ;
      private string A6ActSupUseCod ;
      private string A651TrabDes ;
      private string A658TTraDes ;
      private string A311FATCLINom ;
      private string A638TareClie ;
      private string A639TareClieNom ;
      private string A233CActResponsables ;
      private string A170ActReqFullName ;
      private string A176ActSupFullName ;
      private string A7ResUseCod ;
      private GeneXus.Http.IGxSession AV35WEBSESSION ;
      private IGxDataStore dsAFPrivado ;
      private IGxDataStore dsDefault ;
      /// <summary>
      /// Runs cursor 0 (P00272) and cursor 1 (P00273) as defined in pract_excel_tareas__default.
      /// </summary>
      private GeneXus.Data.NTier.IDataStoreProvider pr_default ;
      /// <summary>
      /// One-element result buffers that getResults overwrites for each fetched row.
      /// </summary>
      private string[] P00272_A2FATCLICod ;
      private bool[] P00272_n2FATCLICod ;
      private string[] P00272_A4TrabCod ;
      private bool[] P00272_n4TrabCod ;
      private string[] P00272_A3TTraCod ;
      private bool[] P00272_n3TTraCod ;
      private string[] P00272_A5ActReqUseCod ;
      private bool[] P00272_n5ActReqUseCod ;
      private string[] P00272_A6ActSupUseCod ;
      private DateTime[] P00272_A221CActFchIni ;
      private bool[] P00272_n221CActFchIni ;
      private string[] P00272_A215CActDes ;
      private bool[] P00272_n215CActDes ;
      private short[] P00272_A232CActPrio ;
      private bool[] P00272_n232CActPrio ;
      private string[] P00272_A651TrabDes ;
      private string[] P00272_A658TTraDes ;
      private short[] P00272_A231CActPorAva ;
      private bool[] P00272_n231CActPorAva ;
      private string[] P00272_A216CActComExt ;
      private bool[] P00272_n216CActComExt ;
      private string[] P00272_A1CActCod ;
      private string[] P00272_A179ActSupUseApeMat ;
      private bool[] P00272_n179ActSupUseApeMat ;
      private string[] P00272_A178ActSupUseApePat ;
      private bool[] P00272_n178ActSupUseApePat ;
      private string[] P00272_A177ActSupUseNom ;
      private bool[] P00272_n177ActSupUseNom ;
      private string[] P00272_A173ActReqUseApeMat ;
      private bool[] P00272_n173ActReqUseApeMat ;
      private string[] P00272_A172ActReqUseApePat ;
      private bool[] P00272_n172ActReqUseApePat ;
      private string[] P00272_A171ActReqUseNom ;
      private bool[] P00272_n171ActReqUseNom ;
      private string[] P00272_A311FATCLINom ;
      private bool[] P00272_n311FATCLINom ;
      private string[] P00272_A638TareClie ;
      private bool[] P00272_n638TareClie ;
      private DateTime[] P00272_A224CActFchRepr ;
      private bool[] P00272_n224CActFchRepr ;
      private DateTime[] P00272_A219CActFchFin ;
      private bool[] P00272_n219CActFchFin ;
      private string[] P00273_A7ResUseCod ;
      private string[] P00273_A1CActCod ;
      private string aP4_Filename ;
      private string aP5_ErrorMessage ;
      private GeneXus.Office.ExcelDocumentI AV16ExcelDocument ;
   }

   /// <summary>
   /// Database side of the procedure: builds the statement text for P00272, declares both cursors,
   /// and maps parameters and result columns by position.
   /// </summary>
   public class pract_excel_tareas__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Returns a two-element array: the SQL text and a short[3] holding one flag per optional
      /// filter, where 1 means the filter was left out. The supervisor join is INNER, so an
      /// activity with no NMUSU10 row for ActSupUseCod never appears; the other joins are LEFT and
      /// can yield NULL columns.
      /// </summary>
      protected Object[] conditional_P00272( IGxContext context ,
                                             string AV10CActDes ,
                                             DateTime AV19FechaInicio ,
                                             DateTime AV18FechaFin ,
                                             string A215CActDes ,
                                             DateTime A221CActFchIni ,
                                             DateTime A219CActFchFin ,
                                             DateTime A224CActFchRepr )
      {
         String sWhereString = "";
         String scmdbuf;
         short[] GXv_int1 = new short[3];
         Object[] GXv_Object2 = new Object[2];
         scmdbuf = "SELECT T1.[FATCLICod], T1.[TrabCod], T1.[TTraCod], T1.[ActReqUseCod] AS ActReqUseCod, T1.[ActSupUseCod] AS ActSupUseCod, T1.[CActFchIni], T1.[CActDes], T1.[CActPrio], T3.[TrabDes], T4.[TTraDes], T1.[CActPorAva], T1.[CActComExt], T1.[CActCod], T5.[UseApeMat] AS ActSupUseApeMat, T5.[UseApePat] AS ActSupUseApePat, T5.[UseNom] AS ActSupUseNom, T6.[UseApeMat] AS ActReqUseApeMat, T6.[UseApePat] AS ActReqUseApePat, T6.[UseNom] AS ActReqUseNom, T2.[FATCLINom], T1.[TareClie], T1.[CActFchRepr], T1.[CActFchFin] FROM ((((([ACMACTI10] T1 LEFT JOIN [FATCLI10] T2 ON T2.[FATCLICod] = T1.[FATCLICod]) LEFT JOIN [ACMTRAB10] T3 ON T3.[TrabCod] = T1.[TrabCod]) LEFT JOIN [ACMTTRA10] T4 ON T4.[TTraCod] = T1.[TTraCod]) INNER JOIN [NMUSU10] T5 ON T5.[UseCod] = T1.[ActSupUseCod]) LEFT JOIN [NMUSU10] T6 ON T6.[UseCod] = T1.[ActReqUseCod])";
         if ( ! (String.IsNullOrEmpty(StringUtil.RTrim( AV10CActDes))) )
         {
            // Each clause starts with " and " so the leading connector can be cut the same way
            // whichever clause comes first.
            sWhereString = sWhereString + " and (T1.[CActDes] like @lV10CActDes)";
         }
         else
         {
            GXv_int1[0] = 1;
         }
         if ( ! (DateTime.MinValue==AV19FechaInicio) )
         {
            sWhereString = sWhereString + " and (T1.[CActFchIni] >= @AV19FechaInicio)";
         }
         else
         {
            GXv_int1[1] = 1;
         }
         if ( ! (DateTime.MinValue==AV18FechaFin) )
         {
            // Compares the activity's limit date with AV18FechaFin. The limit is the end date when
            // the reprogramming date equals the fixed literal, and the reprogramming date when the
            // end date is not later than it. Otherwise the CASE yields NULL, the comparison is not
            // true, and the row is excluded whenever this filter is set.
            sWhereString = sWhereString + " and (( CASE  WHEN (T1.[CActFchRepr] = convert( DATETIME, '17530101', 112 )) THEN T1.[CActFchFin] WHEN T1.[CActFchFin] <= T1.[CActFchRepr] THEN T1.[CActFchRepr] END) <= @AV18FechaFin)";
         }
         else
         {
            GXv_int1[2] = 1;
         }
         // Every clause is optional, so the first one that was appended opens the WHERE.
         if ( ! String.IsNullOrEmpty(sWhereString) )
         {
            // Substring(4) drops the first " and", so " and (A) and (B)" becomes " WHERE (A) and
            // (B)".
            scmdbuf = scmdbuf + " WHERE" + sWhereString.Substring(4);
         }
         // Rows come back in activity-code order, and the sheet keeps that order.
         scmdbuf = scmdbuf + " ORDER BY T1.[CActCod]";
         GXv_Object2[0] = scmdbuf;
         GXv_Object2[1] = GXv_int1;
         return GXv_Object2 ;
      }

      /// <summary>
      /// Only cursor 0 has dynamic text; the dynConstraints order matches the object list passed to
      /// dynParam in executePrivate.
      /// </summary>
      public override Object [] getDynamicStatement( int cursor ,
                                                     IGxContext context ,
                                                     Object [] dynConstraints )
      {
         switch ( cursor )
         {
               case 0 :
                     return conditional_P00272(context, (string)dynConstraints[0] , (DateTime)dynConstraints[1] , (DateTime)dynConstraints[2] , (string)dynConstraints[3] , (DateTime)dynConstraints[4] , (DateTime)dynConstraints[5] , (DateTime)dynConstraints[6] );
         }
         return base.getDynamicStatement(cursor, context, dynConstraints);
      }

      /// <summary>
      /// Index 0 is P00272 and index 1 is P00273, matching the cursor numbers passed to
      /// pr_default.execute and close.
      /// </summary>
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new ForEachCursor(def[1])
       };
      }

      /// <summary>
      /// Static, so the definitions are built on first use and then shared by every instance.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmP00273;
            // The activity code is NChar 16, matching the getString(2, 16) used on read; the
            // responsible code is NVarChar 20.
            prmP00273 = new Object[] {
            new Object[] {"@AV33VAR_CActCod",SqlDbType.NChar,16,0} ,
            new Object[] {"@AV28ResUseCod",SqlDbType.NVarChar,20,0}
            };
            Object[] prmP00272;
            prmP00272 = new Object[] {
            new Object[] {"@lV10CActDes",SqlDbType.NVarChar,1200,0} ,
            new Object[] {"@AV19FechaInicio",SqlDbType.DateTime,8,0} ,
            new Object[] {"@AV18FechaFin",SqlDbType.DateTime,8,0}
            };
            // P00272 carries only the placeholder "scmdbuf" as its text, because
            // conditional_P00272 supplies the real statement; P00273's SQL is fixed.
            def= new CursorDef[] {
                new CursorDef("P00272", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00272,100, GxCacheFrequency.OFF ,true,false )
               ,new CursorDef("P00273", "SELECT [ResUseCod], [CActCod] FROM [ACTRESP10] WHERE [CActCod] = @AV33VAR_CActCod and [ResUseCod] = @AV28ResUseCod ORDER BY [CActCod], [ResUseCod] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00273,1, GxCacheFrequency.OFF ,false,true )
            };
         }
      }

      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         // Columns are read by their 1-based position in the SELECT list and stored at buf indexes
         // that follow the array order in initialize. A nullable column takes two slots, the value
         // then its wasNull flag. getString(n, len) reads fixed-length text such as the
         // 16-character activity code.
         switch ( cursor )
         {
               case 0 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((bool[]) buf[1])[0] = rslt.wasNull(1);
                  ((string[]) buf[2])[0] = rslt.getString(2, 5);
                  ((bool[]) buf[3])[0] = rslt.wasNull(2);
                  ((string[]) buf[4])[0] = rslt.getString(3, 5);
                  ((bool[]) buf[5])[0] = rslt.wasNull(3);
                  ((string[]) buf[6])[0] = rslt.getVarchar(4);
                  ((bool[]) buf[7])[0] = rslt.wasNull(4);
                  ((string[]) buf[8])[0] = rslt.getVarchar(5);
                  ((DateTime[]) buf[9])[0] = rslt.getGXDate(6);
                  ((bool[]) buf[10])[0] = rslt.wasNull(6);
                  ((string[]) buf[11])[0] = rslt.getVarchar(7);
                  ((bool[]) buf[12])[0] = rslt.wasNull(7);
                  ((short[]) buf[13])[0] = rslt.getShort(8);
                  ((bool[]) buf[14])[0] = rslt.wasNull(8);
                  ((string[]) buf[15])[0] = rslt.getVarchar(9);
                  ((string[]) buf[16])[0] = rslt.getVarchar(10);
                  ((short[]) buf[17])[0] = rslt.getShort(11);
                  ((bool[]) buf[18])[0] = rslt.wasNull(11);
                  ((string[]) buf[19])[0] = rslt.getVarchar(12);
                  ((bool[]) buf[20])[0] = rslt.wasNull(12);
                  ((string[]) buf[21])[0] = rslt.getString(13, 16);
                  ((string[]) buf[22])[0] = rslt.getString(14, 20);
                  ((bool[]) buf[23])[0] = rslt.wasNull(14);
                  ((string[]) buf[24])[0] = rslt.getString(15, 20);
                  ((bool[]) buf[25])[0] = rslt.wasNull(15);
                  ((string[]) buf[26])[0] = rslt.getString(16, 30);
                  ((bool[]) buf[27])[0] = rslt.wasNull(16);
                  ((string[]) buf[28])[0] = rslt.getString(17, 20);
                  ((bool[]) buf[29])[0] = rslt.wasNull(17);
                  ((string[]) buf[30])[0] = rslt.getString(18, 20);
                  ((bool[]) buf[31])[0] = rslt.wasNull(18);
                  ((string[]) buf[32])[0] = rslt.getString(19, 30);
                  ((bool[]) buf[33])[0] = rslt.wasNull(19);
                  ((string[]) buf[34])[0] = rslt.getVarchar(20);
                  ((bool[]) buf[35])[0] = rslt.wasNull(20);
                  ((string[]) buf[36])[0] = rslt.getVarchar(21);
                  ((bool[]) buf[37])[0] = rslt.wasNull(21);
                  ((DateTime[]) buf[38])[0] = rslt.getGXDate(22);
                  ((bool[]) buf[39])[0] = rslt.wasNull(22);
                  ((DateTime[]) buf[40])[0] = rslt.getGXDate(23);
                  ((bool[]) buf[41])[0] = rslt.wasNull(23);
                  return;
               case 1 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((string[]) buf[1])[0] = rslt.getString(2, 16);
                  return;
         }
      }

      /// <summary>
      /// For cursor 0, parms begins with the three filter flags from conditional_P00272, followed
      /// by the values in prmP00272 order. A value is bound only when its flag is 0, and sIdx
      /// counts the bound values so placeholders are numbered consecutively. With only the two date
      /// filters set, the start date binds as 1 and the end date as 2.
      /// </summary>
      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
         switch ( cursor )
         {
               case 0 :
                  short sIdx;
                  sIdx = 0;
                  if ( (short)parms[0] == 0 )
                  {
                     sIdx = (short)(sIdx+1);
                     stmt.SetParameter(sIdx, (string)parms[3]);
                  }
                  if ( (short)parms[1] == 0 )
                  {
                     sIdx = (short)(sIdx+1);
                     stmt.SetParameter(sIdx, (DateTime)parms[4]);
                  }
                  if ( (short)parms[2] == 0 )
                  {
                     sIdx = (short)(sIdx+1);
                     stmt.SetParameter(sIdx, (DateTime)parms[5]);
                  }
                  return;
               case 1 :
                  // Cursor 1 always binds both values: the activity code first, then the
                  // responsible code.
                  stmt.SetParameter(1, (string)parms[0]);
                  stmt.SetParameter(2, (string)parms[1]);
                  return;
         }
      }

   }

}
