using System;
using System.Linq;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Runs xunit's console runner inside this program, so that the entry assembly lies in bin/
    /// beside the views, as it does for the tool (ViewsMEFHandler looks for views there).
    /// Usage: mono bin/Tests.exe path/to/xunit.console.exe [more runner options]
    /// </summary>
    static class Runner
    {
        static int Main(string[] args)
        {
            var runner = Assembly.LoadFrom(args[0]);
            var options = new[] { typeof(Runner).Assembly.Location, "-noappdomain", "-parallel", "none" };
            return (int)runner.EntryPoint.Invoke(null, new object[] { options.Concat(args.Skip(1)).ToArray() });
        }
    }
}
