/*
 * Entry point of the validator: parses the options, reads the instance and solution JSON files,
 * then runs all checks, which write their report to the console. When parsing fails,
 * Parser.Default prints help and errors itself and RunProgram is not called.
 */
using System.Collections.Generic;
using CommandLine;
using SimpleDTSAlgorithm.Types;

namespace SimpleDTSAlgorithmCLI
{
    class Program
    {
        static void Main(string[] args)
        {
            Parser.Default.ParseArguments<Options>(args)
                .WithParsed<Options>(RunProgram)
                .WithNotParsed(HandleParseError);
        }

        private static void HandleParseError(IEnumerable<Error> errs)
        {
            
        }

        private static void RunProgram(Options opts)
        {
            var instance = SimpleInstance.DeserializeInstance(opts.InstanceFile);
            var solution = SimpleSolution.DeserializeSolution(opts.SolutionFile);
            
            var solutionValidator = new SolutionValidator(instance, solution);
            solutionValidator.ValidateSolution();
        }
    }
}
