using System;
using System.IO;
using Xunit;

// Console output is process-wide, so tests that capture it must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SimpleDTSAlgorithm.Tests
{
    internal static class ConsoleCapture
    {
        // One writer for the whole run, because Parser.Default keeps the Console.Error it first sees.
        private static readonly StringWriter Output = new StringWriter();

        public static string Run(Action action)
        {
            Output.GetStringBuilder().Clear();
            Console.SetOut(Output);
            Console.SetError(Output);
            action();
            return Output.ToString();
        }
    }
}
