/*
 * Builds an Excel workbook that lists, for each task matching the caller's description and date
 * filters and belonging to the supervisor code stored in the web session, every recorded activity
 * with its collaborator, date, times and minutes spent, followed by a total per task. The execute
 * entry points copy the inputs into fields, initialize creates the workbook and the cursor
 * buffers, and executePrivate reads tasks through cursor 0 while S111 and S121 write each task's
 * activity rows and total. S131 checks the workbook error code after opening and after saving. The
 * helper class builds the task query at run time and maps fetched columns into the procedure's
 * one-element buffers.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Http;
using GeneXus.Office;
using GeneXus.Procedure;
using GeneXus.Utils;
using System.Threading;
namespace GeneXus.Programs {
/// <summary>
/// Inputs, outputs, cursor buffers and the current row all live in instance fields, so initialize
/// must run before executePrivate: it creates the workbook object and the data-store provider that
/// executePrivate uses.
/// </summary>
public class pract_excel_tiempo_empleado : GXProcedure
{
   /// <summary>
   /// Standalone entry: the object creates its own context and loads the data stores, and IsMain
   /// set to true makes cleanup close the connections when the run ends.
   /// </summary>
   public pract_excel_tiempo_empleado( )
   {
      context = new GxContext( ) ;
      DataStoreUtil.LoadDataStores( context);
      dsAFPrivado = context.GetDataStore("AFPrivado");
      dsDefault = context.GetDataStore("Default");
      IsMain = true;
      context.SetDefaultTheme("TemaAdminLTE");
   }

   /// <summary>
   /// Called from another program: the caller's context is shared, and IsMain false leaves closing
   /// the connections to the caller.
   /// </summary>
   public pract_excel_tiempo_empleado( IGxContext context )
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
   /// Synchronous run. Filename and error message start empty so an early stop still returns
   /// defined values; after a workbook error the filename comes back empty and the message holds
   /// the workbook's error description.
   /// </summary>
   public void execute( string aP0_CActDes ,
                        DateTime aP1_FechaInicio ,
                        DateTime aP2_FechaFin ,
                        out string aP3_Filename ,
                        out string aP4_ErrorMessage )
   {
      this.AV12CActDes = aP0_CActDes;
      this.AV24FechaInicio = aP1_FechaInicio;
      this.AV23FechaFin = aP2_FechaFin;
      this.AV25Filename = "" ;
      this.AV20ErrorMessage = "" ;
      initialize();
      executePrivate();
      aP3_Filename=this.AV25Filename;
      aP4_ErrorMessage=this.AV20ErrorMessage;
   }

   /// <summary>
   /// Same run as execute, but the error message is the return value, and an empty string means no
   /// workbook error was seen.
   /// </summary>
   public string executeUdp( string aP0_CActDes ,
                             DateTime aP1_FechaInicio ,
                             DateTime aP2_FechaFin ,
                             out string aP3_Filename )
   {
      execute(aP0_CActDes, aP1_FechaInicio, aP2_FechaFin, out aP3_Filename, out aP4_ErrorMessage);
      return AV20ErrorMessage ;
   }

   /// <summary>
   /// Runs the report on a thread-pool thread using a fresh instance that receives the inputs and
   /// the caller's submit configuration; the method returns without waiting for that run to finish.
   /// </summary>
   public void executeSubmit( string aP0_CActDes ,
                              DateTime aP1_FechaInicio ,
                              DateTime aP2_FechaFin ,
                              out string aP3_Filename ,
                              out string aP4_ErrorMessage )
   {
      pract_excel_tiempo_empleado objpract_excel_tiempo_empleado;
      objpract_excel_tiempo_empleado = new pract_excel_tiempo_empleado();
      objpract_excel_tiempo_empleado.AV12CActDes = aP0_CActDes;
      objpract_excel_tiempo_empleado.AV24FechaInicio = aP1_FechaInicio;
      objpract_excel_tiempo_empleado.AV23FechaFin = aP2_FechaFin;
      objpract_excel_tiempo_empleado.AV25Filename = "" ;
      objpract_excel_tiempo_empleado.AV20ErrorMessage = "" ;
      objpract_excel_tiempo_empleado.context.SetSubmitInitialConfig(context);
      objpract_excel_tiempo_empleado.initialize();
      ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objpract_excel_tiempo_empleado);
      aP3_Filename=this.AV25Filename;
      aP4_ErrorMessage=this.AV20ErrorMessage;
   }

   private void executePrivateCatch( object stateInfo )
   {
      try
      {
         ((pract_excel_tiempo_empleado)stateInfo).executePrivate();
      }
      catch ( Exception e )
      {
         // Exceptions from the background run are written to the event log under "Design" before
         // being rethrown.
         GXUtil.SaveToEventLog( "Design", e);
         throw e ;
      }
   }

   /// <summary>
   /// Row layout traced for a task with two activities starting at row 2: task title on row 2,
   /// column headers on row 3 in columns 2 to 8, activities on rows 4 and 5, total on row 6, and
   /// the next task title on row 7.
   /// </summary>
   void executePrivate( )
   {
      AV30Random = (int)(NumberUtil.Random( )*10000);
      // Example: a random fraction of 0.1234 becomes 1234, and the file name is
      // FORMATOS/PRSEG_EXCEL_TIEMPO_EMPLEADO-1234.xlsx; Str pads the number to width 8 and Trim
      // strips that padding.
      AV25Filename = "FORMATOS/PRSEG_EXCEL_TIEMPO_EMPLEADO-" + StringUtil.Trim( StringUtil.Str( AV30Random, 8, 0)) + ".xlsx";
      // This session value restricts the report to tasks whose ActSupUseCod equals it; the query
      // always includes this condition.
      AV9ActSupUseCod = AV41WEBSESSION.Get("SES_CODIGO_USUARIO");
      AV21ExcelDocument.Open(AV25Filename);
      // If opening the workbook failed, S131 empties the filename, stores the message and sets
      // returnInSub, and the run stops here.
      S131 ();
      if ( returnInSub )
      {
         cleanup();
         return  ;
      }
      // Clearing removes any existing content so the title always lands in row 1 of an empty
      // sheet.
      AV21ExcelDocument.Clear();
      AV14CellRow = 1;
      AV26FirstColumn = 1;
      AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn, 1, 1).Bold = 1;
      AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn, 1, 1).Text = "MINUTOS EMPLEADOS POR TAREAS ";
      AV14CellRow = 2;
      /* Using cursor P00292 */
      pr_default.dynParam(0, new Object[]{ new Object[]{ AV12CActDes ,
                                                         AV24FechaInicio ,
                                                         AV23FechaFin ,
                                                         A215CActDes ,
                                                         A221CActFchIni ,
                                                         A219CActFchFin ,
                                                         A224CActFchRepr ,
                                                         AV9ActSupUseCod ,
                                                         A6ActSupUseCod } ,
                                           new int[] {
                                           7, 8, 8, 7, 10, 8, 10, 8, 10, 8, 10, 7, 7
                                           }
      });
      // The dynParam call above hands the filter values to conditional_P00292, which drops each
      // empty filter. Here the description gets a trailing %, and the SQL wraps it in '%' on both
      // sides: input "ABC " becomes "ABC%", the pattern becomes '%ABC%%', and any description
      // containing ABC matches.
      lV12CActDes = StringUtil.Concat( StringUtil.RTrim( AV12CActDes), "%", "");
      /* Using cursor P00292 */
      pr_default.execute(0, new Object[] {AV9ActSupUseCod, lV12CActDes, AV24FechaInicio, AV23FechaFin});
      // Status 101 means cursor 0 has no more rows; each pass copies the current row out of the
      // one-element buffers that getResults fills.
      while ( (pr_default.getStatus(0) != 101) )
      {
         A6ActSupUseCod = P00292_A6ActSupUseCod[0] ;
         A221CActFchIni = P00292_A221CActFchIni[0] ;
         n221CActFchIni = P00292_n221CActFchIni[0] ;
         A215CActDes = P00292_A215CActDes[0] ;
         n215CActDes = P00292_n215CActDes[0] ;
         A1CActCod = P00292_A1CActCod[0] ;
         A224CActFchRepr = P00292_A224CActFchRepr[0] ;
         n224CActFchRepr = P00292_n224CActFchRepr[0] ;
         A219CActFchFin = P00292_A219CActFchFin[0] ;
         n219CActFchFin = P00292_n219CActFchFin[0] ;
         // The limit date follows the same three-way choice as the CASE in the task query: with no
         // reprogrammed date (MinValue) it is the end date; end 10 March and reprogrammed 15 March
         // give 15 March; end 20 March and reprogrammed 15 March give MinValue.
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
         // S111 binds this task code to fetch the task's activities.
         AV38VAR_CActCod = A1CActCod;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn, 1, 1).Text = "TAREA: " + A215CActDes;
         AV14CellRow = AV14CellRow+1;
         // The headers occupy columns 2 to 8, leaving column 1 for the task title line.
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+1, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+1, 1, 1).Text = "COLABORADOR";
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+2, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+2, 1, 1).Text = "FECHA DE ACTIVIDAD";
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+3, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+3, 1, 1).Text = "TIPO DE ACTIVIDAD ";
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+4, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+4, 1, 1).Text = "ACTIVIDAD REALIZADA";
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+5, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+5, 1, 1).Text = "HORA DE INICIO";
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+6, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+6, 1, 1).Text = "HORA FIN";
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+7, 1, 1).Bold = 1;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+7, 1, 1).Text = "MINUTOS EMPLEADOS";
         AV14CellRow = AV14CellRow+1;
         // S111 writes one row per activity and leaves AV14CellRow on the row after the last one,
         // where S121 then writes the total; a task with no activities gets a total of 0 right
         // under its headers.
         S111 ();
         if ( returnInSub )
         {
            // Cursor 0 is closed before cleanup so it is released when the loop is left early.
            pr_default.close(0);
            cleanup();
            return  ;
         }
         S121 ();
         if ( returnInSub )
         {
            pr_default.close(0);
            cleanup();
            return  ;
         }
         // Steps past the total row so the next task title starts on the following row.
         AV14CellRow = AV14CellRow+1;
         pr_default.readNext(0);
      }
      pr_default.close(0);
      // Saving comes before the error check, so a failed save empties the filename and reports the
      // workbook's message instead.
      AV21ExcelDocument.Save();
      S131 ();
      if ( returnInSub )
      {
         cleanup();
         return  ;
      }
      // On the error paths the workbook is closed inside S131, so this close runs only after a
      // successful save.
      AV21ExcelDocument.Close();
      cleanup();
   }

   /// <summary>
   /// Writes one row per activity of the current task and adds its minutes to AV33TOTAL_TIEMPO_TAREA.
   /// The cursor orders rows by user code, so each collaborator's activities stay together.
   /// </summary>
   protected void S111( )
   {
      // The total restarts at zero for every task; AV14CellRow is not reset, so rows continue
      // below the headers.
      AV33TOTAL_TIEMPO_TAREA = 0;
      AV8ActUseNomC = "";
      /* Using cursor P00293 */
      pr_default.execute(1, new Object[] {AV38VAR_CActCod});
      while ( (pr_default.getStatus(1) != 101) )
      {
         A35TrabCod_ST = P00293_A35TrabCod_ST[0] ;
         A36TActCod_ST = P00293_A36TActCod_ST[0] ;
         n36TActCod_ST = P00293_n36TActCod_ST[0] ;
         A1CActCod = P00293_A1CActCod[0] ;
         A40ActHorFin = P00293_A40ActHorFin[0] ;
         A39ActHorIni = P00293_A39ActHorIni[0] ;
         A38ActFch = P00293_A38ActFch[0] ;
         A578TActDes_ST = P00293_A578TActDes_ST[0] ;
         A162ActDes = P00293_A162ActDes[0] ;
         A180ActUseApeMat = P00293_A180ActUseApeMat[0] ;
         n180ActUseApeMat = P00293_n180ActUseApeMat[0] ;
         A181ActUseApePat = P00293_A181ActUseApePat[0] ;
         n181ActUseApePat = P00293_n181ActUseApePat[0] ;
         A182ActUseNom = P00293_A182ActUseNom[0] ;
         n182ActUseNom = P00293_n182ActUseNom[0] ;
         A37ActUseCod = P00293_A37ActUseCod[0] ;
         A33ActNro = P00293_A33ActNro[0] ;
         A578TActDes_ST = P00293_A578TActDes_ST[0] ;
         A180ActUseApeMat = P00293_A180ActUseApeMat[0] ;
         n180ActUseApeMat = P00293_n180ActUseApeMat[0] ;
         A181ActUseApePat = P00293_A181ActUseApePat[0] ;
         n181ActUseApePat = P00293_n181ActUseApePat[0] ;
         A182ActUseNom = P00293_A182ActUseNom[0] ;
         n182ActUseNom = P00293_n182ActUseNom[0] ;
         // Joins the trimmed user code, " - ", then A182ActUseNom, A181ActUseApePat and
         // A180ActUseApeMat separated by single spaces: parts "U01", "N", "P", "M" give "U01 - N P
         // M"; an empty part leaves a doubled space.
         A183ActUseNomC = StringUtil.Trim( A37ActUseCod) + " - " + StringUtil.Trim( A182ActUseNom) + " " + StringUtil.Trim( A181ActUseApePat) + " " + StringUtil.Trim( A180ActUseApeMat);
         // Only hour and minute count, so seconds and the date part are ignored: a start of 09:15
         // and an end of 10:40 give 640 - 555 = 85 minutes, and an end earlier than the start
         // gives a negative count.
         AV39VAR1_MINU = DateTimeUtil.Hour( A40ActHorFin)*60+DateTimeUtil.Minute( A40ActHorFin);
         AV40VAR2_MINU = DateTimeUtil.Hour( A39ActHorIni)*60+DateTimeUtil.Minute( A39ActHorIni);
         AV39VAR1_MINU = AV39VAR1_MINU-AV40VAR2_MINU;
         // The running total is reset for each task in S111. It feeds the total row written by
         // S121.
         AV33TOTAL_TIEMPO_TAREA = AV33TOTAL_TIEMPO_TAREA+AV39VAR1_MINU;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+1, 1, 1).Text = A183ActUseNomC;
         // The date format is set before each date cell so the activity date is shown with "/"
         // separators.
         AV21ExcelDocument.SetDateFormat(context, 8, 5, 0, 3, "/", ":", " ");
         // ResetTime drops the time portion, so the cell holds only the activity date.
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+2, 1, 1).Date = DateTimeUtil.ResetTime( A38ActFch );
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+3, 1, 1).Text = A578TActDes_ST;
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+4, 1, 1).Text = A162ActDes;
         // Start and end times are written as formatted text, while the minutes go in as a number
         // so the sheet can sum or sort them.
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+5, 1, 1).Text = StringUtil.Trim( context.localUtil.TToC( A39ActHorIni, 0, 5, 0, 3, "/", ":", " "));
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+6, 1, 1).Text = StringUtil.Trim( context.localUtil.TToC( A40ActHorFin, 0, 5, 0, 3, "/", ":", " "));
         AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+7, 1, 1).Number = AV39VAR1_MINU;
         AV14CellRow = AV14CellRow+1;
         pr_default.readNext(1);
      }
      // Cursor 1 is closed after each task so the next task can execute it again with a new code.
      pr_default.close(1);
   }

   /// <summary>
   /// Writes the bold label in column 7 and the task total in column 8 on the current row; the
   /// caller advances the row afterwards.
   /// </summary>
   protected void S121( )
   {
      AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+6, 1, 1).Text = " TOTAL EMPLEADO ";
      AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+6, 1, 1).Bold = 1;
      AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+7, 1, 1).Number = AV33TOTAL_TIEMPO_TAREA;
      AV21ExcelDocument.get_Cells(AV14CellRow, AV26FirstColumn+7, 1, 1).Bold = 1;
   }

   /// <summary>
   /// Any nonzero workbook error code empties the filename, copies the error description, closes
   /// the workbook and sets returnInSub, which makes executePrivate call cleanup and return.
   /// Nothing shown resets returnInSub, so one error ends the run.
   /// </summary>
   protected void S131( )
   {
      if ( AV21ExcelDocument.ErrCode != 0 )
      {
         AV25Filename = "";
         AV20ErrorMessage = AV21ExcelDocument.ErrDescription;
         AV21ExcelDocument.Close();
         returnInSub = true;
         return;
      }
   }

   /// <summary>
   /// Connections are closed only for a standalone run (IsMain); a called instance leaves them open
   /// for its caller.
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

   protected void CloseOpenCursors( )
   {
   }

   public override void initialize( )
   {
      AV9ActSupUseCod = "";
      // The session supplies the supervisor code read in executePrivate.
      AV41WEBSESSION = context.GetSession();
      // A new workbook object is created for each run; executePrivate names the file when it opens
      // it.
      AV21ExcelDocument = new GeneXus.Office.ExcelDocumentI();
      scmdbuf = "";
      lV12CActDes = "";
      A215CActDes = "";
      A221CActFchIni = DateTime.MinValue;
      A219CActFchFin = DateTime.MinValue;
      A224CActFchRepr = DateTime.MinValue;
      A6ActSupUseCod = "";
      // Each buffer holds a single fetched row: getResults overwrites element 0 on every fetch,
      // and the loops copy it into the A fields.
      P00292_A6ActSupUseCod = new string[] {""} ;
      P00292_A221CActFchIni = new DateTime[] {DateTime.MinValue} ;
      P00292_n221CActFchIni = new bool[] {false} ;
      P00292_A215CActDes = new string[] {""} ;
      P00292_n215CActDes = new bool[] {false} ;
      P00292_A1CActCod = new string[] {""} ;
      P00292_A224CActFchRepr = new DateTime[] {DateTime.MinValue} ;
      P00292_n224CActFchRepr = new bool[] {false} ;
      P00292_A219CActFchFin = new DateTime[] {DateTime.MinValue} ;
      P00292_n219CActFchFin = new bool[] {false} ;
      A1CActCod = "";
      A223CActFchLim = DateTime.MinValue;
      AV38VAR_CActCod = "";
      AV8ActUseNomC = "";
      P00293_A35TrabCod_ST = new string[] {""} ;
      P00293_A36TActCod_ST = new string[] {""} ;
      P00293_n36TActCod_ST = new bool[] {false} ;
      P00293_A1CActCod = new string[] {""} ;
      P00293_A40ActHorFin = new DateTime[] {DateTime.MinValue} ;
      P00293_A39ActHorIni = new DateTime[] {DateTime.MinValue} ;
      P00293_A38ActFch = new DateTime[] {DateTime.MinValue} ;
      P00293_A578TActDes_ST = new string[] {""} ;
      P00293_A162ActDes = new string[] {""} ;
      P00293_A180ActUseApeMat = new string[] {""} ;
      P00293_n180ActUseApeMat = new bool[] {false} ;
      P00293_A181ActUseApePat = new string[] {""} ;
      P00293_n181ActUseApePat = new bool[] {false} ;
      P00293_A182ActUseNom = new string[] {""} ;
      P00293_n182ActUseNom = new bool[] {false} ;
      P00293_A37ActUseCod = new string[] {""} ;
      P00293_A33ActNro = new int[1] ;
      A35TrabCod_ST = "";
      A36TActCod_ST = "";
      A40ActHorFin = DateTime.MinValue;
      A39ActHorIni = DateTime.MinValue;
      A38ActFch = DateTime.MinValue;
      A578TActDes_ST = "";
      A162ActDes = "";
      A180ActUseApeMat = "";
      A181ActUseApePat = "";
      A182ActUseNom = "";
      A37ActUseCod = "";
      A183ActUseNomC = "";
      // Inner group 0 belongs to cursor 0 and group 1 to cursor 1, and within each group the array
      // order must match the buf indexes in getResults; for example buf[5] of cursor 0 is
      // P00292_A1CActCod, the task code.
      pr_default = new DataStoreProvider(context, new pract_excel_tiempo_empleado__default(),
         new Object[][] {
             new Object[] {
            P00292_A6ActSupUseCod, P00292_A221CActFchIni, P00292_n221CActFchIni, P00292_A215CActDes, P00292_n215CActDes, P00292_A1CActCod, P00292_A224CActFchRepr, P00292_n224CActFchRepr, P00292_A219CActFchFin, P00292_n219CActFchFin
            }
            , new Object[] {
            P00293_A35TrabCod_ST, P00293_A36TActCod_ST, P00293_n36TActCod_ST, P00293_A1CActCod, P00293_A40ActHorFin, P00293_A39ActHorIni, P00293_A38ActFch, P00293_A578TActDes_ST, P00293_A162ActDes, P00293_A180ActUseApeMat,
            P00293_n180ActUseApeMat, P00293_A181ActUseApePat, P00293_n181ActUseApePat, P00293_A182ActUseNom, P00293_n182ActUseNom, P00293_A37ActUseCod, P00293_A33ActNro
            }
         }
      );
      // Clears the context error code before the run starts.
      context.Gx_err = 0;
   }

   /// <summary>
   /// Sum of minutes for the task being written; S111 resets it and S121 writes it.
   /// </summary>
   private int AV33TOTAL_TIEMPO_TAREA ;
   private int AV30Random ;
   /// <summary>
   /// Next sheet row to write; it only grows during a run, starting at 1 for the title.
   /// </summary>
   private int AV14CellRow ;
   /// <summary>
   /// Column 1 holds titles; activity data goes in columns 2 to 8, offset from this value.
   /// </summary>
   private int AV26FirstColumn ;
   private int A33ActNro ;
   private int AV39VAR1_MINU ;
   private int AV40VAR2_MINU ;
   private string scmdbuf ;
   private string A1CActCod ;
   private string AV38VAR_CActCod ;
   private string A35TrabCod_ST ;
   private string A36TActCod_ST ;
   private string A180ActUseApeMat ;
   private string A181ActUseApePat ;
   private string A182ActUseNom ;
   private DateTime A40ActHorFin ;
   private DateTime A39ActHorIni ;
   private DateTime AV24FechaInicio ;
   private DateTime AV23FechaFin ;
   private DateTime A221CActFchIni ;
   private DateTime A219CActFchFin ;
   private DateTime A224CActFchRepr ;
   private DateTime A223CActFchLim ;
   private DateTime A38ActFch ;
   /// <summary>
   /// Set only by S131 when the workbook reports an error; executePrivate checks it after each
   /// subroutine.
   /// </summary>
   private bool returnInSub ;
   private bool n221CActFchIni ;
   private bool n215CActDes ;
   private bool n224CActFchRepr ;
   private bool n219CActFchFin ;
   private bool n36TActCod_ST ;
   private bool n180ActUseApeMat ;
   private bool n181ActUseApePat ;
   private bool n182ActUseNom ;
   private string AV12CActDes ;
   private string AV20ErrorMessage ;
   private string AV25Filename ;
   private string AV9ActSupUseCod ;
   private string lV12CActDes ;
   private string A215CActDes ;
   private string A6ActSupUseCod ;
   private string AV8ActUseNomC ;
   private string A578TActDes_ST ;
   private string A162ActDes ;
   private string A37ActUseCod ;
   private string A183ActUseNomC ;
   private IGxSession AV41WEBSESSION ;
   private IGxDataStore dsAFPrivado ;
   private IGxDataStore dsDefault ;
   private IDataStoreProvider pr_default ;
   private string[] P00292_A6ActSupUseCod ;
   private DateTime[] P00292_A221CActFchIni ;
   private bool[] P00292_n221CActFchIni ;
   private string[] P00292_A215CActDes ;
   private bool[] P00292_n215CActDes ;
   private string[] P00292_A1CActCod ;
   private DateTime[] P00292_A224CActFchRepr ;
   private bool[] P00292_n224CActFchRepr ;
   private DateTime[] P00292_A219CActFchFin ;
   private bool[] P00292_n219CActFchFin ;
   private string[] P00293_A35TrabCod_ST ;
   private string[] P00293_A36TActCod_ST ;
   private bool[] P00293_n36TActCod_ST ;
   private string[] P00293_A1CActCod ;
   private DateTime[] P00293_A40ActHorFin ;
   private DateTime[] P00293_A39ActHorIni ;
   private DateTime[] P00293_A38ActFch ;
   private string[] P00293_A578TActDes_ST ;
   private string[] P00293_A162ActDes ;
   private string[] P00293_A180ActUseApeMat ;
   private bool[] P00293_n180ActUseApeMat ;
   private string[] P00293_A181ActUseApePat ;
   private bool[] P00293_n181ActUseApePat ;
   private string[] P00293_A182ActUseNom ;
   private bool[] P00293_n182ActUseNom ;
   private string[] P00293_A37ActUseCod ;
   private int[] P00293_A33ActNro ;
   private string aP3_Filename ;
   private string aP4_ErrorMessage ;
   private GeneXus.Office.ExcelDocumentI AV21ExcelDocument ;
}

/// <summary>
/// Defines the two cursors, builds the task query text from the filters that are set, binds
/// parameters and maps fetched columns into the procedure's buffers.
/// </summary>
public class pract_excel_tiempo_empleado__default : DataStoreHelperBase, IDataStoreHelper
{
   public ICursor[] getCursors( )
   {
      cursorDefinitions();
      // The array positions are the cursor numbers the procedure passes to execute, readNext and
      // close.
      return new Cursor[] {
       new ForEachCursor(def[0])
      ,new ForEachCursor(def[1])
    };
   }

   /// <summary>
   /// Static, so the definitions are built once and shared by every instance; cursorDefinitions
   /// builds them only while def is null.
   /// </summary>
   private static CursorDef[] def;
   /// <summary>
   /// Builds the task query. Each optional filter is appended only when its value is set, and a
   /// matching flag is returned alongside the text so setParameters binds only the placeholders
   /// that actually appear.
   /// </summary>
   protected Object[] conditional_P00292(IGxContext context, string AV12CActDes ,
                                         DateTime AV24FechaInicio ,
                                         DateTime AV23FechaFin ,
                                         string A215CActDes ,
                                         DateTime A221CActFchIni ,
                                         DateTime A219CActFchFin ,
                                         DateTime A224CActFchRepr ,
                                         string AV9ActSupUseCod ,
                                         string A6ActSupUseCod )
   {
      String sWhereString = "";
      String scmdbuf;
      short[] GXv_int1 = new short[4];
      Object[] GXv_Object2 = new Object[2];
      scmdbuf = "SELECT [ActSupUseCod], [CActFchIni], [CActDes], [CActCod], [CActFchRepr], [CActFchFin] FROM [ACMACTI10]";
      // The supervisor condition is always present, so its parameter is always the first one
      // bound.
      scmdbuf = scmdbuf + " WHERE ([ActSupUseCod] = @AV9ActSupUseCod)";
      if ( ! (String.IsNullOrEmpty(StringUtil.RTrim( AV12CActDes))) )
      {
         sWhereString = sWhereString + " and ([CActDes] like '%' + @lV12CActDes + '%')";
      }
      else
      {
         // Flag 0 is never set and stays 0, which keeps the supervisor bound; flags 1 to 3 become
         // 1 when the description, start date or end date filter is omitted.
         GXv_int1[1] = 1;
      }
      // DateTime.MinValue stands for "no start date", so the start condition is left out.
      if ( ! (DateTime.MinValue==AV24FechaInicio) )
      {
         sWhereString = sWhereString + " and ([CActFchIni] >= @AV24FechaInicio)";
      }
      else
      {
         GXv_int1[2] = 1;
      }
      if ( ! (DateTime.MinValue==AV23FechaFin) )
      {
         // The CASE has no ELSE, so a task whose end date is later than its reprogrammed date
         // yields NULL, the comparison is not true, and that task is excluded while an end-date
         // filter is given.
         sWhereString = sWhereString + " and (( CASE  WHEN ([CActFchRepr] = convert( DATETIME, '17530101', 112 )) THEN [CActFchFin] WHEN [CActFchFin] <= [CActFchRepr] THEN [CActFchRepr] END) <= @AV23FechaFin)";
      }
      else
      {
         GXv_int1[3] = 1;
      }
      scmdbuf = scmdbuf + sWhereString;
      scmdbuf = scmdbuf + " ORDER BY [ActSupUseCod]";
      GXv_Object2[0] = scmdbuf;
      GXv_Object2[1] = GXv_int1;
      return GXv_Object2 ;
   }

   public override Object [] getDynamicStatement( int cursor ,
                                                  IGxContext context ,
                                                  Object [] dynConstraints )
   {
      switch ( cursor )
      {
            case 0 :
                  // The positional casts must follow the order of the values in the dynParam call
                  // in executePrivate.
                  return conditional_P00292(context, (string)dynConstraints[0] , (DateTime)dynConstraints[1] , (DateTime)dynConstraints[2] , (string)dynConstraints[3] , (DateTime)dynConstraints[4] , (DateTime)dynConstraints[5] , (DateTime)dynConstraints[6] , (string)dynConstraints[7] , (string)dynConstraints[8] );
      }
      return base.getDynamicStatement(cursor, context, dynConstraints);
   }

   private void cursorDefinitions( )
   {
      if ( def == null )
      {
         Object[] prmP00293;
         prmP00293 = new Object[] {
         new Object[] {"@AV38VAR_CActCod",SqlDbType.NChar,16,0}
         };
         Object[] prmP00292;
         prmP00292 = new Object[] {
         new Object[] {"@AV9ActSupUseCod",SqlDbType.NVarChar,20,0} ,
         new Object[] {"@lV12CActDes",SqlDbType.NVarChar,1200,0} ,
         new Object[] {"@AV24FechaInicio",SqlDbType.DateTime,8,0} ,
         new Object[] {"@AV23FechaFin",SqlDbType.DateTime,8,0}
         };
         // Cursor P00292 has no fixed SQL: its text comes from getDynamicStatement on each run.
         // P00293 has fixed SQL with a single task-code parameter and caching turned off.
         def= new CursorDef[] {
             new CursorDef("P00292", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00292,100, GxCacheFrequency.TIME_TO_TIME ,true,false )
            ,new CursorDef("P00293", "SELECT T1.[TrabCod_ST] AS TrabCod_ST, T1.[TActCod_ST] AS TActCod_ST, T1.[CActCod], T1.[ActHorFin], T1.[ActHorIni], T1.[ActFch], T2.[TActDes] AS TActDes_ST, T1.[ActDes], T3.[UseApeMat] AS ActUseApeMat, T3.[UseApePat] AS ActUseApePat, T3.[UseNom] AS ActUseNom, T1.[UseCod] AS ActUseCod, T1.[ActNro] FROM (([ACTACTI10] T1 LEFT JOIN [ACMTTAC10] T2 ON T2.[TrabCod] = T1.[TrabCod_ST] AND T2.[TActCod] = T1.[TActCod_ST]) INNER JOIN [NMUSU10] T3 ON T3.[UseCod] = T1.[UseCod]) WHERE T1.[CActCod] = @AV38VAR_CActCod ORDER BY T1.[CActCod], T1.[UseCod] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00293,100, GxCacheFrequency.OFF ,false,false )
         };
      }
   }

   /// <summary>
   /// Each wasNull call follows the read of the same column and sets the null flag stored next to
   /// that value's buffer.
   /// </summary>
   public void getResults( int cursor ,
                           IFieldGetter rslt ,
                           Object[] buf )
   {
      switch ( cursor )
      {
            // getString(4, 16) reads the task code with length 16, the same size cursor 1 uses for
            // its parameter.
            case 0 :
               ((string[]) buf[0])[0] = rslt.getVarchar(1);
               ((DateTime[]) buf[1])[0] = rslt.getGXDate(2);
               ((bool[]) buf[2])[0] = rslt.wasNull(2);
               ((string[]) buf[3])[0] = rslt.getVarchar(3);
               ((bool[]) buf[4])[0] = rslt.wasNull(3);
               ((string[]) buf[5])[0] = rslt.getString(4, 16);
               ((DateTime[]) buf[6])[0] = rslt.getGXDate(5);
               ((bool[]) buf[7])[0] = rslt.wasNull(5);
               ((DateTime[]) buf[8])[0] = rslt.getGXDate(6);
               ((bool[]) buf[9])[0] = rslt.wasNull(6);
               return;
            case 1 :
               ((string[]) buf[0])[0] = rslt.getString(1, 5);
               ((string[]) buf[1])[0] = rslt.getString(2, 2);
               ((bool[]) buf[2])[0] = rslt.wasNull(2);
               ((string[]) buf[3])[0] = rslt.getString(3, 16);
               ((DateTime[]) buf[4])[0] = rslt.getGXDateTime(4);
               ((DateTime[]) buf[5])[0] = rslt.getGXDateTime(5);
               ((DateTime[]) buf[6])[0] = rslt.getGXDate(6);
               ((string[]) buf[7])[0] = rslt.getVarchar(7);
               ((string[]) buf[8])[0] = rslt.getVarchar(8);
               ((string[]) buf[9])[0] = rslt.getString(9, 20);
               ((bool[]) buf[10])[0] = rslt.wasNull(9);
               ((string[]) buf[11])[0] = rslt.getString(10, 20);
               ((bool[]) buf[12])[0] = rslt.wasNull(10);
               ((string[]) buf[13])[0] = rslt.getString(11, 30);
               ((bool[]) buf[14])[0] = rslt.wasNull(11);
               ((string[]) buf[15])[0] = rslt.getVarchar(12);
               ((int[]) buf[16])[0] = rslt.getInt(13);
               return;
      }
   }

   public void setParameters( int cursor ,
                              IFieldSetter stmt ,
                              Object[] parms )
   {
      switch ( cursor )
      {
            case 0 :
               // sIdx advances only for values that are bound, so placeholder numbers stay
               // consecutive. Example: with an empty description and both dates set, the flags are
               // 0,1,0,0, and the supervisor, start date and end date are bound at positions 1, 2
               // and 3.
               short sIdx;
               sIdx = 0;
               // Positions 0 to 3 hold the skip flags; a zero binds the matching value from
               // positions 4 to 7.
               if ( (short)parms[0] == 0 )
               {
                  sIdx = (short)(sIdx+1);
                  stmt.SetParameter(sIdx, (string)parms[4]);
               }
               if ( (short)parms[1] == 0 )
               {
                  sIdx = (short)(sIdx+1);
                  stmt.SetParameter(sIdx, (string)parms[5]);
               }
               if ( (short)parms[2] == 0 )
               {
                  sIdx = (short)(sIdx+1);
                  stmt.SetParameter(sIdx, (DateTime)parms[6]);
               }
               if ( (short)parms[3] == 0 )
               {
                  sIdx = (short)(sIdx+1);
                  stmt.SetParameter(sIdx, (DateTime)parms[7]);
               }
               return;
            case 1 :
               // Cursor 1 always has exactly one parameter, the task code.
               stmt.SetParameter(1, (string)parms[0]);
               return;
      }
   }

}
}
