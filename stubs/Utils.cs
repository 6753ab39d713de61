// Stand-in for the GeneXus runtime: string, number and date utilities, the event log, the simple
// collection and the local formats, as the procedures in src/ call them. The application's dates
// are day/month/year.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GeneXus.Utils
{
   public static class StringUtil
   {
      public static string Trim( string value )
      {
         return (value ?? "").Trim();
      }

      public static string RTrim( string value )
      {
         return (value ?? "").TrimEnd();
      }

      // The number right-aligned in a field of the given length, with the given decimals.
      public static string Str( decimal value, int length, int decimals )
      {
         return Math.Round(value, decimals).ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
      }

      public static string Concat( string first, string second, string separator )
      {
         return first + separator + second;
      }

      public static string Upper( string value )
      {
         return (value ?? "").ToUpperInvariant();
      }
   }

   public static class NumberUtil
   {
      // Text that is not a number gives 0.
      public static decimal Val( string value, string decimalSeparator )
      {
         decimal.TryParse((value ?? "").Trim().Replace(decimalSeparator, "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result);
         return result;
      }

      public static double Random( )
      {
         return System.Random.Shared.NextDouble();
      }
   }

   public static class DateTimeUtil
   {
      static readonly string[] spanishDays = { "domingo", "lunes", "martes", "miércoles", "jueves", "viernes", "sábado" };

      public static DateTime ResetTime( DateTime value )
      {
         return value.Date;
      }

      public static int Hour( DateTime value )
      {
         return value.Hour;
      }

      public static int Minute( DateTime value )
      {
         return value.Minute;
      }

      // 1 is Sunday, 7 is Saturday.
      public static int Dow( DateTime value )
      {
         return (int)value.DayOfWeek + 1;
      }

      // The callers ask for Spanish ("spa") names only.
      public static string CDow( DateTime value, string language )
      {
         return spanishDays[(int)value.DayOfWeek];
      }

      public static DateTime DAdd( DateTime value, int days )
      {
         return value.AddDays(days);
      }

      public static DateTime Today( GeneXus.Application.IGxContext context )
      {
         return DateTime.Today;
      }

      // The time of the server the procedure runs on, to the second, as the database keeps it.
      public static DateTime ServerNow( GeneXus.Application.IGxContext context, GeneXus.Data.NTier.IDataStoreProvider provider )
      {
         DateTime now = DateTime.Now;
         return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
      }
   }

   public static class GXUtil
   {
      public static void SaveToEventLog( string source, Exception e )
      {
         Console.Error.WriteLine(source + ": " + e);
      }
   }

   // Add(item, 0) appends; a position from 1 on inserts there.
   public class GxSimpleCollection<T> : List<T>
   {
      public void Add( T item, int position )
      {
         if ( position == 0 )
         {
            Add(item);
         }
         else
         {
            Insert(position - 1, item);
         }
      }
   }

   // Type codes of dynParam's value lists, as the literal lists beside them use them.
   public static class TypesConstants
   {
      public const int VARCHAR = 7;
      public const int BOOLEAN = 10;
   }

   public class LocalUtil
   {
      // A date of 8 digits has a two-digit year, of 10 a four-digit one; 0 leaves it out. The time
      // takes 5 characters (HH:mm) or 8 (HH:mm:ss); 0 leaves it out.
      public string TToC( DateTime value, int dateDigits, int timeLength, int ampm, int dateOrder, string dateSeparator, string timeSeparator, string dateTimeSeparator )
      {
         List<string> parts = new List<string>();
         if ( dateDigits > 0 )
         {
            parts.Add(DatePart(value, dateDigits == 10, dateSeparator));
         }
         if ( timeLength > 0 )
         {
            string time = value.ToString("HH", CultureInfo.InvariantCulture) + timeSeparator + value.ToString("mm", CultureInfo.InvariantCulture);
            parts.Add(timeLength >= 8 ? time + timeSeparator + value.ToString("ss", CultureInfo.InvariantCulture) : time);
         }
         return String.Join(dateTimeSeparator, parts);
      }

      // The empty date gives an empty text.
      public string DToC( DateTime value, int dateFormat, string separator )
      {
         return value == DateTime.MinValue ? "" : DatePart(value, true, separator);
      }

      static string DatePart( DateTime value, bool fourDigitYear, string separator )
      {
         return value.ToString("dd", CultureInfo.InvariantCulture) + separator + value.ToString("MM", CultureInfo.InvariantCulture) + separator + value.ToString(fourDigitYear ? "yyyy" : "yy", CultureInfo.InvariantCulture);
      }
   }
}

namespace GeneXus.Cache { internal static class Placeholder { } }
namespace GeneXus.Http.Server { internal static class Placeholder { } }
namespace GeneXus.Mime { internal static class Placeholder { } }
namespace GeneXus.Search { internal static class Placeholder { } }
namespace GeneXus.Security { internal static class Placeholder { } }
namespace GeneXus.Web.Security { internal static class Placeholder { } }
