/*
 * Inserts one row into ACMARC10 holding a file name and type, keyed by a new GUID and dated with
 * the server's current time. execute or executeSubmit store the two inputs, and initialize builds
 * a data-store provider whose only cursor is the INSERT. executePrivate runs the insert and sets
 * context.Gx_err, and cleanup commits the data stores before closing connections.
 */
using GeneXus;
using System;
using System.Data;
using System.Threading;
using GeneXus.Data;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Programs
{
	public class prc_seg_guarda_file : GXProcedure
	{
		public prc_seg_guarda_file( )
		{
			context = new GeneXus.Application.GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado") ;
			dsDefault = context.GetDataStore("Default") ;
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		public prc_seg_guarda_file( GeneXus.Application.IGxContext context )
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
		/// The generated id is not returned; callers see success or failure only through
		/// context.Gx_err.
		/// </summary>
		public void execute( string aP0_ArcNom ,
							 string aP1_ArcTip )
		{
			this.AV8ArcNom = aP0_ArcNom;
			this.AV9ArcTip = aP1_ArcTip;
			initialize();
			executePrivate();
		}

		public void executeSubmit( string aP0_ArcNom ,
								   string aP1_ArcTip )
		{
			prc_seg_guarda_file objprc_seg_guarda_file;
			objprc_seg_guarda_file = new prc_seg_guarda_file();
			objprc_seg_guarda_file.AV8ArcNom = aP0_ArcNom;
			objprc_seg_guarda_file.AV9ArcTip = aP1_ArcTip;
			objprc_seg_guarda_file.context.SetSubmitInitialConfig(context);
			objprc_seg_guarda_file.initialize();
			ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_seg_guarda_file);
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prc_seg_guarda_file)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw ;
			}
		}

		void executePrivate( )
		{

         // Guid.ToString gives the 36-character hyphenated form, within the 100 declared for
         // @ArcID.
         A8ArcID = Guid.NewGuid().ToString();
			A196ArcNom = AV8ArcNom;
			A197ArcTip = AV9ArcTip;
			// The date comes from the database server through pr_default, not from the local
			// clock.
			A195ArcFch = DateTimeUtil.ServerNow( context, pr_default);
			/* Using cursor P00662 */
			pr_default.execute(0, new Object[] {A8ArcID, A196ArcNom, A197ArcTip, A195ArcFch});
			pr_default.close(0);
			// Runs whether or not the insert succeeded, since it comes before the status check.
			dsDefault.SmartCacheProvider.SetUpdated("ACMARC10") ;
			// Status 1 from the insert counts as failure, giving Gx_err 1 and the GXM_noupdate
			// message; any other status counts as success with Gx_err 0.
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
			// The commit happens here, so the inserted row is committed only when cleanup runs.
			context.CommitDataStores("prc_seg_guarda_file",pr_default);
			CloseOpenCursors();
			if (IsMain) context.CloseConnections();
			exitApplication();
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			A8ArcID = "";
			A196ArcNom = "";
			A197ArcTip = "";
			A195ArcFch = DateTime.MinValue;
			Gx_emsg = "";
			// The provider gets one empty buffer set because the INSERT returns no columns, which
			// matches the empty getResults.
			pr_default = new DataStoreProvider(context, new prc_seg_guarda_file__default(),
			   new Object[][] {
				   new Object[] {
				   }
			   }
			);
			context.Gx_err = 0;
		}
		private int GX_INS1 ;
		private String Gx_emsg ;
		private DateTime A195ArcFch ;
		private String AV8ArcNom ;
		private String A196ArcNom ;
		private String AV9ArcTip ;
		private String A8ArcID ;
		private String A197ArcTip ;
		GeneXus.Data.IGxDataStore dsAFPrivado ;
		GeneXus.Data.IGxDataStore dsDefault ;
		GeneXus.Data.NTier.IDataStoreProvider pr_default ;

	}

	public class prc_seg_guarda_file__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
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

		/// <summary>
		/// Binds the four values by position, in the INSERT's column order.
		/// </summary>
		public void setParameters( int cursor ,
								   IFieldSetter stmt ,
								   Object[] parms )
		{
			switch ( cursor )
			{
				case 0 :
					stmt.SetParameter(1, (string)parms[0]);
					stmt.SetParameter(2, (string)parms[1]);
					stmt.SetParameter(3, (string)parms[2]);
					stmt.SetParameterDatetime(4, (DateTime)parms[3]);
					return;
			}
		}

		private static CursorDef[] def;
		/// <summary>
		/// Built once and kept in a static field shared by all instances.
		/// </summary>
		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				 Object[] prmP00662 ;
				 prmP00662 = new Object[] {
				new Object[] {"@ArcID", SqlDbType.NVarChar, 100, 0} ,
				new Object[] {"@ArcNom", SqlDbType.NVarChar, 2097152, 0} ,
				new Object[] {"@ArcTip", SqlDbType.NVarChar, 10, 0} ,
				new Object[] {"@ArcFch", SqlDbType.DateTime, 8, 5}
				} ;
				 def = new CursorDef[] {
					 new CursorDef("P00662", "INSERT INTO [ACMARC10]([ArcID], [ArcNom], [ArcTip], [ArcFch]) VALUES(@ArcID, @ArcNom, @ArcTip, @ArcFch)", GxErrorMask.GX_NOMASK,prmP00662)
				};
			}
		}

		public prc_seg_guarda_file__default( ) : base()
		{
		}

	}

}
