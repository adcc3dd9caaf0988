using System;
using System.IO;
using System.Reflection;

namespace Interface_TRIMBLE
{
	internal static class External_DLLs
	{
		/// <summary>
		/// Loads a missing assembly from "simple name".dll in the program's folder, when it is there.
		/// </summary>
		internal static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
		{
			string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new AssemblyName(args.Name).Name + ".dll");
			return File.Exists(arquivo) ? Assembly.LoadFrom(arquivo) : null;
		}
	}
}
