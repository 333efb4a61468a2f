using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Every test replaces the process's console, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs code with a given console input and collects what it writes.
    /// </summary>
    internal static class TestConsole
    {
        /// <summary>
        /// Runs the action in this process and returns its standard output and error together.
        /// </summary>
        public static string Run(string strInput, Action action)
        {
            TextReader trIn = Console.In;
            TextWriter twOut = Console.Out;
            TextWriter twError = Console.Error;
            StringWriter swOutput = new StringWriter();
            Console.SetIn(new StringReader(strInput));
            Console.SetOut(swOutput);
            Console.SetError(swOutput);
            try
            {
                action();
            }
            finally
            {
                Console.SetIn(trIn);
                Console.SetOut(twOut);
                Console.SetError(twError);
            }
            return swOutput.ToString().Replace("\r\n", "\n");
        }

        /// <summary>
        /// Runs a program of the test folder under mono with its input piped, and returns its
        /// exit code as the program returned it.
        /// </summary>
        public static int RunProgram(string strProgram, string strInput, out string strOutput)
        {
            ProcessStartInfo psiProgram = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strProgram) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psiProgram.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process objProcess = Process.Start(psiProgram))
            {
                var taskOutput = objProcess.StandardOutput.ReadToEndAsync();
                var taskError = objProcess.StandardError.ReadToEndAsync();
                objProcess.StandardInput.Write(strInput);
                objProcess.StandardInput.Close();
                objProcess.WaitForExit();
                strOutput = taskOutput.Result + taskError.Result;
                return (sbyte)objProcess.ExitCode;
            }
        }
    }
}
