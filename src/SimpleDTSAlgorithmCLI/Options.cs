/*
 * Command-line options parsed by the CommandLine library: -i names the required instance file, -s
 * the solution file.
 */
using CommandLine;

namespace SimpleDTSAlgorithmCLI
{
    public class Options
    {
        [Option('i', Required = true, HelpText = "Instance file")]
        public string InstanceFile { get; set; }
        [Option('s', Default = "", HelpText = "Solution file")]
        public string SolutionFile { get; set; }
    }
}
