using System;
using System.Collections;
using GeneXus.Application;
namespace GeneXus.Programs
{
	/// <summary>
	/// Descriptions of the task priority codes; a code outside the domain has none.
	/// </summary>
	public class gxdomaincactprio
	{
		private static Hashtable domain = new Hashtable();

		static gxdomaincactprio ()
		{
			domain[(short)1] = "Alta";
			domain[(short)2] = "Media";
			domain[(short)3] = "Baja";
		}

		public static string getDescription( IGxContext context ,
											 short key )
		{
			return (string)domain[key] ?? "";
		}
	}

}
