using System;
using System.IO;
using System.Text;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace ManagedIronPython
{
    /// <summary>
    /// Runs a Python script with IronPython and keeps what it prints. A script that fails to
    /// compile or raises leaves Python's error text in the output in place of a thrown exception.
    /// </summary>
    public class ScriptHost
    {
        private readonly MemoryStream output = new MemoryStream();

        /// <summary>The Python library folder, added to the module search path when set.</summary>
        public string Option { get; set; }

        public void Execute(string script)
        {
            ScriptEngine engine = Python.CreateEngine();
            if (!string.IsNullOrEmpty(Option))
            {
                var paths = engine.GetSearchPaths();
                paths.Add(Option);
                engine.SetSearchPaths(paths);
            }
            engine.Runtime.IO.SetOutput(output, Encoding.UTF8);
            engine.Runtime.IO.SetErrorOutput(output, Encoding.UTF8);
            try
            {
                engine.Execute(script, engine.CreateScope());
            }
            catch (Exception ex)
            {
                byte[] text = Encoding.UTF8.GetBytes(engine.GetService<ExceptionOperations>().FormatException(ex));
                output.Write(text, 0, text.Length);
            }
        }

        public string GetOutput()
        {
            return Encoding.UTF8.GetString(output.ToArray());
        }
    }
}
