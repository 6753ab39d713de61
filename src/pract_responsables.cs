/*
 * Builds a task's list of responsible people by reading a join of ACTRESP10 and NMUSU10 through
 * one forward-only cursor. execute takes the task code. initialize creates one-element buffer
 * arrays and binds them to cursor 0 through the DataStoreProvider. executePrivate loops until the
 * cursor status is 101, reading the current row from those buffers and appending it to the result.
 * The __default helper supplies the SELECT, binds the code in setParameters and copies each
 * fetched row into the buffers in getResults.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	/// <summary>
	/// Returns the responsible people of a task as one string: "name paternal maternal" for each,
	/// in code order, joined by ", ". A task with none gives an empty string.
	/// </summary>
	public class pract_responsables : GXProcedure
	{
		public pract_responsables( IGxContext context )
		{
			this.context = context;
			// IsMain is false, so cleanup leaves the connections open for the caller.
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
		}

		public void execute( string aP0_CActCod ,
							 out string aP1_Responsables )
		{
			this.AV8CActCod = aP0_CActCod;
			// The result starts empty, so a task with no matching rows returns "".
			this.AV9Responsables = "" ;
			initialize();
			executePrivate();
			aP1_Responsables=this.AV9Responsables;
		}

		void executePrivate( )
		{
			/* Using cursor P00252 */
			pr_default.execute(0, new Object[] {AV8CActCod});
			// Each readNext makes getResults overwrite element 0 of the buffers, so only the
			// current row is held at any time.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A1CActCod = P00252_A1CActCod[0] ;
				A7ResUseCod = P00252_A7ResUseCod[0] ;
				A190ResUseNom = P00252_A190ResUseNom[0] ;
				A191ResUseApePat = P00252_A191ResUseApePat[0] ;
				A192ResUseApeMat = P00252_A192ResUseApeMat[0] ;
				// Each part is trimmed on its own, because the fixed-length reads can carry
				// padding. "Luis ", "Soto", "Vega " gives "Luis Soto Vega", while an empty
				// paternal name still leaves two spaces, as in "Luis  Vega".
				AV10ResUseNomC = StringUtil.Trim( A190ResUseNom) + " " + StringUtil.Trim( A191ResUseApePat) + " " + StringUtil.Trim( A192ResUseApeMat);
				// The first name gets no separator. Because the cursor orders by ResUseCod, C1
				// comes before C2 and the result is "Luis Soto Vega, Eva Lima Mora".
				if ( String.IsNullOrEmpty(AV9Responsables) )
				{
					AV9Responsables = AV10ResUseNomC;
				}
				else
				{
					AV9Responsables = AV9Responsables + ", " + AV10ResUseNomC;
				}
				pr_default.readNext(0);
			}
			pr_default.close(0);
			cleanup();
		}

		public override void cleanup( )
		{
			// There is no commit here because the procedure only reads.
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
			// These single-slot arrays are the buffers that getResults fills. Their order must
			// match buf[0] to buf[4] there.
			P00252_A1CActCod = new string[] {""} ;
			P00252_A7ResUseCod = new string[] {""} ;
			P00252_A190ResUseNom = new string[] {""} ;
			P00252_A191ResUseApePat = new string[] {""} ;
			P00252_A192ResUseApeMat = new string[] {""} ;
			A1CActCod = "";
			A7ResUseCod = "";
			A190ResUseNom = "";
			A191ResUseApePat = "";
			A192ResUseApeMat = "";
			AV10ResUseNomC = "";
			pr_default = new DataStoreProvider(context, new pract_responsables__default(),
				new Object[][] {
					new Object[] {
					P00252_A1CActCod, P00252_A7ResUseCod, P00252_A190ResUseNom, P00252_A191ResUseApePat, P00252_A192ResUseApeMat
					}
				}
			);
			// Gx_err is reset so that an error left on the shared context earlier does not survive
			// this call.
			context.Gx_err = 0;
		}

		private string AV8CActCod ;
		private string AV9Responsables ;
		private string AV10ResUseNomC ;
		private string A1CActCod ;
		private string A7ResUseCod ;
		private string A190ResUseNom ;
		private string A191ResUseApePat ;
		private string A192ResUseApeMat ;
		private IDataStoreProvider pr_default ;
		private string[] P00252_A1CActCod ;
		private string[] P00252_A7ResUseCod ;
		private string[] P00252_A190ResUseNom ;
		private string[] P00252_A191ResUseApePat ;
		private string[] P00252_A192ResUseApeMat ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
	}

	public class pract_responsables__default : DataStoreHelperBase, IDataStoreHelper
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
					// The column numbers follow the SELECT list: the task code is read as 16
					// characters, ResUseCod as varchar, and the three name parts as 30, 20 and 20
					// characters.
					case 0 :
					((string[]) buf[0])[0] = rslt.getString(1, 16);
					((string[]) buf[1])[0] = rslt.getVarchar(2);
					((string[]) buf[2])[0] = rslt.getString(3, 30);
					((string[]) buf[3])[0] = rslt.getString(4, 20);
					((string[]) buf[4])[0] = rslt.getString(5, 20);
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
					// The task code becomes the only parameter, @AV8CActCod, declared as NChar of
					// length 16.
					stmt.SetParameter(1, (string)parms[0]);
					return;
			}
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			if ( def == null )
			{
			 Object[] prmP00252;
			 prmP00252 = new Object[] {
			new Object[] {"@AV8CActCod",SqlDbType.NChar,16,0}
			};
			// Because of the INNER JOIN, a responsible code with no NMUSU10 row is left out of the
			// list entirely.
			def= new CursorDef[] {
					new CursorDef("P00252", "SELECT T1.[CActCod], T1.[ResUseCod] AS ResUseCod, T2.[UseNom] AS ResUseNom, T2.[UseApePat] AS ResUseApePat, T2.[UseApeMat] AS ResUseApeMat FROM ([ACTRESP10] T1 INNER JOIN [NMUSU10] T2 ON T2.[UseCod] = T1.[ResUseCod]) WHERE T1.[CActCod] = @AV8CActCod ORDER BY T1.[CActCod], T1.[ResUseCod] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00252,100, GxCacheFrequency.OFF ,false,false )
			 };
			}
		}
	}

}
