// Stand-in for Visual Studio's package registration tool (RegPkg): it only records the arguments it is given,
// one run a line, in regpkg.args beside itself.
using System;
using System.IO;

namespace RegPkg
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "regpkg.args");
			File.AppendAllText(log, string.Join(" ", args) + Environment.NewLine);
			return 0;
		}
	}
}
