/*
 * Records an audit entry by forwarding its five string arguments unchanged to the class
 * apract_guardar_auditoria. That class is located by name at run time and given this context.
 * execute makes the call inline, while executeSubmit runs it on a thread-pool thread with its own
 * instance.
 */
using GeneXus;
using System;
using System.Threading;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Data.NTier;
namespace GeneXus.Programs
{
	public class pract_guardar_auditoria : GXProcedure
	{
		public pract_guardar_auditoria( )
		{
			context = new GeneXus.Application.GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado") ;
			dsDefault = context.GetDataStore("Default") ;
			IsMain = true;
		}

		public pract_guardar_auditoria( GeneXus.Application.IGxContext context )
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
		/// Stores the five values, then makes the forwarded call synchronously; there is no result
		/// or error output.
		/// </summary>
		public void execute( string aP0_AActUsu ,
							 string aP1_AActUsuNom ,
							 string aP2_AActPgmNom ,
							 string aP3_AActPgmDes ,
							 string aP4_AActDes )
		{
			this.AV2AActUsu = aP0_AActUsu;
			this.AV3AActUsuNom = aP1_AActUsuNom;
			this.AV4AActPgmNom = aP2_AActPgmNom;
			this.AV5AActPgmDes = aP3_AActPgmDes;
			this.AV6AActDes = aP4_AActDes;
			initialize();
			executePrivate();
		}

		/// <summary>
		/// Returns at once. Failures in the background run are logged under "Design" by
		/// executePrivateCatch and rethrown on the worker thread.
		/// </summary>
		public void executeSubmit( string aP0_AActUsu ,
								   string aP1_AActUsuNom ,
								   string aP2_AActPgmNom ,
								   string aP3_AActPgmDes ,
								   string aP4_AActDes )
		{
			pract_guardar_auditoria objpract_guardar_auditoria;
			objpract_guardar_auditoria = new pract_guardar_auditoria();
			objpract_guardar_auditoria.AV2AActUsu = aP0_AActUsu;
			objpract_guardar_auditoria.AV3AActUsuNom = aP1_AActUsuNom;
			objpract_guardar_auditoria.AV4AActPgmNom = aP2_AActPgmNom;
			objpract_guardar_auditoria.AV5AActPgmDes = aP3_AActPgmDes;
			objpract_guardar_auditoria.AV6AActDes = aP4_AActDes;
			objpract_guardar_auditoria.context.SetSubmitInitialConfig(context);
			objpract_guardar_auditoria.initialize();
			ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objpract_guardar_auditoria);
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((pract_guardar_auditoria)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw ;
			}
		}

		void executePrivate( )
		{
		   // The arguments keep execute's order. ClassLoader builds the named class in
		   // GeneXus.Programs with this context and invokes its execute method with them.
		   args = new Object[] {AV2AActUsu, AV3AActUsuNom, AV4AActPgmNom, AV5AActPgmDes, AV6AActDes };
		   GeneXus.Metadata.ClassLoader.Execute("apract_guardar_auditoria","GeneXus.Programs","apract_guardar_auditoria", new Object[] {context}, "execute", args);
		   cleanup();
		}

		/// <summary>
		/// Unlike the other procedures here, cleanup closes connections only for a standalone
		/// instance and does not call exitApplication.
		/// </summary>
		public override void cleanup( )
		{
			CloseOpenCursors();
			if (IsMain) context.CloseConnections();
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			context.Gx_err = 0;
		}
		GeneXus.Data.IGxDataStore dsAFPrivado ;
		GeneXus.Data.IGxDataStore dsDefault ;
		private String AV2AActUsu ;
		private String AV3AActUsuNom ;
		private String AV4AActPgmNom ;
		private String AV5AActPgmDes ;
		private String AV6AActDes ;
		private Object[] args ;
	}

}
