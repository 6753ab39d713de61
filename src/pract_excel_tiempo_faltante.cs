/*
 * Builds an .xlsx report of missing minutes per collaborator and weekday over a date range.
 * execute or executeSubmit store the inputs, and initialize wires the session, the Excel document
 * and the two cursor buffers. executePrivate opens the workbook, writes the title and header rows,
 * then walks cursor 0 and calls S111 for each row; cursor 0 lists collaborators whose OrgJUseCod
 * equals the session user code, optionally narrowed to one OrgCUseCod. S111 fills one column per
 * weekday with 480 minus the minutes logged that day, floored at 0. S121 checks the document's
 * error state after opening and after saving, and aborts with an error message.
 */
using GeneXus;
using System;
using System.Data;
using System.Threading;
using GeneXus.Http;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Programs
{
	public class pract_excel_tiempo_faltante : GXProcedure
	{
		/// <summary>
		/// Standalone entry: creates a fresh context and loads its data stores; IsMain true makes
		/// cleanup close the connections.
		/// </summary>
		public pract_excel_tiempo_faltante( )
		{
			context = new GeneXus.Application.GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado") ;
			dsDefault = context.GetDataStore("Default") ;
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		/// <summary>
		/// Used when called from another program: it shares the caller's context, and IsMain false
		/// leaves the connections open for the caller in cleanup.
		/// </summary>
		public pract_excel_tiempo_faltante( GeneXus.Application.IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado") ;
			dsDefault = context.GetDataStore("Default") ;
		}

		public void release( )
		{
		}

		/// <summary>
		/// Synchronous call. On success aP3_Filename holds the relative workbook path and
		/// aP4_ErrorMessage is empty. After an Excel error the filename is empty and the message
		/// holds the document's error description.
		/// </summary>
		public void execute( string aP0_ResUseCod ,
							 DateTime aP1_FechaInicio ,
							 DateTime aP2_FechaFin ,
							 out string aP3_Filename ,
							 out string aP4_ErrorMessage )
		{
			this.AV29ResUseCod = aP0_ResUseCod;
			this.AV22FechaInicio = aP1_FechaInicio;
			this.AV21FechaFin = aP2_FechaFin;
			this.AV23Filename = "" ;
			this.AV18ErrorMessage = "" ;
			initialize();
			executePrivate();
			aP3_Filename=this.AV23Filename;
			aP4_ErrorMessage=this.AV18ErrorMessage;
		}

		/// <summary>
		/// Same run as execute, but the error message is the return value, so an empty string means
		/// S121 found no Excel error.
		/// </summary>
		public string executeUdp( string aP0_ResUseCod ,
								  DateTime aP1_FechaInicio ,
								  DateTime aP2_FechaFin ,
								  out string aP3_Filename )
		{
			execute(aP0_ResUseCod, aP1_FechaInicio, aP2_FechaFin, out aP3_Filename, out aP4_ErrorMessage);
			return AV18ErrorMessage ;
		}

		/// <summary>
		/// Runs the report on a thread-pool thread using a second instance. The out values are read
		/// from this instance's fields, so they are not the background run's filename or error.
		/// </summary>
		public void executeSubmit( string aP0_ResUseCod ,
								   DateTime aP1_FechaInicio ,
								   DateTime aP2_FechaFin ,
								   out string aP3_Filename ,
								   out string aP4_ErrorMessage )
		{
			pract_excel_tiempo_faltante objpract_excel_tiempo_faltante;
			objpract_excel_tiempo_faltante = new pract_excel_tiempo_faltante();
			objpract_excel_tiempo_faltante.AV29ResUseCod = aP0_ResUseCod;
			objpract_excel_tiempo_faltante.AV22FechaInicio = aP1_FechaInicio;
			objpract_excel_tiempo_faltante.AV21FechaFin = aP2_FechaFin;
			objpract_excel_tiempo_faltante.AV23Filename = "" ;
			objpract_excel_tiempo_faltante.AV18ErrorMessage = "" ;
			objpract_excel_tiempo_faltante.context.SetSubmitInitialConfig(context);
			objpract_excel_tiempo_faltante.initialize();
			ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objpract_excel_tiempo_faltante);
			aP3_Filename=this.AV23Filename;
			aP4_ErrorMessage=this.AV18ErrorMessage;
		}

		/// <summary>
		/// Thread-pool callback: any exception from the run is written to the event log under
		/// "Design" and then rethrown on that worker thread.
		/// </summary>
		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((pract_excel_tiempo_faltante)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw ;
			}
		}

		void executePrivate( )
		{
			AV11CactEstado = (short)(NumberUtil.Val( AV38WEBSESSION.Get("SES_CactEstado"), "."));
			// Random suffix: Str pads the number to width 8 and Trim strips the padding, e.g. a
			// random value of 0.4821 gives 4821 and the path
			// FORMATOS/PRSEG_EXCEL_TIEMPO_FALTANTE-4821.xlsx.
			AV28Random = (int)(NumberUtil.Random( )*10000);
			AV23Filename = "FORMATOS/PRSEG_EXCEL_TIEMPO_FALTANTE-" + StringUtil.Trim( StringUtil.Str( AV28Random, 8, 0)) + ".xlsx";
			// S121 must follow Open: if opening failed it clears the filename, records the error
			// and sets returnInSub, and the run stops here.
			AV19ExcelDocument.Open(AV23Filename);
			/* Execute user subroutine: S121 */
			S121 ();
			if ( returnInSub )
			{
				cleanup();
				return  ;
			}
			AV19ExcelDocument.Clear();
			AV12CellRow = 1;
			AV24FirstColumn = 1;
			// Row 1 holds the bold title with both range dates; row 2, column 1 labels the name
			// column.
			AV19ExcelDocument.get_Cells(AV12CellRow, AV24FirstColumn, 1, 1).Bold = 1;
			AV19ExcelDocument.get_Cells(AV12CellRow, AV24FirstColumn, 1, 1).Text = "MINUTOS FALTANTES DESDE EL " + StringUtil.Trim( context.localUtil.DToC( AV22FechaInicio, 2, "/")) + " HASTA EL " + StringUtil.Trim( context.localUtil.DToC( AV21FechaFin, 2, "/"));
			AV12CellRow = 2;
			AV19ExcelDocument.get_Cells(AV12CellRow, AV24FirstColumn, 1, 1).Bold = 1;
			AV19ExcelDocument.get_Cells(AV12CellRow, AV24FirstColumn, 1, 1).Text = "COLABORADOR";
			// Row 3 is reserved for the dates S111 writes. Each collaborator increments the row
			// before writing, so names start at row 4.
			AV12CellRow = 3;
			// Only collaborators whose OrgJUseCod equals this session user code are listed.
			AV32USECOD = AV38WEBSESSION.Get("SES_CODIGO_USUARIO");
			AV30Titulo = 0;
			/* Using cursor P002A2 */
			pr_default.dynParam(0, new Object[]{ new Object[]{
			                                    AV29ResUseCod ,
			                                    A43OrgCUseCod ,
			                                    AV32USECOD ,
			                                    A44OrgJUseCod } ,
			                                    new int[]{
			                                    TypesConstants.VARCHAR, TypesConstants.VARCHAR, TypesConstants.VARCHAR, TypesConstants.VARCHAR, TypesConstants.BOOLEAN
			                                    }
			});
			// The statement comes from conditional_P002A2. The loop reads rows until status 101,
			// which ends the data, copying each buffered row into the A fields first.
			pr_default.execute(0, new Object[] {AV32USECOD, AV29ResUseCod});
			while ( (pr_default.getStatus(0) != 101) )
			{
				A44OrgJUseCod = P002A2_A44OrgJUseCod[0];
				n44OrgJUseCod = P002A2_n44OrgJUseCod[0];
				A43OrgCUseCod = P002A2_A43OrgCUseCod[0];
				A383OrgCNomC = P002A2_A383OrgCNomC[0];
				n383OrgCNomC = P002A2_n383OrgCNomC[0];
				// S111 reads this code to query the collaborator's activities.
				AV8ActUseCod = A43OrgCUseCod;
				AV12CellRow = AV12CellRow+1;
				AV19ExcelDocument.get_Cells(AV12CellRow, AV24FirstColumn, 1, 1).Text = A383OrgCNomC;
				/* Execute user subroutine: S111 */
				S111 ();
				if ( returnInSub )
				{
					pr_default.close(0);
					cleanup();
					return  ;
				}
				pr_default.readNext(0);
			}
			pr_default.close(0);
			// Save is checked by S121 as well. On a save error the filename is blanked and the
			// document closed there, so Close below runs only on success.
			AV19ExcelDocument.Save();
			/* Execute user subroutine: S121 */
			S121 ();
			if ( returnInSub )
			{
				cleanup();
				return  ;
			}
			AV19ExcelDocument.Close();
			cleanup();
		}

		/// <summary>
		/// Writes one collaborator's row by walking every calendar day from AV22FechaInicio to
		/// AV21FechaFin inclusive, with times ignored through ResetTime. Only weekdays get a
		/// column, so a range from one Monday to the next gives six columns, 2 through 7.
		/// </summary>
		protected void S111( )
		{
			AV16DIA = (short)(DateTimeUtil.Dow(Gx_date));
			AV15Day = AV22FechaInicio;
			AV13Columna = AV24FirstColumn+1;
			while ( ( DateTimeUtil.ResetTime ( AV15Day ) <= DateTimeUtil.ResetTime ( AV21FechaFin ) ) )
			{
				AV16DIA = (short)(DateTimeUtil.Dow(AV15Day));
				// Dow 1 and 7 are Sunday and Saturday in GeneXus numbering. Those days still
				// advance AV15Day, but they run no query and take no column.
				if ( ( AV16DIA != 1 ) && ( AV16DIA != 7 ) )
				{
					AV31TOTAL_TIEMPO_DIA = 0;
					/* Using cursor P002A3 */
					pr_default.execute(1, new Object[] {AV8ActUseCod, AV15Day});
					while ( (pr_default.getStatus(1) != 101) )
					{
						A37ActUseCod = P002A3_A37ActUseCod[0];
						A38ActFch = P002A3_A38ActFch[0];
						A33ActNro = P002A3_A33ActNro[0];
						A40ActHorFin = P002A3_A40ActHorFin[0];
						A39ActHorIni = P002A3_A39ActHorIni[0];
						// Duration in whole minutes with seconds dropped: 09:15 to 11:45 gives 705
						// - 555 = 150.
						AV36VAR1_MINU = DateTimeUtil.Hour(A40ActHorFin)*60+DateTimeUtil.Minute(A40ActHorFin);
						AV37VAR2_MINU = DateTimeUtil.Hour(A39ActHorIni)*60+DateTimeUtil.Minute(A39ActHorIni);
						AV36VAR1_MINU = AV36VAR1_MINU-AV37VAR2_MINU;
						AV31TOTAL_TIEMPO_DIA = (short)(AV31TOTAL_TIEMPO_DIA+AV36VAR1_MINU);
						pr_default.readNext(1);
					}
					pr_default.close(1);
					// While AV30Titulo is 0, row 2 of the column gets the uppercase Spanish
					// weekday name and row 3 the bold date, both written again for each
					// collaborator.
					if ( AV30Titulo == 0 )
					{
						AV19ExcelDocument.get_Cells(2, AV13Columna, 1, 1).Text = StringUtil.Upper( DateTimeUtil.CDow( AV15Day, "spa"));
						AV19ExcelDocument.get_Cells(2, AV13Columna, 1, 1).Bold = 1;
						AV19ExcelDocument.SetDateFormat(context, 8, 5, 0, 3, "/", ":", " ");
						AV19ExcelDocument.get_Cells(3, AV13Columna, 1, 1).Date = DateTimeUtil.ResetTime( AV15Day );
						AV19ExcelDocument.get_Cells(3, AV13Columna, 1, 1).Bold = 1;
					}
					// An 8-hour day is 480 minutes, and the cell gets the shortfall floored at 0:
					// 450 logged minutes write 30, and 500 write 0.
					if ( AV31TOTAL_TIEMPO_DIA >= 480 )
					{
						AV31TOTAL_TIEMPO_DIA = 0;
					}
					else
					{
						AV31TOTAL_TIEMPO_DIA = (short)(480-AV31TOTAL_TIEMPO_DIA);
					}
					AV19ExcelDocument.get_Cells(AV12CellRow, AV13Columna, 1, 1).Number = AV31TOTAL_TIEMPO_DIA;
					// The column advances only on weekdays, so every collaborator's values line up
					// under the same date headers.
					AV13Columna = AV13Columna+1;
				}
				AV15Day = DateTimeUtil.DAdd( AV15Day, 1);
			}
		}

		/// <summary>
		/// Error gate after Open and Save. A nonzero ErrCode blanks AV23Filename, copies
		/// ErrDescription into the message, closes the document and sets returnInSub, so the caller
		/// returns after cleanup.
		/// </summary>
		protected void S121( )
		{
			if ( AV19ExcelDocument.ErrCode != 0 )
			{
				AV23Filename = "";
				AV18ErrorMessage = AV19ExcelDocument.ErrDescription;
				AV19ExcelDocument.Close();
				returnInSub = true;
				return;
			}
		}

		/// <summary>
		/// Connections are closed only by the standalone instance; exitApplication is called in
		/// every case.
		/// </summary>
		public override void cleanup( )
		{
			CloseOpenCursors();
			if (IsMain) context.CloseConnections();
			exitApplication();
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			AV38WEBSESSION = context.GetSession();
			AV19ExcelDocument = new GeneXus.Office.ExcelDocumentI();
			AV32USECOD = "";
			scmdbuf = "";
			A43OrgCUseCod = "";
			A44OrgJUseCod = "";
			P002A2_A44OrgJUseCod = new string[] {""} ;
			P002A2_n44OrgJUseCod = new bool[] {false} ;
			P002A2_A43OrgCUseCod = new string[] {""} ;
			P002A2_A383OrgCNomC = new string[] {""} ;
			P002A2_n383OrgCNomC = new bool[] {false} ;
			A383OrgCNomC = "";
			AV8ActUseCod = "";
			Gx_date = DateTime.MinValue;
			AV15Day = DateTime.MinValue;
			P002A3_A37ActUseCod = new string[] {""} ;
			P002A3_A38ActFch = new DateTime[] {DateTime.MinValue} ;
			P002A3_A33ActNro = new int[1] ;
			P002A3_A40ActHorFin = new DateTime[] {DateTime.MinValue} ;
			P002A3_A39ActHorIni = new DateTime[] {DateTime.MinValue} ;
			A37ActUseCod = "";
			A38ActFch = DateTime.MinValue;
			A40ActHorFin = DateTime.MinValue;
			A39ActHorIni = DateTime.MinValue;
			// The buffer arrays are handed to the provider in the order getResults fills them.
			// Each holds one element that every fetched row overwrites, so the loops copy them
			// into the A fields before readNext.
			pr_default = new DataStoreProvider(context, new pract_excel_tiempo_faltante__default(),
			   new Object[][] {
				   new Object[] {
				P002A2_A44OrgJUseCod, P002A2_n44OrgJUseCod, P002A2_A43OrgCUseCod, P002A2_A383OrgCNomC, P002A2_n383OrgCNomC
				}
				, new Object[] {
				P002A3_A37ActUseCod, P002A3_A38ActFch, P002A3_A33ActNro, P002A3_A40ActHorFin, P002A3_A39ActHorIni
				}
			}
			);
			Gx_date = DateTimeUtil.Today( context);
			Gx_date = DateTimeUtil.Today( context);
			context.Gx_err = 0;
		}
		private bool returnInSub ;
		private bool n44OrgJUseCod ;
		private bool n383OrgCNomC ;
		private short AV11CactEstado ;
		private short AV16DIA ;
		private short AV30Titulo ;
		private short AV31TOTAL_TIEMPO_DIA ;
		private int AV28Random ;
		private int AV12CellRow ;
		private int AV24FirstColumn ;
		private int AV13Columna ;
		private int A33ActNro ;
		private int AV36VAR1_MINU ;
		private int AV37VAR2_MINU ;
		private String scmdbuf ;
		private DateTime A40ActHorFin ;
		private DateTime A39ActHorIni ;
		private DateTime AV22FechaInicio ;
		private DateTime AV21FechaFin ;
		private DateTime Gx_date ;
		private DateTime AV15Day ;
		private DateTime A38ActFch ;
		private String AV29ResUseCod ;
		private String AV18ErrorMessage ;
		private String AV23Filename ;
		private String AV32USECOD ;
		private String A43OrgCUseCod ;
		private String A44OrgJUseCod ;
		private String A383OrgCNomC ;
		private String AV8ActUseCod ;
		private String A37ActUseCod ;
		private IGxSession AV38WEBSESSION ;
		GeneXus.Data.IGxDataStore dsAFPrivado ;
		GeneXus.Data.IGxDataStore dsDefault ;
		private GeneXus.Office.ExcelDocumentI AV19ExcelDocument ;
		private GeneXus.Data.NTier.IDataStoreProvider pr_default ;
		private string[] P002A2_A44OrgJUseCod ;
		private bool[] P002A2_n44OrgJUseCod ;
		private string[] P002A2_A43OrgCUseCod ;
		private string[] P002A2_A383OrgCNomC ;
		private bool[] P002A2_n383OrgCNomC ;
		private string[] P002A3_A37ActUseCod ;
		private DateTime[] P002A3_A38ActFch ;
		private int[] P002A3_A33ActNro ;
		private DateTime[] P002A3_A40ActHorFin ;
		private DateTime[] P002A3_A39ActHorIni ;
		private string aP3_Filename ;
		private string aP4_ErrorMessage ;
	}

	public class pract_excel_tiempo_faltante__default : DataStoreHelperBase, IDataStoreHelper
	{
		protected Object[] conditional_P002A2( GeneXus.Application.IGxContext context ,
											   String AV29ResUseCod ,
											   String A43OrgCUseCod ,
											   String AV32USECOD ,
											   String A44OrgJUseCod )
		{
			String sWhereString = "";
			String scmdbuf;
			short[] GXv_int1 = new short[2];
			Object[] GXv_Object2 = new Object[2];
			scmdbuf = "SELECT [OrgJUseCod], [OrgCUseCod], [OrgCNomC] FROM [ACTORGA10]";
			scmdbuf = scmdbuf + " WHERE ([OrgJUseCod] = @AV32USECOD)";
			if ( ! (String.IsNullOrEmpty(StringUtil.RTrim( AV29ResUseCod))) )
			{
				sWhereString = sWhereString + " and ([OrgCUseCod] = @AV29ResUseCod)";
			}
			else
			{
				GXv_int1[1] = 1;
			}
			scmdbuf = scmdbuf + sWhereString;
			scmdbuf = scmdbuf + " ORDER BY [OrgCUseCod]";
			GXv_Object2[0] = scmdbuf;
			GXv_Object2[1] = GXv_int1;
			return GXv_Object2 ;
		}

		public override Object [] getDynamicStatement( int cursor ,
													   GeneXus.Application.IGxContext context ,
													   Object [] dynConstraints )
		{
			switch ( cursor )
			{
				case 0 :
					return conditional_P002A2(context, (String)dynConstraints[0] , (String)dynConstraints[1] , (String)dynConstraints[2] , (String)dynConstraints[3] );
			}
			return base.getDynamicStatement(cursor, context, dynConstraints);
		}

		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			   new ForEachCursor(def[0])
			   ,new ForEachCursor(def[1])
			}
		  ;
		}

		/// <summary>
		/// Copies the current row into the single-element buffers registered in initialize, by
		/// column position; wasNull records a NULL OrgJUseCod or OrgCNomC.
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
					((string[]) buf[3])[0] = rslt.getVarchar(3);
					((bool[]) buf[4])[0] = rslt.wasNull(3);
					return;
				case 1 :
					((string[]) buf[0])[0] = rslt.getVarchar(1);
					((DateTime[]) buf[1])[0] = rslt.getGXDate(2);
					((int[]) buf[2])[0] = rslt.getInt(3);
					((DateTime[]) buf[3])[0] = rslt.getGXDateTime(4);
					((DateTime[]) buf[4])[0] = rslt.getGXDateTime(5);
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
					short sIdx;
					sIdx = 0;
					// parms[0] and parms[1] are the flags from conditional_P002A2, and parms[2]
					// and parms[3] are the values. The position index advances only for unflagged
					// values, so it matches the placeholders actually present in the SQL.
					if ( (short)parms[0] == 0 )
					{
						sIdx = (short)(sIdx+1);
						stmt.SetParameter(sIdx, (String)parms[2]);
					}
					if ( (short)parms[1] == 0 )
					{
						sIdx = (short)(sIdx+1);
						stmt.SetParameter(sIdx, (String)parms[3]);
					}
					return;
				case 1 :
					stmt.SetParameter(1, (string)parms[0]);
					stmt.SetParameter(2, (DateTime)parms[1]);
					return;
			}
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			// The array is static, built once on first use and then shared by every instance.
			if ( def == null )
			{
				 Object[] prmP002A3 ;
				 prmP002A3 = new Object[] {
				new Object[] {"@AV8ActUseCod", SqlDbType.NVarChar, 20, 0} ,
				new Object[] {"@AV15Day", SqlDbType.DateTime, 8, 0}
				} ;
				 Object[] prmP002A2 ;
				 prmP002A2 = new Object[] {
				new Object[] {"@AV32USECOD", SqlDbType.NVarChar, 20, 0} ,
				new Object[] {"@AV29ResUseCod", SqlDbType.NVarChar, 20, 0}
				} ;
				 def = new CursorDef[] {
					 new CursorDef("P002A2", "scmdbuf", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP002A2,100, GxCacheFrequency.OFF ,true,false )
					,new CursorDef("P002A3", "SELECT [UseCod], [ActFch], [ActNro], [ActHorFin], [ActHorIni] FROM [ACTACTI10] WHERE [UseCod] = @AV8ActUseCod and [ActFch] = @AV15Day ORDER BY [UseCod], [ActFch] ", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP002A3,100, GxCacheFrequency.OFF ,false,false )
				};
			}
		}
	}

}
