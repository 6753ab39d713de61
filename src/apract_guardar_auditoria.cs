/*
 * Writes a single row through an insert-only cursor. execute copies its five arguments into
 * fields. initialize clears the row fields and builds the DataStoreProvider over the __default
 * helper. executePrivate adds the key and timestamp, runs cursor 0 and sets context.Gx_err from
 * the cursor's status; cleanup then commits. The helper binds the seven values in the order of the
 * INSERT's placeholders, and its cursor definitions are built once and shared by every instance.
 */
using GeneXus;
using System;
using System.Data;
using GeneXus.Data;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Data.NTier;
namespace GeneXus.Programs
{
	/// <summary>
	/// Inserts one audit entry into ACTAACT10: the user, the user's name, the program, its
	/// description and the description of what was done, under a new GUID key and the server's
	/// time. pract_guardar_auditoria loads it by name.
	/// </summary>
	public class apract_guardar_auditoria : GXProcedure
	{
		/// <summary>
		/// IsMain is false, so cleanup leaves the context's connections open for the caller to
		/// close.
		/// </summary>
		public apract_guardar_auditoria( GeneXus.Application.IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado") ;
			dsDefault = context.GetDataStore("Default") ;
		}

		public void execute( string aP0_AActUsu ,
							 string aP1_AActUsuNom ,
							 string aP2_AActPgmNom ,
							 string aP3_AActPgmDes ,
							 string aP4_AActDes )
		{
			this.AV8AActUsu = aP0_AActUsu;
			this.AV9AActUsuNom = aP1_AActUsuNom;
			this.AV10AActPgmNom = aP2_AActPgmNom;
			this.AV11AActPgmDes = aP3_AActPgmDes;
			this.AV12AActDes = aP4_AActDes;
			// initialize must run before executePrivate, because pr_default exists only once
			// initialize has built it.
			initialize();
			executePrivate();
		}

		void executePrivate( )
		{
			// Every call gets a new GUID as its key, so two calls with identical arguments insert
			// two rows. The 36-character text fits the 100 declared for @AActID.
			A10AActID = Guid.NewGuid().ToString();
			A240AActFch = DateTimeUtil.ServerNow( context, pr_default);
			A241AActUsu = AV8AActUsu;
			A242AActUsuNom = AV9AActUsuNom;
			A243AActPgmNom = AV10AActPgmNom;
			A244AActPgmDes = AV11AActPgmDes;
			A245AActDes = AV12AActDes;
			/* Using cursor P006B2 */
			pr_default.execute(0, new Object[] {A10AActID, A240AActFch, A241AActUsu, A242AActUsuNom, A243AActPgmNom, A244AActPgmDes, A245AActDes});
			pr_default.close(0);
			// The table is marked as updated whether or not the insert succeeded, because the
			// status is only checked afterwards.
			dsDefault.SmartCacheProvider.SetUpdated("ACTAACT10") ;
			// A status of 1 gives Gx_err 1 and the GXM_noupdate message; any other status sets
			// Gx_err to 0 and clears the message.
			if ( (pr_default.getStatus(0) == 1) )
			{
				context.Gx_err = 1;
				Gx_emsg = context.GetMessage( "GXM_noupdate", "");
			}
			else
			{
				context.Gx_err = 0;
				Gx_emsg = "";
			}
			cleanup();
		}

		public override void cleanup( )
		{
			// The commit runs on every call, after a failed insert as well as a successful one.
			context.CommitDataStores("apract_guardar_auditoria",pr_default);
			CloseOpenCursors();
			if (IsMain) context.CloseConnections();
			exitApplication();
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			A10AActID = "";
			A240AActFch = DateTime.MinValue;
			A241AActUsu = "";
			A242AActUsuNom = "";
			A243AActPgmNom = "";
			A244AActPgmDes = "";
			A245AActDes = "";
			Gx_emsg = "";
			// Cursor 0 returns no rows, so its result-buffer list is empty, to match the empty
			// getResults.
			pr_default = new DataStoreProvider(context, new apract_guardar_auditoria__default(),
			   new Object[][] {
				   new Object[] {
				   }
			   }
			);
			// Gx_err is reset so that an error left on the shared context by an earlier procedure
			// does not carry into this call.
			context.Gx_err = 0;
		}
		private String Gx_emsg ;
		private DateTime A240AActFch ;
		private String AV8AActUsu ;
		private String AV9AActUsuNom ;
		private String AV10AActPgmNom ;
		private String AV11AActPgmDes ;
		private String AV12AActDes ;
		private String A10AActID ;
		private String A241AActUsu ;
		private String A242AActUsuNom ;
		private String A243AActPgmNom ;
		private String A244AActPgmDes ;
		private String A245AActDes ;
		GeneXus.Data.IGxDataStore dsAFPrivado ;
		GeneXus.Data.IGxDataStore dsDefault ;
		GeneXus.Data.NTier.IDataStoreProvider pr_default ;

	}

	public class apract_guardar_auditoria__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			// The one cursor is an UpdateCursor over def[0], so index 0 in execute, close and
			// getStatus always means the INSERT.
			return new Cursor[] {
			   new UpdateCursor(def[0])
			}
		  ;
		}

		public void getResults( int cursor ,
								IFieldGetter rslt ,
								Object[] buf )
		{
		}

		public void setParameters( int cursor ,
								   IFieldSetter stmt ,
								   Object[] parms )
		{
			switch ( cursor )
			{
				case 0 :
					stmt.SetParameter(1, (string)parms[0]);
					// Only the second value is bound as a date-time; the other six are bound as
					// strings.
					stmt.SetParameterDatetime(2, (DateTime)parms[1]);
					stmt.SetParameter(3, (string)parms[2]);
					stmt.SetParameter(4, (string)parms[3]);
					stmt.SetParameter(5, (string)parms[4]);
					stmt.SetParameter(6, (string)parms[5]);
					stmt.SetParameter(7, (string)parms[6]);
					return;
			}
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			// def is static, so the definitions are built by the first helper that runs and then
			// reused by every later instance.
			if ( def == null )
			{
				 Object[] prmP006B2 ;
				 prmP006B2 = new Object[] {
				new Object[] {"@AActID", SqlDbType.NVarChar, 100, 0} ,
				new Object[] {"@AActFch", SqlDbType.DateTime, 8, 5} ,
				new Object[] {"@AActUsu", SqlDbType.NVarChar, 20, 0} ,
				new Object[] {"@AActUsuNom", SqlDbType.NVarChar, 100, 0} ,
				new Object[] {"@AActPgmNom", SqlDbType.NVarChar, 100, 0} ,
				new Object[] {"@AActPgmDes", SqlDbType.NVarChar, 200, 0} ,
				new Object[] {"@AActDes", SqlDbType.NVarChar, 2097152, 0}
				} ;
				 def = new CursorDef[] {
					 new CursorDef("P006B2", "INSERT INTO [ACTAACT10]([AActID], [AActFch], [AActUsu], [AActUsuNom], [AActPgmNom], [AActPgmDes], [AActDes]) VALUES(@AActID, @AActFch, @AActUsu, @AActUsuNom, @AActPgmNom, @AActPgmDes, @AActDes)", GxErrorMask.GX_NOMASK,prmP006B2)
				};
			}
		}

	}

}
