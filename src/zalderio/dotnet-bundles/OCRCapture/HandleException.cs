/*
 * Prints the exception object from an unhandled-exception event's arguments to standard error.
 */
using System;
partial class MainClass
{
	static void HandleException( object sender, UnhandledExceptionEventArgs e )
	{
		Console.Error.WriteLine( e.ExceptionObject );
	}
}
