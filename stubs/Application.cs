// Stand-in for the GeneXus runtime: the context a procedure runs in, with its data stores,
// its web session, its error state and its local formats. Written from the callers in src/.
using System.Collections.Generic;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http;
using GeneXus.Utils;

namespace GeneXus.Application
{
   public interface IGxContext
   {
      short Gx_err { get; set; }
      LocalUtil localUtil { get; }
      IGxDataStore GetDataStore( string name );
      void SetDefaultTheme( string theme );
      IGxSession GetSession( );
      void SetSubmitInitialConfig( IGxContext context );
      void CloseConnections( );
      void CommitDataStores( string programName, IDataStoreProvider provider );
      string GetMessage( string id, string language );
   }

   public class GxContext : IGxContext
   {
      internal readonly Dictionary<string, GxDataStore> DataStores = new Dictionary<string, GxDataStore>();
      readonly GxSession session = new GxSession();

      public short Gx_err { get; set; }
      public LocalUtil localUtil { get; } = new LocalUtil();

      public IGxDataStore GetDataStore( string name )
      {
         return DataStores.TryGetValue(name, out GxDataStore dataStore) ? dataStore : null;
      }

      // No page is drawn here, so there is no theme to apply.
      public void SetDefaultTheme( string theme )
      {
      }

      public IGxSession GetSession( )
      {
         return session;
      }

      // A submitted copy runs with the caller's data sources and session values.
      public void SetSubmitInitialConfig( IGxContext context )
      {
         GxContext caller = (GxContext)context;
         foreach ( KeyValuePair<string, GxDataStore> entry in caller.DataStores )
         {
            if ( DataStores.TryGetValue(entry.Key, out GxDataStore dataStore) )
            {
               dataStore.DataSource = entry.Value.DataSource;
            }
         }
         session.CopyFrom(caller.session);
      }

      public void CloseConnections( )
      {
         foreach ( GxDataStore dataStore in DataStores.Values )
         {
            dataStore.Close();
         }
      }

      public void CommitDataStores( string programName, IDataStoreProvider provider )
      {
         foreach ( GxDataStore dataStore in DataStores.Values )
         {
            dataStore.Commit();
         }
      }

      static readonly Dictionary<string, string> messages = new Dictionary<string, string> {
         { "GXM_noupdate", "El registro no fue grabado." }
      };

      public string GetMessage( string id, string language )
      {
         return messages.TryGetValue(id, out string text) ? text : id;
      }
   }
}

namespace GeneXus.Http
{
   public interface IGxSession
   {
      string Get( string key );
      void Set( string key, string value );
   }

   public class GxSession : IGxSession
   {
      readonly Dictionary<string, string> values = new Dictionary<string, string>();

      public string Get( string key )
      {
         lock ( values )
         {
            return values.TryGetValue(key, out string value) ? value : "";
         }
      }

      public void Set( string key, string value )
      {
         lock ( values )
         {
            values[key] = value;
         }
      }

      internal void CopyFrom( GxSession other )
      {
         lock ( other.values )
         {
            foreach ( KeyValuePair<string, string> entry in other.values )
            {
               Set(entry.Key, entry.Value);
            }
         }
      }
   }
}
