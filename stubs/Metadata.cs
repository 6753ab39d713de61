// Stand-in for the GeneXus runtime: calls a program that is named at run time.
using System;
using System.Linq;

namespace GeneXus.Metadata
{
   public static class ClassLoader
   {
      // Finds namespace.className among the loaded assemblies, creates it with constructorArgs and
      // calls the method that takes args.
      public static void Execute( string assemblyName, string nameSpace, string className, Object[] constructorArgs, string method, Object[] args )
      {
         string fullName = nameSpace + "." + className;
         Type type = AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(fullName)).FirstOrDefault(found => found != null);
         if ( type == null )
         {
            throw new TypeLoadException("No class " + fullName + " is loaded.");
         }
         Object program = Activator.CreateInstance(type, constructorArgs);
         type.GetMethod(method, args.Select(arg => arg.GetType()).ToArray()).Invoke(program, args);
      }
   }
}
