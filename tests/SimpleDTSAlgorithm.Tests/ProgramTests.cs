/*
 * Runs the command-line program in this process by invoking the entry point of the assembly that
 * defines Options, then matches the console text. Standard output and error share one captured
 * string, so parser messages and validation reports are checked the same way.
 */
using SimpleDTSAlgorithmCLI;
using Xunit;

namespace SimpleDTSAlgorithm.Tests
{
    public class ProgramTests
    {
        private static string Run(params string[] args)
        {
            // The arguments array is the single element of the object array, so the entry point
            // receives it as its string array parameter.
            return ConsoleCapture.Run(() => typeof(Options).Assembly.EntryPoint.Invoke(null, new object[] { args }));
        }

        [Fact]
        public void ValidatesTheExampleAndPrintsItsCost()
        {
            var output = Run("-i", "instance.json", "-s", "solution.json");

            Assert.Contains("Too many cycles in sequence group 1: 5 (max cycles: 4)", output);
            Assert.Contains("Demand 1: DueDate 40, Color 1, Mould 1 misses 2 pieces", output);
            Assert.Contains("makespan=135\r\ntardiness=75\r\nwaste=2", output);
            Assert.Contains("Squared tardiness: 5625", output);
            Assert.Contains("MakeSpan without Setup: 115", output);
            Assert.Contains("Total constraint violations: 1", output);
        }

        [Fact]
        public void MissingInstancePrintsTheParserErrorAndValidatesNothing()
        {
            var output = Run("-s", "solution.json");

            Assert.Contains("Required option 'i' is missing.", output);
            Assert.DoesNotContain("Total constraint violations", output);
        }
    }
}
