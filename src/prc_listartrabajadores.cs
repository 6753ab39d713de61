/*
 * Gathers, depth first, every code reachable under a supervisor code in the ACTORGA10 table,
 * appending each one to a caller-supplied string collection. The query returns the OrgCUseCod
 * values of rows whose OrgJUseCod equals the given code. Each found code is added, and then a
 * nested instance sharing the same context and collection runs the same search for that code. The
 * helper class supplies the single SQL cursor, binds its parameter and copies each row into the
 * procedure's buffer arrays.
 */
using System;
using GeneXus;
using GeneXus.Application ;
using GeneXus.Http;
using GeneXus.Http.Server;
using System.Resources;
using System.Threading;
using System.Web;
using System.Data;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Mime ;
using GeneXus.Procedure;
using GeneXus.Search;
using GeneXus.Security;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class prc_listartrabajadores : GXProcedure
	{
		/// <summary>
		/// Stand-alone entry: builds its own context and sets IsMain, so cleanup later closes the
		/// connections it opened.
		/// </summary>
		public prc_listartrabajadores( )
		{
			context = new GxContext();
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		/// <summary>
		/// Used for the nested calls, which share the caller's context and leave IsMain false, so
		/// the shared connections stay open for the caller.
		/// </summary>
		public prc_listartrabajadores( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		public void execute( string aP0_ActSupUseCod ,
							 ref GxSimpleCollection<string> aP1_GxV_OrgCUseCod )
		{
			this.AV8ActSupUseCod = aP0_ActSupUseCod;
			// The collection is filled in place; nested calls receive this same reference, so all
			// results land in one list.
			this.GxV_OrgCUseCod = aP1_GxV_OrgCUseCod ;
			initialize();
			executePrivate();
			aP1_GxV_OrgCUseCod=GxV_OrgCUseCod;
		}

		/// <summary>
		/// Starts from a new empty collection and returns every collaborator under the boss.
		/// </summary>
		public GxSimpleCollection<string> executeUdp( string aP0_ActSupUseCod )
		{
			// The ref argument is written back into this field, while the result is read from
			// GxV_OrgCUseCod, which holds the same collection.
			aP1_GxV_OrgCUseCod = new GxSimpleCollection<string>() ;
			execute(aP0_ActSupUseCod, ref aP1_GxV_OrgCUseCod);
			return GxV_OrgCUseCod ;
		}

		public void executeSubmit( string aP0_ActSupUseCod ,
								   ref GxSimpleCollection<string> aP1_GxV_OrgCUseCod )
		{
			prc_listartrabajadores objprc_listartrabajadores;
			objprc_listartrabajadores = new prc_listartrabajadores();
			objprc_listartrabajadores.AV8ActSupUseCod = aP0_ActSupUseCod;
			objprc_listartrabajadores.GxV_OrgCUseCod = aP1_GxV_OrgCUseCod ;
			objprc_listartrabajadores.context.SetSubmitInitialConfig(context);
			objprc_listartrabajadores.initialize();
			// The copy runs on a pool thread; the caller returns at once and keeps its collection,
			// which the copy fills later, if at all.
			ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_listartrabajadores);
			aP1_GxV_OrgCUseCod=objprc_listartrabajadores.GxV_OrgCUseCod;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_listartrabajadores)(stateInfo)).executePrivate();
			}
			catch ( Exception e )
			{
				// The error is logged and then rethrown, so it still ends the pool work item.
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		void executePrivate( )
		{
			/* Using cursor P00242 */
			pr_default.execute(0, new Object[] {AV8ActSupUseCod});
			// Rows are read one at a time until the cursor status becomes 101.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A44OrgJUseCod = P00242_A44OrgJUseCod[0] ;
				n44OrgJUseCod = P00242_n44OrgJUseCod[0] ;
				A43OrgCUseCod = P00242_A43OrgCUseCod[0] ;
				// The code is added before its own subordinates are searched. For example, if A
				// supervises B and C and B supervises D, the list for A is B, D, C.
				GxV_OrgCUseCod.Add(A43OrgCUseCod, 0);
				new prc_listartrabajadores(context ).execute( A43OrgCUseCod, ref  GxV_OrgCUseCod) ;
				pr_default.readNext(0);
			}
			pr_default.close(0);
			// Every run, nested runs included, ends here after closing its cursor.
			cleanup();
		}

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
			scmdbuf = "";
			P00242_A44OrgJUseCod = new string[] {""} ;
			P00242_n44OrgJUseCod = new bool[] {false} ;
			P00242_A43OrgCUseCod = new string[] {""} ;
			A44OrgJUseCod = "";
			A43OrgCUseCod = "";
			// These one-element arrays are the output buffers: getResults overwrites element 0 for
			// each row, and the loop copies them into the A fields.
			pr_default = new DataStoreProvider(context, new prc_listartrabajadores__default(),
				new Object[][] {
					new Object[] {
					P00242_A44OrgJUseCod, P00242_n44OrgJUseCod, P00242_A43OrgCUseCod
					}
				}
			);
			context.Gx_err = 0;
		}

		private bool n44OrgJUseCod ;
		private string scmdbuf ;
		private string AV8ActSupUseCod ;
		private string A44OrgJUseCod ;
		private string A43OrgCUseCod ;
		private IDataStoreProvider pr_default ;
		private string[] P00242_A44OrgJUseCod ;
		private bool[] P00242_n44OrgJUseCod ;
		private string[] P00242_A43OrgCUseCod ;
		private GxSimpleCollection<string> aP1_GxV_OrgCUseCod ;
		private GxSimpleCollection<string> GxV_OrgCUseCod ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
	}

	public class prc_listartrabajadores__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			new ForEachCursor(def[0])
			};
		}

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
					// This binds the supervisor code to @AV8ActSupUseCod, declared as NVarChar of
					// length 20.
					stmt.SetParameter(1, (string)parms[0]);
					return;
			}
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			// The definition array is static, so it is built once and shared by every instance,
			// including the nested ones.
			if ( def == null )
			{
			 Object[] prmP00242;
			 prmP00242 = new Object[] {
			new Object[] {"@AV8ActSupUseCod",SqlDbType.NVarChar,20,0}
			};
			def= new CursorDef[] {
					new CursorDef("P00242", "SELECT [OrgJUseCod], [OrgCUseCod] FROM [ACTORGA10] WHERE [OrgJUseCod] = @AV8ActSupUseCod ORDER BY [OrgJUseCod] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00242,100, GxCacheFrequency.TIME_TO_TIME ,true,false )
			 };
			}
		}
	}

}
