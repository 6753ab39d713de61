// Stand-in for the GeneXus runtime: the base class of every procedure in src/.
using System.Globalization;
using System.Threading;
using GeneXus.Application;

namespace GeneXus.Procedure
{
   public abstract class GXProcedure
   {
      protected IGxContext context;
      // True when the procedure made its own context, so that its cleanup closes the connections.
      protected bool IsMain;

      public abstract void initialize( );

      public abstract void cleanup( );

      // cleanup has already closed what the stand-in holds; nothing else outlives a call.
      protected void exitApplication( )
      {
      }

      // Runs the callback under the culture of the thread that queues it.
      public static WaitCallback PropagateCulture( WaitCallback callback )
      {
         CultureInfo culture = CultureInfo.CurrentCulture;
         CultureInfo uiCulture = CultureInfo.CurrentUICulture;
         return state => {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
            callback(state);
         };
      }
   }
}
