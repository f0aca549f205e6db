// Stand-in for the Produire runtime (Produire.Core), which no package registry serves: only the members
// that PApplication.cs calls. It does not interpret Produire: Run writes what it was handed to the notifier.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
[assembly: AssemblyVersion("0.1.0.0")]
namespace Produire
{
	public class ProduireFile
	{
		public string FileName;
		public static ProduireFile Load( Assembly asm, string name, string fileName )
		{
			Stream stream = asm.GetManifestResourceStream( name + "." + fileName );
			if( stream == null ) return null;
			ProduireFile file = new ProduireFile();
			file.FileName = fileName;
			return file;
		}
	}
	public class RuntimeHelper
	{
		public static void InitApp() {}
	}
	public class ConsoleMessageNotifier
	{
		public void Write( string message )
		{
			Console.WriteLine( message );
		}
	}
	public class ScriptEngine
	{
		static string notifierName;
		public string[] ApplicationArguments;
		public static void SetMessageNotifierName( string name )
		{
			notifierName = name;
		}
		public void SetDreamer() {}
		public void SetDebugHost( object host ) {}
		public void Run( ProduireFile file, TypeModel.PluginManager pm )
		{
			ConsoleMessageNotifier notifier = (ConsoleMessageNotifier)Activator.CreateInstance( Type.GetType( notifierName, true ) );
			notifier.Write( file.FileName );
			foreach( Assembly asm in pm.standard ) notifier.Write( asm.FullName );
			notifier.Write( string.Join( " ", ApplicationArguments ) );
		}
	}
}
namespace Produire.TypeModel
{
	public class PluginManager
	{
		internal List<Assembly> standard = new List<Assembly>();
		public static Dictionary<string,Assembly> GetResourceAssemblies( Dictionary<string,Assembly> list )
		{
			return list;
		}
		public static void LoadBaseLibrary() {}
		public void LoadAsStandard( Assembly asm, string fileName )
		{
			standard.Add( asm );
		}
	}
}
namespace Produire.Debugger
{
	public class ConsoleDebugger {}
}
