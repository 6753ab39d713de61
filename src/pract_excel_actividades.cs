/*
 * Exports activity records to a new .xlsx workbook and returns either its path or an error text. A
 * caller enters through execute, executeUdp or executeSubmit. Each stores the description prefix
 * and date bounds in fields, then initialize prepares the session, the workbook object, the result
 * buffers and the data store provider before executePrivate runs. executePrivate writes an
 * 18-column header, gathers the user codes whose activities are listed, and copies cursor P00232
 * row by row into the sheet. pract_excel_actividades__default builds that cursor's SQL in
 * conditional_P00232, binds its parameters in the same order in setParameters, and fills the
 * one-slot buffers in getResults. S111 is checked after opening and after saving the workbook, and
 * it stops the run on a workbook error.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Office;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	/// <summary>
	/// Keeps all run state in fields, so one instance serves one run. The entry methods set the
	/// inputs, and the outputs are read back from AV19Filename and AV14ErrorMessage.
	/// </summary>
	public class pract_excel_actividades : GXProcedure
	{
		/// <summary>
		/// Standalone constructor: it creates its own context and loads the data stores. IsMain =
		/// true makes cleanup close the connections this instance opened.
		/// </summary>
		public pract_excel_actividades( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		/// <summary>
		/// Constructor for calls from other programs: it shares the caller's context. IsMain =
		/// false keeps cleanup from closing connections the caller still uses.
		/// </summary>
		public pract_excel_actividades( IGxContext context )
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
		/// Runs the export on the calling thread. AV19Filename keeps the generated path only if
		/// both workbook checks in executePrivate pass; otherwise it is blanked and
		/// AV14ErrorMessage holds the workbook's error description. A blank description or a
		/// MinValue date drops that filter from the query.
		/// </summary>
		public void execute( string aP0_CActDes ,
							 string aP1_ResUseCod ,
							 DateTime aP2_FechaInicio ,
							 DateTime aP3_FechaFin ,
							 out string aP4_Filename ,
							 out string aP5_ErrorMessage )
		{
			this.AV10CActDes = aP0_CActDes;
			this.AV26ResUseCod = aP1_ResUseCod;
			this.AV18FechaInicio = aP2_FechaInicio;
			this.AV17FechaFin = aP3_FechaFin;
			// Both outputs are reset before the run, so values from an earlier call on the same
			// instance are not returned.
			this.AV19Filename = "" ;
			this.AV14ErrorMessage = "" ;
			// initialize has to come before executePrivate, because it creates the session, the
			// workbook object and the cursor buffers that executePrivate reads and writes.
			initialize();
			executePrivate();
			aP4_Filename=this.AV19Filename;
			aP5_ErrorMessage=this.AV14ErrorMessage;
		}

		/// <summary>
		/// Does the same run as execute, but returns the error message instead of passing it out.
		/// The path is the only out parameter, and the message's out slot is the aP5_ErrorMessage
		/// field.
		/// </summary>
		public string executeUdp( string aP0_CActDes ,
								  string aP1_ResUseCod ,
								  DateTime aP2_FechaInicio ,
								  DateTime aP3_FechaFin ,
								  out string aP4_Filename )
		{
			execute(aP0_CActDes, aP1_ResUseCod, aP2_FechaInicio, aP3_FechaFin, out aP4_Filename, out aP5_ErrorMessage);
			return AV14ErrorMessage ;
		}

		/// <summary>
		/// Runs the export on a thread-pool thread with a fresh instance, so the caller is not
		/// blocked by the work. The new instance gets the inputs, gets its context configured from
		/// this one, and is initialized here before it is queued.
		/// </summary>
		public void executeSubmit( string aP0_CActDes ,
								   string aP1_ResUseCod ,
								   DateTime aP2_FechaInicio ,
								   DateTime aP3_FechaFin ,
								   out string aP4_Filename ,
								   out string aP5_ErrorMessage )
		{
			pract_excel_actividades objpract_excel_actividades;
			objpract_excel_actividades = new pract_excel_actividades();
			objpract_excel_actividades.AV10CActDes = aP0_CActDes;
			objpract_excel_actividades.AV26ResUseCod = aP1_ResUseCod;
			objpract_excel_actividades.AV18FechaInicio = aP2_FechaInicio;
			objpract_excel_actividades.AV17FechaFin = aP3_FechaFin;
			objpract_excel_actividades.AV19Filename = "" ;
			objpract_excel_actividades.AV14ErrorMessage = "" ;
			objpract_excel_actividades.context.SetSubmitInitialConfig(context);
			objpract_excel_actividades.initialize();
			// The queued callback receives the new instance as its state object, so executePrivate
			// runs on that instance's fields and context, not on this one's.
			System.Threading.ThreadPool.QueueUserWorkItem(GXProcedure.PropagateCulture(new System.Threading.WaitCallback(executePrivateCatch)), objpract_excel_actividades);
			aP4_Filename=this.AV19Filename;
			aP5_ErrorMessage=this.AV14ErrorMessage;
		}

		/// <summary>
		/// Thread-pool entry point: it casts the state object back to the procedure and runs it.
		/// Any exception is written to the event log under "Design" and then rethrown.
		/// </summary>
		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((pract_excel_actividades)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog( "Design", e);
				throw;
			}
		}

		/// <summary>
		/// Opens and checks the workbook, writes the header in row 1, collects the user codes, and
		/// streams the query rows into rows 2 onward. It then saves, checks again and closes. Every
		/// normal return goes through cleanup.
		/// </summary>
		void executePrivate( )
		{
			AV11CactEstado = (short)(NumberUtil.Val( AV33WEBSESSION.Get("SES_CactEstado"), "."));
			AV25Random = (int)(NumberUtil.Random( )*10000);
			// Example: a random value of 0.4271 scales to 4271, giving
			// "FORMATOS/PRSEG_EXCEL_ACTIVIDADES-4271.xlsx". Trim removes any padding Str adds when
			// formatting to 8 places.
			AV19Filename = "FORMATOS/PRSEG_EXCEL_ACTIVIDADES-"+StringUtil.Trim( StringUtil.Str( AV25Random, 8, 0))+".xlsx";
			// The session's user code later seeds the code list passed to prc_listartrabajadores.
			AV8ActSupUseCod = AV33WEBSESSION.Get("SES_CODIGO_USUARIO");
			// S111 checks Open right after. On failure the run ends with an empty path and the
			// workbook's error text.
			AV15ExcelDocument.Open(AV19Filename);
			S111 ();
			if ( returnInSub )
			{
				cleanup();
				return;
			}
			// Clear empties whatever the opened file already held, so the sheet contains only this
			// run's header and rows.
			AV15ExcelDocument.Clear();
			// Row 1 is the header. AV12CellRow is incremented before each data row, so the first
			// record lands in row 2 and the last row is 1 plus the record count. Header offsets 0
			// to 17 match the offsets used for each data row, so a new column needs a header cell
			// and a row cell at the same offset.
			AV12CellRow = 1;
			AV20FirstColumn = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn, 1, 1).Text = "CÓDIGO ACTIVIDAD";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+1, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+1, 1, 1).Text = "ACTIVIDAD";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+2, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+2, 1, 1).Text = "CLIENTE";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+3, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+3, 1, 1).Text = "TRABAJO";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+4, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+4, 1, 1).Text = "TIPO DE TRABAJO";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+5, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+5, 1, 1).Text = "FECHA DE INICIO DE TAREA";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+6, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+6, 1, 1).Text = "FECHA FIN DE TAREA";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+7, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+7, 1, 1).Text = "POCENTAJE DE AVANCE";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+8, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+8, 1, 1).Text = "REQUERIDO POR";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+9, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+9, 1, 1).Text = "SUPERVISADO POR";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+10, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+10, 1, 1).Text = "RESPONSABLES";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+11, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+11, 1, 1).Text = "ACTIVIDAD REALIZADA POR:";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+12, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+12, 1, 1).Text = "FECHA DE ACTIVIDAD";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+13, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+13, 1, 1).Text = "TIPO DE ACTIVIDAD";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+14, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+14, 1, 1).Text = "DESCRIPCIÓN";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+15, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+15, 1, 1).Text = "HORA DE INICIO";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+16, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+16, 1, 1).Text = "HORA FIN";
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+17, 1, 1).Bold = 1;
			AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+17, 1, 1).Text = "MINUTOS EMPLEADOS";
			AV27USECOD = AV33WEBSESSION.Get("SES_CODIGO_USUARIO");
			// The session user's code goes in first, then prc_listartrabajadores receives the list
			// by ref and may extend or change it. The resulting list becomes the IN filter on the
			// activity's user code, with one SQL parameter per entry.
			GxV_OrgCUseCod.Add(AV8ActSupUseCod, 0);
			new prc_listartrabajadores(context ).execute(  AV8ActSupUseCod, ref  GxV_OrgCUseCod) ;
			// getDynamicStatement passes these values, in this order, to conditional_P00232 to
			// build the SQL for cursor 0. Of these, only the code list, the description and the
			// two dates change the statement text.
			pr_default.dynParam(0, new Object[]{ new Object[]{
												 A37ActUseCod ,
												 GxV_OrgCUseCod ,
												 AV10CActDes ,
												 AV18FechaInicio ,
												 AV17FechaFin ,
												 A215CActDes ,
												 A38ActFch } ,
												 new int[]{
												 7, 7, 8, 8, 7, 10, 8
												 }
			});
			// The description filter is a prefix match: "ABC" with trailing spaces becomes "ABC%",
			// so LIKE finds descriptions starting with ABC. When the description is blank, this
			// value is still built but not bound, because the filter is left out.
			lV10CActDes = StringUtil.Concat( StringUtil.RTrim( AV10CActDes), "%", "");
			/* Using cursor P00232 */
			pr_default.execute(0, new Object[] {lV10CActDes, AV18FechaInicio, AV17FechaFin});
			// Each pass handles the row that getResults put into slot [0] of the P00232_ buffers.
			// readNext at the end of the body loads the next row, and the loop stops once
			// getStatus(0) returns 101.
			while ( (pr_default.getStatus(0) != 101) )
			{
				// Copies the current row from the buffers into the A fields. Each n field records
				// whether its column was NULL.
				A5ActReqUseCod = P00232_A5ActReqUseCod[0];
				n5ActReqUseCod = P00232_n5ActReqUseCod[0];
				A6ActSupUseCod = P00232_A6ActSupUseCod[0];
				A4TrabCod = P00232_A4TrabCod[0];
				n4TrabCod = P00232_n4TrabCod[0];
				A2FATCLICod = P00232_A2FATCLICod[0];
				n2FATCLICod = P00232_n2FATCLICod[0];
				A3TTraCod = P00232_A3TTraCod[0];
				n3TTraCod = P00232_n3TTraCod[0];
				A35TrabCod_ST = P00232_A35TrabCod_ST[0];
				A36TActCod_ST = P00232_A36TActCod_ST[0];
				n36TActCod_ST = P00232_n36TActCod_ST[0];
				A38ActFch = P00232_A38ActFch[0];
				A215CActDes = P00232_A215CActDes[0];
				n215CActDes = P00232_n215CActDes[0];
				A33ActNro = P00232_A33ActNro[0];
				A651TrabDes = P00232_A651TrabDes[0];
				A658TTraDes = P00232_A658TTraDes[0];
				A221CActFchIni = P00232_A221CActFchIni[0];
				n221CActFchIni = P00232_n221CActFchIni[0];
				A231CActPorAva = P00232_A231CActPorAva[0];
				n231CActPorAva = P00232_n231CActPorAva[0];
				A578TActDes_ST = P00232_A578TActDes_ST[0];
				A162ActDes = P00232_A162ActDes[0];
				A40ActHorFin = P00232_A40ActHorFin[0];
				A39ActHorIni = P00232_A39ActHorIni[0];
				A180ActUseApeMat = P00232_A180ActUseApeMat[0];
				n180ActUseApeMat = P00232_n180ActUseApeMat[0];
				A181ActUseApePat = P00232_A181ActUseApePat[0];
				n181ActUseApePat = P00232_n181ActUseApePat[0];
				A182ActUseNom = P00232_A182ActUseNom[0];
				n182ActUseNom = P00232_n182ActUseNom[0];
				A37ActUseCod = P00232_A37ActUseCod[0];
				A1CActCod = P00232_A1CActCod[0];
				A179ActSupUseApeMat = P00232_A179ActSupUseApeMat[0];
				n179ActSupUseApeMat = P00232_n179ActSupUseApeMat[0];
				A178ActSupUseApePat = P00232_A178ActSupUseApePat[0];
				n178ActSupUseApePat = P00232_n178ActSupUseApePat[0];
				A177ActSupUseNom = P00232_A177ActSupUseNom[0];
				n177ActSupUseNom = P00232_n177ActSupUseNom[0];
				A173ActReqUseApeMat = P00232_A173ActReqUseApeMat[0];
				n173ActReqUseApeMat = P00232_n173ActReqUseApeMat[0];
				A172ActReqUseApePat = P00232_A172ActReqUseApePat[0];
				n172ActReqUseApePat = P00232_n172ActReqUseApePat[0];
				A171ActReqUseNom = P00232_A171ActReqUseNom[0];
				n171ActReqUseNom = P00232_n171ActReqUseNom[0];
				A224CActFchRepr = P00232_A224CActFchRepr[0];
				n224CActFchRepr = P00232_n224CActFchRepr[0];
				A219CActFchFin = P00232_A219CActFchFin[0];
				n219CActFchFin = P00232_n219CActFchFin[0];
				A311FATCLINom = P00232_A311FATCLINom[0];
				n311FATCLINom = P00232_n311FATCLINom[0];
				A638TareClie = P00232_A638TareClie[0];
				n638TareClie = P00232_n638TareClie[0];
				A578TActDes_ST = P00232_A578TActDes_ST[0];
				A180ActUseApeMat = P00232_A180ActUseApeMat[0];
				n180ActUseApeMat = P00232_n180ActUseApeMat[0];
				A181ActUseApePat = P00232_A181ActUseApePat[0];
				n181ActUseApePat = P00232_n181ActUseApePat[0];
				A182ActUseNom = P00232_A182ActUseNom[0];
				n182ActUseNom = P00232_n182ActUseNom[0];
				A5ActReqUseCod = P00232_A5ActReqUseCod[0];
				n5ActReqUseCod = P00232_n5ActReqUseCod[0];
				A6ActSupUseCod = P00232_A6ActSupUseCod[0];
				A4TrabCod = P00232_A4TrabCod[0];
				n4TrabCod = P00232_n4TrabCod[0];
				A2FATCLICod = P00232_A2FATCLICod[0];
				n2FATCLICod = P00232_n2FATCLICod[0];
				A3TTraCod = P00232_A3TTraCod[0];
				n3TTraCod = P00232_n3TTraCod[0];
				A215CActDes = P00232_A215CActDes[0];
				n215CActDes = P00232_n215CActDes[0];
				A221CActFchIni = P00232_A221CActFchIni[0];
				n221CActFchIni = P00232_n221CActFchIni[0];
				A231CActPorAva = P00232_A231CActPorAva[0];
				n231CActPorAva = P00232_n231CActPorAva[0];
				A224CActFchRepr = P00232_A224CActFchRepr[0];
				n224CActFchRepr = P00232_n224CActFchRepr[0];
				A219CActFchFin = P00232_A219CActFchFin[0];
				n219CActFchFin = P00232_n219CActFchFin[0];
				A638TareClie = P00232_A638TareClie[0];
				n638TareClie = P00232_n638TareClie[0];
				A173ActReqUseApeMat = P00232_A173ActReqUseApeMat[0];
				n173ActReqUseApeMat = P00232_n173ActReqUseApeMat[0];
				A172ActReqUseApePat = P00232_A172ActReqUseApePat[0];
				n172ActReqUseApePat = P00232_n172ActReqUseApePat[0];
				A171ActReqUseNom = P00232_A171ActReqUseNom[0];
				n171ActReqUseNom = P00232_n171ActReqUseNom[0];
				A179ActSupUseApeMat = P00232_A179ActSupUseApeMat[0];
				n179ActSupUseApeMat = P00232_n179ActSupUseApeMat[0];
				A178ActSupUseApePat = P00232_A178ActSupUseApePat[0];
				n178ActSupUseApePat = P00232_n178ActSupUseApePat[0];
				A177ActSupUseNom = P00232_A177ActSupUseNom[0];
				n177ActSupUseNom = P00232_n177ActSupUseNom[0];
				A651TrabDes = P00232_A651TrabDes[0];
				A311FATCLINom = P00232_A311FATCLINom[0];
				n311FATCLINom = P00232_n311FATCLINom[0];
				A658TTraDes = P00232_A658TTraDes[0];
				// Makes one extra call per record: pract_responsables builds the responsables text
				// from the activity code, so the run makes as many of these calls as there are
				// rows.
				new pract_responsables(context ).execute(  A1CActCod, out  A233CActResponsables) ;
				// Each part is trimmed, which removes the padding of fixed-length columns.
				// Example: code "U01", first name "N" and surnames "P" and "M" give "U01 - N P M".
				A183ActUseNomC = StringUtil.Trim( A37ActUseCod) + " - " + StringUtil.Trim( A182ActUseNom) + " " + StringUtil.Trim( A181ActUseApePat) + " " + StringUtil.Trim( A180ActUseApeMat);
				// Picks the limit date. With no reprogramming date (MinValue), the end date is
				// used. Otherwise the reprogramming date is used when it falls on or after the end
				// date, and MinValue when the end date is later. Example: end on day 10 and
				// reprogramming on day 15 gives day 15; end on day 20 and reprogramming on day 15
				// gives MinValue.
				if ( DateTime.MinValue == A224CActFchRepr )
				{
					A223CActFchLim = A219CActFchFin;
				}
				else
				{
					if ( A219CActFchFin <= A224CActFchRepr )
					{
						A223CActFchLim = A224CActFchRepr;
					}
					else
					{
						A223CActFchLim = DateTime.MinValue;
					}
				}
				// The client column shows the client master name when it is not blank, and
				// otherwise the client text stored on the task.
				if ( ! String.IsNullOrEmpty(StringUtil.RTrim( A311FATCLINom)) )
				{
					A639TareClieNom = A311FATCLINom;
				}
				else
				{
					if ( String.IsNullOrEmpty(StringUtil.RTrim( A311FATCLINom)) )
					{
						A639TareClieNom = A638TareClie;
					}
					else
					{
						A639TareClieNom = "";
					}
				}
				// The requested-by and supervised-by names put two spaces after the first name and
				// one before the maternal surname. For example, "N", "P" and "M" give "N  P M".
				A170ActReqFullName = StringUtil.Trim( A171ActReqUseNom) + "  " + StringUtil.Trim( A172ActReqUseApePat) + " " + StringUtil.Trim( A173ActReqUseApeMat);
				A176ActSupFullName = StringUtil.Trim( A177ActSupUseNom) + "  " + StringUtil.Trim( A178ActSupUseApePat) + " " + StringUtil.Trim( A179ActSupUseApeMat);
				AV12CellRow = AV12CellRow+1;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn, 1, 1).Text = A1CActCod;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+1, 1, 1).Text = A215CActDes;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+2, 1, 1).Text = A639TareClieNom;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+3, 1, 1).Text = A651TrabDes;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+4, 1, 1).Text = A658TTraDes;
				// The same date format is set before each of the three date cells. ResetTime
				// strips the time part, so each cell holds midnight of that day.
				AV15ExcelDocument.SetDateFormat( context, 8, 5, 0, 3, "/", ":", " ");
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+5, 1, 1).Date = DateTimeUtil.ResetTime(A221CActFchIni);
				AV15ExcelDocument.SetDateFormat( context, 8, 5, 0, 3, "/", ":", " ");
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+6, 1, 1).Date = DateTimeUtil.ResetTime(A223CActFchLim);
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+7, 1, 1).Number = A231CActPorAva;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+8, 1, 1).Text = A170ActReqFullName;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+9, 1, 1).Text = A176ActSupFullName;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+10, 1, 1).Text = A233CActResponsables;
				// Offset 11 is the only data cell written in bold.
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+11, 1, 1).Text = A183ActUseNomC;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+11, 1, 1).Bold = 1;
				AV15ExcelDocument.SetDateFormat( context, 8, 5, 0, 3, "/", ":", " ");
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+12, 1, 1).Date = DateTimeUtil.ResetTime(A38ActFch);
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+13, 1, 1).Text = A578TActDes_ST;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+14, 1, 1).Text = A162ActDes;
				// The start and end times are written as text produced by TToC, not as Excel dates
				// or numbers.
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+15, 1, 1).Text = StringUtil.Trim( context.localUtil.TToC( A39ActHorIni, 0, 5, 0, 3, "/", ":", " "));
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+16, 1, 1).Text = StringUtil.Trim( context.localUtil.TToC( A40ActHorFin, 0, 5, 0, 3, "/", ":", " "));
				// Counts minutes as end minus start on the clock time only; seconds and the date
				// part are ignored. Example: start 08:15 is 495, end 10:00 is 600, giving 105. An
				// end time earlier than the start gives a negative number.
				AV31VAR1_MINU = (DateTimeUtil.Hour( A40ActHorFin) * 60) + DateTimeUtil.Minute( A40ActHorFin);
				AV32VAR2_MINU = (DateTimeUtil.Hour( A39ActHorIni) * 60) + DateTimeUtil.Minute( A39ActHorIni);
				AV31VAR1_MINU = AV31VAR1_MINU - AV32VAR2_MINU;
				AV15ExcelDocument.get_Cells(AV12CellRow, AV20FirstColumn+17, 1, 1).Number = AV31VAR1_MINU;
				// readNext must stay last in the body, because everything above it reads the
				// current buffers, which it overwrites.
				pr_default.readNext(0);
			}
			// The cursor is closed before saving. S111 then checks Save, and Close runs only when
			// both checks passed, since S111 closes the workbook itself on error.
			pr_default.close(0);
			AV15ExcelDocument.Save();
			S111 ();
			if ( returnInSub )
			{
				cleanup();
				return;
			}
			AV15ExcelDocument.Close();
			cleanup();
		}

		/// <summary>
		/// Shared workbook error check. On a nonzero ErrCode it blanks the path, copies
		/// ErrDescription into the error output, closes the workbook and sets returnInSub, which
		/// each caller tests to stop. It never resets returnInSub, so the flag stays false only
		/// until the first error.
		/// </summary>
		protected void S111( )
		{
			/* 'CHECK ERRORS' Routine */
			if ( AV15ExcelDocument.ErrCode != 0 )
			{
				AV19Filename = "";
				AV14ErrorMessage = AV15ExcelDocument.ErrDescription;
				AV15ExcelDocument.Close();
				returnInSub = true;
				return;
			}
		}

		/// <summary>
		/// Ends the run: closes cursors first, closes connections only for a standalone instance,
		/// then calls exitApplication.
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
		/// The body is empty; cursor 0 is closed explicitly after the loop in executePrivate.
		/// </summary>
		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// Runs once per run, before executePrivate. It creates the workbook object and the empty
		/// code collection, and gives each P00232_ array one slot, which getResults overwrites for
		/// every row.
		/// </summary>
		public override void initialize( )
		{
			AV33WEBSESSION = context.GetSession();
			AV8ActSupUseCod = "";
			AV15ExcelDocument = new GeneXus.Office.ExcelDocumentI();
			AV27USECOD = "";
			GxV_OrgCUseCod = new GxSimpleCollection<string>();
			scmdbuf = "";
			lV10CActDes = "";
			A37ActUseCod = "";
			A215CActDes = "";
			A38ActFch = DateTime.MinValue;
			P00232_A5ActReqUseCod = new string[] {""} ;
			P00232_n5ActReqUseCod = new bool[] {false} ;
			P00232_A6ActSupUseCod = new string[] {""} ;
			P00232_A4TrabCod = new string[] {""} ;
			P00232_n4TrabCod = new bool[] {false} ;
			P00232_A2FATCLICod = new string[] {""} ;
			P00232_n2FATCLICod = new bool[] {false} ;
			P00232_A3TTraCod = new string[] {""} ;
			P00232_n3TTraCod = new bool[] {false} ;
			P00232_A35TrabCod_ST = new string[] {""} ;
			P00232_A36TActCod_ST = new string[] {""} ;
			P00232_n36TActCod_ST = new bool[] {false} ;
			P00232_A38ActFch = new DateTime[] {DateTime.MinValue} ;
			P00232_A215CActDes = new string[] {""} ;
			P00232_n215CActDes = new bool[] {false} ;
			P00232_A33ActNro = new int[1] ;
			P00232_A651TrabDes = new string[] {""} ;
			P00232_A658TTraDes = new string[] {""} ;
			P00232_A221CActFchIni = new DateTime[] {DateTime.MinValue} ;
			P00232_n221CActFchIni = new bool[] {false} ;
			P00232_A231CActPorAva = new short[1] ;
			P00232_n231CActPorAva = new bool[] {false} ;
			P00232_A578TActDes_ST = new string[] {""} ;
			P00232_A162ActDes = new string[] {""} ;
			P00232_A40ActHorFin = new DateTime[] {DateTime.MinValue} ;
			P00232_A39ActHorIni = new DateTime[] {DateTime.MinValue} ;
			P00232_A180ActUseApeMat = new string[] {""} ;
			P00232_n180ActUseApeMat = new bool[] {false} ;
			P00232_A181ActUseApePat = new string[] {""} ;
			P00232_n181ActUseApePat = new bool[] {false} ;
			P00232_A182ActUseNom = new string[] {""} ;
			P00232_n182ActUseNom = new bool[] {false} ;
			P00232_A37ActUseCod = new string[] {""} ;
			P00232_A1CActCod = new string[] {""} ;
			P00232_A179ActSupUseApeMat = new string[] {""} ;
			P00232_n179ActSupUseApeMat = new bool[] {false} ;
			P00232_A178ActSupUseApePat = new string[] {""} ;
			P00232_n178ActSupUseApePat = new bool[] {false} ;
			P00232_A177ActSupUseNom = new string[] {""} ;
			P00232_n177ActSupUseNom = new bool[] {false} ;
			P00232_A173ActReqUseApeMat = new string[] {""} ;
			P00232_n173ActReqUseApeMat = new bool[] {false} ;
			P00232_A172ActReqUseApePat = new string[] {""} ;
			P00232_n172ActReqUseApePat = new bool[] {false} ;
			P00232_A171ActReqUseNom = new string[] {""} ;
			P00232_n171ActReqUseNom = new bool[] {false} ;
			P00232_A224CActFchRepr = new DateTime[] {DateTime.MinValue} ;
			P00232_n224CActFchRepr = new bool[] {false} ;
			P00232_A219CActFchFin = new DateTime[] {DateTime.MinValue} ;
			P00232_n219CActFchFin = new bool[] {false} ;
			P00232_A311FATCLINom = new string[] {""} ;
			P00232_n311FATCLINom = new bool[] {false} ;
			P00232_A638TareClie = new string[] {""} ;
			P00232_n638TareClie = new bool[] {false} ;
			A5ActReqUseCod = "";
			A6ActSupUseCod = "";
			A4TrabCod = "";
			A2FATCLICod = "";
			A3TTraCod = "";
			A35TrabCod_ST = "";
			A36TActCod_ST = "";
			A651TrabDes = "";
			A658TTraDes = "";
			A221CActFchIni = DateTime.MinValue;
			A578TActDes_ST = "";
			A162ActDes = "";
			A40ActHorFin = DateTime.MinValue;
			A39ActHorIni = DateTime.MinValue;
			A180ActUseApeMat = "";
			A181ActUseApePat = "";
			A182ActUseNom = "";
			A1CActCod = "";
			A179ActSupUseApeMat = "";
			A178ActSupUseApePat = "";
			A177ActSupUseNom = "";
			A173ActReqUseApeMat = "";
			A172ActReqUseApePat = "";
			A171ActReqUseNom = "";
			A224CActFchRepr = DateTime.MinValue;
			A219CActFchFin = DateTime.MinValue;
			A311FATCLINom = "";
			A638TareClie = "";
			A233CActResponsables = "";
			A183ActUseNomC = "";
			A223CActFchLim = DateTime.MinValue;
			A639TareClieNom = "";
			A170ActReqFullName = "";
			A176ActSupFullName = "";
			// The order of these arrays is the buf order in getResults: buf[0] is
			// P00232_A5ActReqUseCod and buf[53] is P00232_n638TareClie. Adding or moving a column
			// needs the same change here, in getResults and in the SELECT list.
			pr_default = new DataStoreProvider(context, new GeneXus.Programs.pract_excel_actividades__default(),
				new Object[][] {
					new Object[] {
					P00232_A5ActReqUseCod, P00232_n5ActReqUseCod, P00232_A6ActSupUseCod, P00232_A4TrabCod, P00232_n4TrabCod, P00232_A2FATCLICod, P00232_n2FATCLICod, P00232_A3TTraCod, P00232_n3TTraCod, P00232_A35TrabCod_ST,
					P00232_A36TActCod_ST, P00232_n36TActCod_ST, P00232_A38ActFch, P00232_A215CActDes, P00232_n215CActDes, P00232_A33ActNro, P00232_A651TrabDes, P00232_A658TTraDes, P00232_A221CActFchIni, P00232_n221CActFchIni,
					P00232_A231CActPorAva, P00232_n231CActPorAva, P00232_A578TActDes_ST, P00232_A162ActDes, P00232_A40ActHorFin, P00232_A39ActHorIni, P00232_A180ActUseApeMat, P00232_n180ActUseApeMat, P00232_A181ActUseApePat, P00232_n181ActUseApePat,
					P00232_A182ActUseNom, P00232_n182ActUseNom, P00232_A37ActUseCod, P00232_A1CActCod, P00232_A179ActSupUseApeMat, P00232_n179ActSupUseApeMat, P00232_A178ActSupUseApePat, P00232_n178ActSupUseApePat, P00232_A177ActSupUseNom, P00232_n177ActSupUseNom,
					P00232_A173ActReqUseApeMat, P00232_n173ActReqUseApeMat, P00232_A172ActReqUseApePat, P00232_n172ActReqUseApePat, P00232_A171ActReqUseNom, P00232_n171ActReqUseNom, P00232_A224CActFchRepr, P00232_n224CActFchRepr, P00232_A219CActFchFin, P00232_n219CActFchFin,
					P00232_A311FATCLINom, P00232_n311FATCLINom, P00232_A638TareClie, P00232_n638TareClie
					}
				}
			);
			// The run starts with no pending error on the shared context.
			context.Gx_err = 0;
		}

		private short AV11CactEstado ;
		private short A231CActPorAva ;
		private int AV25Random ;
		/// <summary>
		/// Current sheet row; row 1 is the header.
		/// </summary>
		private int AV12CellRow ;
		/// <summary>
		/// Column of the first field; every other column is an offset from it.
		/// </summary>
		private int AV20FirstColumn ;
		private int A33ActNro ;
		private int AV31VAR1_MINU ;
		private int AV32VAR2_MINU ;
		private string scmdbuf ;
		private string A4TrabCod ;
		private string A3TTraCod ;
		private string A35TrabCod_ST ;
		private string A36TActCod_ST ;
		private string A180ActUseApeMat ;
		private string A181ActUseApePat ;
		private string A182ActUseNom ;
		private string A1CActCod ;
		private string A179ActSupUseApeMat ;
		private string A178ActSupUseApePat ;
		private string A177ActSupUseNom ;
		private string A173ActReqUseApeMat ;
		private string A172ActReqUseApePat ;
		private string A171ActReqUseNom ;
		private DateTime A40ActHorFin ;
		private DateTime A39ActHorIni ;
		private DateTime AV18FechaInicio ;
		private DateTime AV17FechaFin ;
		private DateTime A38ActFch ;
		private DateTime A221CActFchIni ;
		private DateTime A224CActFchRepr ;
		private DateTime A219CActFchFin ;
		private DateTime A223CActFchLim ;
		/// <summary>
		/// Set by S111 when the workbook reports an error, and read after each S111 call to stop
		/// the run.
		/// </summary>
		private bool returnInSub ;
		private bool n5ActReqUseCod ;
		private bool n4TrabCod ;
		private bool n2FATCLICod ;
		private bool n3TTraCod ;
		private bool n36TActCod_ST ;
		private bool n215CActDes ;
		private bool n221CActFchIni ;
		private bool n231CActPorAva ;
		private bool n180ActUseApeMat ;
		private bool n181ActUseApePat ;
		private bool n182ActUseNom ;
		private bool n179ActSupUseApeMat ;
		private bool n178ActSupUseApePat ;
		private bool n177ActSupUseNom ;
		private bool n173ActReqUseApeMat ;
		private bool n172ActReqUseApePat ;
		private bool n171ActReqUseNom ;
		private bool n224CActFchRepr ;
		private bool n219CActFchFin ;
		private bool n311FATCLINom ;
		private bool n638TareClie ;
		private string AV10CActDes ;
		private string AV26ResUseCod ;
		private string AV14ErrorMessage ;
		private string AV19Filename ;
		private string AV8ActSupUseCod ;
		private string AV27USECOD ;
		/// <summary>
		/// The description with "%" appended, bound as the LIKE parameter.
		/// </summary>
		private string lV10CActDes ;
		private string A37ActUseCod ;
		private string A215CActDes ;
		private string A5ActReqUseCod ;
		private string A6ActSupUseCod ;
		private string A2FATCLICod ;
		private string A651TrabDes ;
		private string A658TTraDes ;
		private string A578TActDes_ST ;
		private string A162ActDes ;
		private string A311FATCLINom ;
		private string A638TareClie ;
		private string A233CActResponsables ;
		private string A183ActUseNomC ;
		private string A639TareClieNom ;
		private string A170ActReqFullName ;
		private string A176ActSupFullName ;
		private GeneXus.Http.IGxSession AV33WEBSESSION ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
		/// <summary>
		/// Provider for cursor 0. initialize builds it with pract_excel_actividades__default as
		/// helper and the P00232_ buffers as result targets.
		/// </summary>
		private GeneXus.Data.NTier.IDataStoreProvider pr_default ;
		/// <summary>
		/// One-slot buffers that getResults fills with the current row.
		/// </summary>
		private string[] P00232_A5ActReqUseCod ;
		private bool[] P00232_n5ActReqUseCod ;
		private string[] P00232_A6ActSupUseCod ;
		private string[] P00232_A4TrabCod ;
		private bool[] P00232_n4TrabCod ;
		private string[] P00232_A2FATCLICod ;
		private bool[] P00232_n2FATCLICod ;
		private string[] P00232_A3TTraCod ;
		private bool[] P00232_n3TTraCod ;
		private string[] P00232_A35TrabCod_ST ;
		private string[] P00232_A36TActCod_ST ;
		private bool[] P00232_n36TActCod_ST ;
		private DateTime[] P00232_A38ActFch ;
		private string[] P00232_A215CActDes ;
		private bool[] P00232_n215CActDes ;
		private int[] P00232_A33ActNro ;
		private string[] P00232_A651TrabDes ;
		private string[] P00232_A658TTraDes ;
		private DateTime[] P00232_A221CActFchIni ;
		private bool[] P00232_n221CActFchIni ;
		private short[] P00232_A231CActPorAva ;
		private bool[] P00232_n231CActPorAva ;
		private string[] P00232_A578TActDes_ST ;
		private string[] P00232_A162ActDes ;
		private DateTime[] P00232_A40ActHorFin ;
		private DateTime[] P00232_A39ActHorIni ;
		private string[] P00232_A180ActUseApeMat ;
		private bool[] P00232_n180ActUseApeMat ;
		private string[] P00232_A181ActUseApePat ;
		private bool[] P00232_n181ActUseApePat ;
		private string[] P00232_A182ActUseNom ;
		private bool[] P00232_n182ActUseNom ;
		private string[] P00232_A37ActUseCod ;
		private string[] P00232_A1CActCod ;
		private string[] P00232_A179ActSupUseApeMat ;
		private bool[] P00232_n179ActSupUseApeMat ;
		private string[] P00232_A178ActSupUseApePat ;
		private bool[] P00232_n178ActSupUseApePat ;
		private string[] P00232_A177ActSupUseNom ;
		private bool[] P00232_n177ActSupUseNom ;
		private string[] P00232_A173ActReqUseApeMat ;
		private bool[] P00232_n173ActReqUseApeMat ;
		private string[] P00232_A172ActReqUseApePat ;
		private bool[] P00232_n172ActReqUseApePat ;
		private string[] P00232_A171ActReqUseNom ;
		private bool[] P00232_n171ActReqUseNom ;
		private DateTime[] P00232_A224CActFchRepr ;
		private bool[] P00232_n224CActFchRepr ;
		private DateTime[] P00232_A219CActFchFin ;
		private bool[] P00232_n219CActFchFin ;
		private string[] P00232_A311FATCLINom ;
		private bool[] P00232_n311FATCLINom ;
		private string[] P00232_A638TareClie ;
		private bool[] P00232_n638TareClie ;
		private string aP4_Filename ;
		private string aP5_ErrorMessage ;
		private GeneXus.Office.ExcelDocumentI AV15ExcelDocument ;
		/// <summary>
		/// User codes that become the query's IN list, filled from the session user and by
		/// prc_listartrabajadores.
		/// </summary>
		private GxSimpleCollection<string> GxV_OrgCUseCod ;
	}

	/// <summary>
	/// Holds the SQL and parameter logic for cursor P00232. conditional_P00232 builds the statement
	/// and stores the code list in a field. setParameters binds that stored list, so it depends on
	/// conditional_P00232 having run first on the same instance.
	/// </summary>
	public class pract_excel_actividades__default : DataStoreHelperBase, IDataStoreHelper
	{
		/// <summary>
		/// Builds the SELECT and returns it with a three-slot flag array, where 1 marks a filter
		/// that was left out and whose value setParameters must not bind. The activity header, the
		/// activity user and the supervisor are INNER joins, so rows missing them are not returned.
		/// The task type, requester, work, work type and client are LEFT joins, so their columns
		/// may be NULL.
		/// </summary>
		protected Object[] conditional_P00232( IGxContext context ,
											   string A37ActUseCod ,
											   GxSimpleCollection<string> AV_GxV_OrgCUseCod ,
											   string AV10CActDes ,
											   DateTime AV18FechaInicio ,
											   DateTime AV17FechaFin ,
											   string A215CActDes ,
											   DateTime A38ActFch )
		{
			String sWhereString = "";
			String sInString = "";
			String scmdbuf;
			short[] GXv_int1 = new short[3];
			Object[] GXv_Object2 = new Object[2];
			scmdbuf = "SELECT T2.[ActReqUseCod] AS ActReqUseCod, T2.[ActSupUseCod] AS ActSupUseCod, T2.[TrabCod], T2.[FATCLICod], T2.[TTraCod], T1.[TrabCod_ST] AS TrabCod_ST, T1.[TActCod_ST] AS TActCod_ST, T1.[ActFch], T2.[CActDes], T1.[ActNro], T7.[TrabDes], T8.[TTraDes], T2.[CActFchIni], T2.[CActPorAva], T3.[TActDes] AS TActDes_ST, T1.[ActDes], T1.[ActHorFin], T1.[ActHorIni], T4.[UseApeMat] AS ActUseApeMat, T4.[UseApePat] AS ActUseApePat, T4.[UseNom] AS ActUseNom, T1.[UseCod] AS ActUseCod, T1.[CActCod], T5.[UseApeMat] AS ActSupUseApeMat, T5.[UseApePat] AS ActSupUseApePat, T5.[UseNom] AS ActSupUseNom, T6.[UseApeMat] AS ActReqUseApeMat, T6.[UseApePat] AS ActReqUseApePat, T6.[UseNom] AS ActReqUseNom, T2.[CActFchRepr], T2.[CActFchFin], T9.[FATCLINom], T2.[TareClie] FROM (((((((([ACTACTI10] T1 INNER JOIN [ACMACTI10] T2 ON T2.[CActCod] = T1.[CActCod]) LEFT JOIN [ACMTTAC10] T3 ON T3.[TrabCod] = T1.[TrabCod_ST] AND T3.[TActCod] = T1.[TActCod_ST]) INNER JOIN [NMUSU10] T4 ON T4.[UseCod] = T1.[UseCod]) INNER JOIN [NMUSU10] T5 ON T5.[UseCod] = T2.[ActSupUseCod]) LEFT JOIN [NMUSU10] T6 ON T6.[UseCod] = T2.[ActReqUseCod]) LEFT JOIN [ACMTRAB10] T7 ON T7.[TrabCod] = T2.[TrabCod]) LEFT JOIN [ACMTTRA10] T8 ON T8.[TTraCod] = T2.[TTraCod]) LEFT JOIN [FATCLI10] T9 ON T9.[FATCLICod] = T2.[FATCLICod])";
			// One parameter per code of the collection; setParameters binds them first, in this
			// order.
			GxV_OrgCUseCod = AV_GxV_OrgCUseCod;
			// Example: three codes give "@GxV_OrgCUseCod1, @GxV_OrgCUseCod2, @GxV_OrgCUseCod3".
			// The names are numbered from 1 in list order, which matches the binding order in
			// setParameters.
			for ( int i = 1 ; i <= GxV_OrgCUseCod.Count ; i++ )
			{
				sInString = sInString + ((i==1) ? "" : ", ") + "@GxV_OrgCUseCod" + i;
			}
			scmdbuf = scmdbuf + " WHERE (T1.[UseCod] IN (" + sInString + "))";
			// Each optional filter is appended with " and " after the IN clause, which is always
			// present, so a filter never starts the WHERE.
			if ( ! (String.IsNullOrEmpty(StringUtil.RTrim( AV10CActDes))) )
			{
				sWhereString = sWhereString + " and (T2.[CActDes] like @lV10CActDes)";
			}
			else
			{
				// Slot 0 of the flags is the description; slots 1 and 2 are the start and end
				// dates.
				GXv_int1[0] = 1;
			}
			// A MinValue date means no bound. Example: a blank description, a MinValue start and a
			// set end date give flags {1, 1, 0}, so after the codes only the end date is bound.
			if ( ! (DateTime.MinValue==AV18FechaInicio) )
			{
				sWhereString = sWhereString + " and (T1.[ActFch] >= @AV18FechaInicio)";
			}
			else
			{
				GXv_int1[1] = 1;
			}
			if ( ! (DateTime.MinValue==AV17FechaFin) )
			{
				sWhereString = sWhereString + " and (T1.[ActFch] <= @AV17FechaFin)";
			}
			else
			{
				GXv_int1[2] = 1;
			}
			scmdbuf = scmdbuf + sWhereString;
			// Ordering by activity code and then activity number keeps the records of each
			// activity together in the sheet.
			scmdbuf = scmdbuf + " ORDER BY T1.[CActCod], T1.[ActNro]";
			GXv_Object2[0] = scmdbuf;
			GXv_Object2[1] = GXv_int1;
			return GXv_Object2 ;
		}

		/// <summary>
		/// The provider calls this for dynamic cursors. Case 0 unpacks the dynParam values in the
		/// order executePrivate supplied them; other cursor numbers fall back to the base class.
		/// </summary>
		public override Object [] getDynamicStatement( int cursor ,
													   IGxContext context ,
													   Object [] dynConstraints )
		{
			switch ( cursor )
			{
					case 0 :
					return conditional_P00232(context, (string)dynConstraints[0] , (GxSimpleCollection<string>)dynConstraints[1] , (string)dynConstraints[2] , (DateTime)dynConstraints[3] , (DateTime)dynConstraints[4] , (string)dynConstraints[5] , (DateTime)dynConstraints[6] );
			}
			return base.getDynamicStatement(cursor, context, dynConstraints);
		}

		/// <summary>
		/// Returns the single cursor, a ForEachCursor over def[0]. cursorDefinitions builds def on
		/// first use.
		/// </summary>
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			new ForEachCursor(def[0])
			};
		}

		/// <summary>
		/// Copies the row's 33 columns into the buffers in SELECT order. For a nullable column, the
		/// next buffer gets wasNull for that same column. getString takes a fixed length for the
		/// char columns, while getVarchar reads variable text.
		/// </summary>
		public void getResults( int cursor ,
								IFieldGetter rslt ,
								Object[] buf )
		{
			switch ( cursor )
			{
					case 0 :
					((string[]) buf[0])[0] = rslt.getVarchar(1);
					((bool[]) buf[1])[0] = rslt.wasNull(1);
					((string[]) buf[2])[0] = rslt.getVarchar(2);
					((string[]) buf[3])[0] = rslt.getString(3, 5);
					((bool[]) buf[4])[0] = rslt.wasNull(3);
					((string[]) buf[5])[0] = rslt.getVarchar(4);
					((bool[]) buf[6])[0] = rslt.wasNull(4);
					((string[]) buf[7])[0] = rslt.getString(5, 5);
					((bool[]) buf[8])[0] = rslt.wasNull(5);
					((string[]) buf[9])[0] = rslt.getString(6, 5);
					((string[]) buf[10])[0] = rslt.getString(7, 2);
					((bool[]) buf[11])[0] = rslt.wasNull(7);
					((DateTime[]) buf[12])[0] = rslt.getGXDate(8);
					((string[]) buf[13])[0] = rslt.getVarchar(9);
					((bool[]) buf[14])[0] = rslt.wasNull(9);
					((int[]) buf[15])[0] = rslt.getInt(10);
					((string[]) buf[16])[0] = rslt.getVarchar(11);
					((string[]) buf[17])[0] = rslt.getVarchar(12);
					((DateTime[]) buf[18])[0] = rslt.getGXDate(13);
					((bool[]) buf[19])[0] = rslt.wasNull(13);
					((short[]) buf[20])[0] = rslt.getShort(14);
					((bool[]) buf[21])[0] = rslt.wasNull(14);
					((string[]) buf[22])[0] = rslt.getVarchar(15);
					((string[]) buf[23])[0] = rslt.getVarchar(16);
					((DateTime[]) buf[24])[0] = rslt.getGXDateTime(17);
					((DateTime[]) buf[25])[0] = rslt.getGXDateTime(18);
					((string[]) buf[26])[0] = rslt.getString(19, 20);
					((bool[]) buf[27])[0] = rslt.wasNull(19);
					((string[]) buf[28])[0] = rslt.getString(20, 20);
					((bool[]) buf[29])[0] = rslt.wasNull(20);
					((string[]) buf[30])[0] = rslt.getString(21, 30);
					((bool[]) buf[31])[0] = rslt.wasNull(21);
					((string[]) buf[32])[0] = rslt.getVarchar(22);
					((string[]) buf[33])[0] = rslt.getString(23, 16);
					((string[]) buf[34])[0] = rslt.getString(24, 20);
					((bool[]) buf[35])[0] = rslt.wasNull(24);
					((string[]) buf[36])[0] = rslt.getString(25, 20);
					((bool[]) buf[37])[0] = rslt.wasNull(25);
					((string[]) buf[38])[0] = rslt.getString(26, 30);
					((bool[]) buf[39])[0] = rslt.wasNull(26);
					((string[]) buf[40])[0] = rslt.getString(27, 20);
					((bool[]) buf[41])[0] = rslt.wasNull(27);
					((string[]) buf[42])[0] = rslt.getString(28, 20);
					((bool[]) buf[43])[0] = rslt.wasNull(28);
					((string[]) buf[44])[0] = rslt.getString(29, 30);
					((bool[]) buf[45])[0] = rslt.wasNull(29);
					((DateTime[]) buf[46])[0] = rslt.getGXDate(30);
					((bool[]) buf[47])[0] = rslt.wasNull(30);
					((DateTime[]) buf[48])[0] = rslt.getGXDate(31);
					((bool[]) buf[49])[0] = rslt.wasNull(31);
					((string[]) buf[50])[0] = rslt.getVarchar(32);
					((bool[]) buf[51])[0] = rslt.wasNull(32);
					((string[]) buf[52])[0] = rslt.getVarchar(33);
					((bool[]) buf[53])[0] = rslt.wasNull(33);
					return;
			}
		}

		/// <summary>
		/// Binds by position, which has to match the placeholder order in the SQL: codes, then
		/// description, start date and end date. Example: two codes, a blank description and both
		/// dates set bind positions 1 and 2 to the codes, 3 to the start and 4 to the end.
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
					// The codes of the IN list come first, then parms[0..2], the omission flags
					// built in conditional_P00232, decide which of parms[3..5] are bound.
					foreach ( string sCode in GxV_OrgCUseCod )
					{
						sIdx = (short)(sIdx+1);
						stmt.SetParameter(sIdx, sCode);
					}
					// parms[3] to parms[5] carry the values executePrivate passed to
					// pr_default.execute: the LIKE pattern, then the two dates.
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
			}
		}

		/// <summary>
		/// Code list stored by conditional_P00232 and read back by setParameters.
		/// </summary>
		private GxSimpleCollection<string> GxV_OrgCUseCod ;
		/// <summary>
		/// Static, so every helper instance shares one set of cursor definitions, built when still
		/// null.
		/// </summary>
		private static CursorDef[] def;
		/// <summary>
		/// Declares the name, SQL type and size of each parameter template for P00232 and wraps
		/// them in the cursor definition, only once per process.
		/// </summary>
		private void cursorDefinitions( )
		{
			if ( def == null )
			{
			 Object[] prmP00232;
			 prmP00232 = new Object[] {
			new Object[] {"@GxV_OrgCUseCod",SqlDbType.NVarChar,20,0} ,
			new Object[] {"@lV10CActDes",SqlDbType.NVarChar,1200,0} ,
			new Object[] {"@AV18FechaInicio",SqlDbType.DateTime,8,0} ,
			new Object[] {"@AV17FechaFin",SqlDbType.DateTime,8,0}
			};
			// P00232 has its SQL text filled in at run time by getDynamicStatement.
			def= new CursorDef[] {
					new CursorDef("P00232", "scmdbuf",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00232,100, GxCacheFrequency.OFF ,false,false )
			 };
			}
		}
	}

}
