// Stand-in for the GeneXus runtime: data stores and cursors. The SQL Server database is stood in
// for by a SQLite file (environment variable GX_DATASOURCE, default afdata.db). The procedures'
// SQL runs as written, after the few T-SQL forms it uses are rewritten for SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using GeneXus.Application;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data
{
   public interface IGxDataStore
   {
      SmartCacheProvider SmartCacheProvider { get; }
   }

   public class GxDataStore : IGxDataStore
   {
      SqliteConnection connection;
      SqliteTransaction transaction;

      public GxDataStore( string dataSource )
      {
         DataSource = dataSource;
      }

      // The SQLite file; a submitted copy takes its caller's before it opens.
      public string DataSource { get; internal set; }

      public SmartCacheProvider SmartCacheProvider { get; } = new SmartCacheProvider();

      internal SqliteCommand CreateCommand( string sql, bool write )
      {
         if ( connection == null )
         {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DataSource, Pooling = false }.ToString());
            connection.Open();
         }
         if ( write && transaction == null )
         {
            transaction = connection.BeginTransaction();
         }
         SqliteCommand command = connection.CreateCommand();
         command.CommandText = sql;
         command.Transaction = transaction;
         return command;
      }

      internal void Commit( )
      {
         transaction?.Commit();
         transaction = null;
      }

      // What was not committed is rolled back.
      internal void Close( )
      {
         transaction?.Dispose();
         transaction = null;
         connection?.Dispose();
         connection = null;
      }
   }

   public class SmartCacheProvider
   {
      // The stand-in caches no query, so no cached result can go stale.
      public void SetUpdated( string table )
      {
      }
   }
}

namespace GeneXus.Data.NTier
{
   public static class DataStoreUtil
   {
      public static void LoadDataStores( IGxContext context )
      {
         string dataSource = Environment.GetEnvironmentVariable("GX_DATASOURCE");
         if ( String.IsNullOrEmpty(dataSource) )
         {
            dataSource = "afdata.db";
         }
         GxContext gxContext = (GxContext)context;
         gxContext.DataStores["Default"] = new GxDataStore(dataSource);
         // AFPrivado opens the same SQLite file as Default here, so both stores see one set of
         // tables, whereas the real runtime gives each data store its own connection settings.
         gxContext.DataStores["AFPrivado"] = new GxDataStore(dataSource);
      }
   }

   public static class GxErrorMask
   {
      public const int GX_NOMASK = 0;
      public const int GX_MASKLOOPLOCK = 1;
   }

   public static class GxCacheFrequency
   {
      public const int OFF = 0;
      public const int TIME_TO_TIME = 1;
   }

   public class CursorDef
   {
      internal readonly string Statement;

      // The other settings tune the real engine's fetching, locking and caching; none of them
      // changes a result here.
      public CursorDef( string name, string statement, bool forUpdate, int errorMask, bool hold, IDataStoreHelper parent, Object[] parameters, int blockSize, int cacheFrequency, bool cacheable, bool hasNested )
      {
         Statement = statement;
      }

      public CursorDef( string name, string statement, int errorMask, Object[] parameters )
      {
         Statement = statement;
      }
   }

   public interface ICursor
   {
   }

   public abstract class Cursor : ICursor
   {
      internal readonly CursorDef Def;
      internal string DynamicStatement;
      internal short[] DynamicFlags;
      internal List<object[]> Rows = new List<object[]>();
      internal int Position;
      internal int Status;

      protected Cursor( CursorDef def )
      {
         Def = def;
      }

      internal abstract bool Writes { get; }
   }

   public class ForEachCursor : Cursor
   {
      public ForEachCursor( CursorDef def ) : base(def)
      {
      }

      internal override bool Writes => false;
   }

   public class UpdateCursor : Cursor
   {
      public UpdateCursor( CursorDef def ) : base(def)
      {
      }

      internal override bool Writes => true;
   }

   public interface IFieldGetter
   {
      string getVarchar( int id );
      string getString( int id, int size );
      short getShort( int id );
      int getInt( int id );
      DateTime getGXDate( int id );
      DateTime getGXDateTime( int id );
      bool wasNull( int id );
   }

   public interface IFieldSetter
   {
      void SetParameter( int id, string value );
      void SetParameter( int id, DateTime value );
      void SetParameterDatetime( int id, DateTime value );
   }

   public interface IDataStoreHelper
   {
      ICursor[] getCursors( );
      void getResults( int cursor, IFieldGetter rslt, Object[] buf );
      void setParameters( int cursor, IFieldSetter stmt, Object[] parms );
      Object[] getDynamicStatement( int cursor, IGxContext context, Object[] dynConstraints );
   }

   public class DataStoreHelperBase
   {
      public virtual Object[] getDynamicStatement( int cursor, IGxContext context, Object[] dynConstraints )
      {
         throw new InvalidOperationException("Cursor " + cursor + " has no dynamic statement");
      }
   }

   public interface IDataStoreProvider
   {
      void dynParam( int cursor, Object[] parms );
      void execute( int cursor, Object[] parms );
      int getStatus( int cursor );
      void readNext( int cursor );
      void close( int cursor );
   }

   public class DataStoreProvider : IDataStoreProvider
   {
      // The empty date, as SQL Server holds it.
      internal const string EmptyDate = "1753-01-01";

      readonly IGxContext context;
      readonly IDataStoreHelper helper;
      readonly ICursor[] cursors;
      readonly Object[][] buffers;

      public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
      {
         this.context = context;
         this.helper = helper;
         this.buffers = buffers;
         cursors = helper.getCursors();
      }

      // The helper builds the statement from the current filter values; execute then hands the
      // omission flags to setParameters ahead of its own values.
      public void dynParam( int cursor, Object[] parms )
      {
         Object[] statement = helper.getDynamicStatement(cursor, context, (Object[])parms[0]);
         Cursor current = (Cursor)cursors[cursor];
         current.DynamicStatement = (string)statement[0];
         current.DynamicFlags = (short[])statement[1];
      }

      // All rows are read here, so a cursor nested in another's loop can use the same connection.
      public void execute( int cursor, Object[] parms )
      {
         Cursor current = (Cursor)cursors[cursor];
         List<Object> values = new List<Object>();
         if ( current.DynamicFlags != null )
         {
            foreach ( short flag in current.DynamicFlags )
            {
               values.Add(flag);
            }
         }
         values.AddRange(parms);
         // Every cursor runs on the Default store's connection and transaction, whichever store
         // its helper belongs to, so one Commit covers the writes of both stores; the real
         // provider uses the store its helper names.
         GxDataStore dataStore = (GxDataStore)context.GetDataStore("Default");
         FieldSetter setter = new FieldSetter();
         string sql = setter.Positional(ForSqlite(current.DynamicStatement ?? current.Def.Statement));
         using ( SqliteCommand command = dataStore.CreateCommand(sql, current.Writes) )
         {
            helper.setParameters(cursor, setter, values.ToArray());
            setter.Bind(command);
            if ( current.Writes )
            {
               try
               {
                  command.ExecuteNonQuery();
                  current.Status = 0;
               }
               catch ( SqliteException e ) when ( e.SqliteErrorCode == 19 )
               {
                  // A constraint, such as a duplicate key, kept the row out.
                  current.Status = 1;
               }
               return;
            }
            current.Rows.Clear();
            using ( SqliteDataReader reader = command.ExecuteReader() )
            {
               while ( reader.Read() )
               {
                  object[] row = new object[reader.FieldCount];
                  reader.GetValues(row);
                  current.Rows.Add(row);
               }
            }
         }
         current.Position = 0;
         Fetch(cursor, current);
      }

      public int getStatus( int cursor )
      {
         return ((Cursor)cursors[cursor]).Status;
      }

      public void readNext( int cursor )
      {
         Cursor current = (Cursor)cursors[cursor];
         current.Position++;
         Fetch(cursor, current);
      }

      public void close( int cursor )
      {
         ((Cursor)cursors[cursor]).Rows.Clear();
      }

      void Fetch( int cursor, Cursor current )
      {
         if ( current.Position < current.Rows.Count )
         {
            current.Status = 0;
            helper.getResults(cursor, new FieldGetter(current.Rows[current.Position]), buffers[cursor]);
         }
         else
         {
            current.Status = 101;
         }
      }

      // SQLite takes [brackets] and @names as they are; only these T-SQL forms need rewriting.
      static string ForSqlite( string sql )
      {
         sql = Regex.Replace(sql, @"convert\(\s*DATETIME\s*,\s*'17530101'\s*,\s*112\s*\)", "'" + EmptyDate + " 00:00:00'", RegexOptions.IgnoreCase);
         sql = Regex.Replace(sql, @"('[^']*')\s*\+", "$1 ||");
         return Regex.Replace(sql, @"\+\s*('[^']*')", "|| $1");
      }

      internal static string ToText( DateTime value )
      {
         string text = value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
         return value.Date == DateTime.MinValue ? EmptyDate + text.Substring(10) : text;
      }
   }

   // Binds by position: the n-th @name in the statement takes parameter n.
   class FieldSetter : IFieldSetter
   {
      readonly Dictionary<int, object> values = new Dictionary<int, object>();
      int count;

      internal string Positional( string sql )
      {
         return Regex.Replace(sql, @"@\w+", match => "@p" + (++count));
      }

      internal void Bind( SqliteCommand command )
      {
         for ( int id = 1 ; id <= count ; id++ )
         {
            command.Parameters.AddWithValue("@p" + id, values.TryGetValue(id, out object value) ? value ?? DBNull.Value : DBNull.Value);
         }
      }

      public void SetParameter( int id, string value )
      {
         values[id] = value;
      }

      // A date parameter: its time of day is dropped.
      public void SetParameter( int id, DateTime value )
      {
         values[id] = DataStoreProvider.ToText(value.Date);
      }

      public void SetParameterDatetime( int id, DateTime value )
      {
         values[id] = DataStoreProvider.ToText(value);
      }
   }

   // Reads one row; ordinals start at 1, and character values come as stored, without padding.
   class FieldGetter : IFieldGetter
   {
      readonly object[] row;

      internal FieldGetter( object[] row )
      {
         this.row = row;
      }

      public bool wasNull( int id )
      {
         return row[id - 1] is DBNull;
      }

      public string getVarchar( int id )
      {
         return wasNull(id) ? "" : Convert.ToString(row[id - 1], CultureInfo.InvariantCulture);
      }

      public string getString( int id, int size )
      {
         return getVarchar(id);
      }

      public short getShort( int id )
      {
         return wasNull(id) ? (short)0 : Convert.ToInt16(row[id - 1], CultureInfo.InvariantCulture);
      }

      public int getInt( int id )
      {
         return wasNull(id) ? 0 : Convert.ToInt32(row[id - 1], CultureInfo.InvariantCulture);
      }

      public DateTime getGXDate( int id )
      {
         return getGXDateTime(id).Date;
      }

      // NULL and the date 1753-01-01 read as the empty date, keeping any time of day.
      public DateTime getGXDateTime( int id )
      {
         if ( wasNull(id) )
         {
            return DateTime.MinValue;
         }
         DateTime value = DateTime.Parse(getVarchar(id), CultureInfo.InvariantCulture);
         return value.Date == new DateTime(1753, 1, 1) ? DateTime.MinValue + value.TimeOfDay : value;
      }
   }
}

namespace GeneXus.Data.NTier.ADO
{
   // The given files import this namespace but call nothing from it.
   internal static class Placeholder
   {
   }
}
