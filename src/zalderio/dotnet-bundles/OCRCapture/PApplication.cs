/*
 * Starts a script host. The static constructor loads seven library assemblies from embedded
 * resources into a shared dictionary keyed by full name, then hooks assembly resolution so other
 * requested names are looked up in the same resources. RunCode later indexes that dictionary by
 * exact full name, registers each assembly with a plugin manager, configures a script engine with
 * the command-line arguments, and runs a script loaded from the entry assembly.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
partial class MainClass
{
	static Produire.ScriptEngine se;
	/// <summary>
	/// Maps full assembly names to loaded assemblies. A null value records a name whose load was
	/// already attempted and failed.
	/// </summary>
	public static Dictionary<string,Assembly> list = new Dictionary<string,Assembly>();
	/// <summary>
	/// Resource names are assembly full names, and each value is the raw bytes of that assembly.
	/// </summary>
	static System.Resources.ResourceManager rm = new System.Resources.ResourceManager("OCRCapture.PApplication", typeof(MainClass).Assembly);
	static Assembly Resolve( object sender, ResolveEventArgs args )
	{
		string id = args.Name;
		if( !list.ContainsKey( id ) )
		{
			// Writing null before loading marks the name as tried. If the load throws, the empty
			// catch swallows the error and later requests return null without loading again.
			list[id] = null;
			try
			{
				Assembly asm = Assembly.Load((byte[])rm.GetObject(id) );
				// Stored under the loaded assembly's own full name, while the return below reads
				// the requested name.
				list[asm.FullName] = asm;
			}
			catch{}
		}
		return list[id];
	}
	internal void RunCode(string[] cmds)
	{
		// Replaces the shared dictionary with the one the plugin manager returns.
		list = Produire.TypeModel.PluginManager.GetResourceAssemblies(list);
		// Removes the resolver added in the static constructor, so resources are no longer
		// consulted after this point.
		AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Resolve);
		Produire.TypeModel.PluginManager.LoadBaseLibrary();
		Produire.TypeModel.PluginManager pm = new Produire.TypeModel.PluginManager();
		// An absent key here throws KeyNotFoundException.
		pm.LoadAsStandard(list["utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"utopiat.Host.dll" );
		pm.LoadAsStandard(list["Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.Core.dll" );
		pm.LoadAsStandard(list["Produire.CoreLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.CoreLibrary.dll" );
		pm.LoadAsStandard(list["utopiat.Control, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"utopiat.Control.dll" );
		pm.LoadAsStandard(list["Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.WinControl.dll" );
		pm.LoadAsStandard(list["Produire.PGraphics, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.PGraphics.dll" );
		pm.LoadAsStandard(list["Produire.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.Data.dll" );
		Assembly target = Assembly.GetEntryAssembly();
		Produire.ScriptEngine.SetMessageNotifierName("Produire.ConsoleMessageNotifier, Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11");
		se = new Produire.ScriptEngine();
		se.ApplicationArguments = cmds;
		se.SetDreamer();
		se.SetDebugHost( new Produire.Debugger.ConsoleDebugger() );
		Produire.ProduireFile file = Produire.ProduireFile.Load(target,"OCRCapture", "OCRCapture.rdrx" );
		// With no script file, nothing runs and the program simply returns.
		if( file != null )
		{
			se.Run( file, pm );
		}
	}
	[STAThread]
	public static void Main( string[] cmds )
	{
		Produire.RuntimeHelper.InitApp();
		MainClass app = new MainClass();
		app.RunCode(cmds);
	}
	/// <summary>
	/// Runs before Main because Main is a static member, so the dictionary is filled and the
	/// resolver hooked before RunCode.
	/// </summary>
	static MainClass()
	{
		AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(HandleException );
			Assembly asm = Assembly.Load((byte[])rm.GetObject("utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
			asm = Assembly.Load((byte[])rm.GetObject("Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
			asm = Assembly.Load((byte[])rm.GetObject("Produire.CoreLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
			asm = Assembly.Load((byte[])rm.GetObject("utopiat.Control, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
			asm = Assembly.Load((byte[])rm.GetObject("Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
			asm = Assembly.Load((byte[])rm.GetObject("Produire.PGraphics, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
			asm = Assembly.Load((byte[])rm.GetObject("Produire.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11") );
			list[asm.FullName] = asm;
		AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Resolve);
	}
}
