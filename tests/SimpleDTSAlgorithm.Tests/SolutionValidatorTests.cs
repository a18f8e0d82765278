/*
 * Each test builds sequence groups, pairs them with the shared example instance given its own
 * demand list, runs the validator under console capture, and matches report lines and the
 * violation total. Messages number groups by their zero-based position in the order passed, and
 * some checks add the size of an excess to the total rather than one per message.
 */
using System.Collections.Generic;
using SimpleDTSAlgorithm.Types;
using SimpleDTSAlgorithmCLI;
using Xunit;

namespace SimpleDTSAlgorithm.Tests
{
    /// <summary>
    /// Runs on the example instance: program 0 takes 4 of moulds 0 (stock 4) and 1 (stock 2) on
    /// tooth line 0, 10 per cycle; program 1 takes 2 of mould 2 (stock 2) on tooth line 1, 15 per
    /// cycle. Colours 0 and 1 go together, colour 2 only with itself. Cycles 1 to 4, at most 2
    /// colour-line combinations, sequence setup 5, program setup 20.
    /// </summary>
    public class SolutionValidatorTests
    {
        /// <summary>
        /// Loaded once for all tests; each Validate builds a new instance from it with the demands
        /// it is given.
        /// </summary>
        private static readonly SimpleInstance Example = SimpleInstance.DeserializeInstance("instance.json");

        private static string Validate(IList<SimpleDemand> demands, params SimpleSequenceGroup[] groups)
        {
            var instance = new SimpleInstance(Example, demands);
            return ConsoleCapture.Run(() => new SolutionValidator(instance, new SimpleSolution(groups)).ValidateSolution());
        }

        private static string Validate(params SimpleSequenceGroup[] groups)
        {
            return Validate(new List<SimpleDemand>(), groups);
        }

        private static SimpleSequenceGroup Group(int programId, int cycles, params SimpleSequence[] sequences)
        {
            return new SimpleSequenceGroup(programId, cycles, sequences);
        }

        private static SimpleSequence Sequence(int colorId, params MouldQty[] mouldQuantities)
        {
            return new SimpleSequence(colorId, 0, mouldQuantities);
        }

        [Fact]
        public void MouldStockIsCheckedPerGroupAndCountsTheExcess()
        {
            // Group 0 uses 2 of mould 0 and 2 of mould 1, matching program 0's 4; group 1 uses 4
            // of mould 1 against a stock of 2, so one message brings an excess of 2 and a total of
            // 2.
            var output = Validate(
                Group(0, 2, Sequence(0, new MouldQty(0, 2), new MouldQty(1, 2))),
                Group(0, 2, Sequence(0, new MouldQty(1, 4))));

            Assert.Contains("Too many moulds of mould id 1 in sequence group 1, 4 used (2 allowed)", output);
            Assert.Contains("Total constraint violations: 2", output);
        }

        [Fact]
        public void MouldsPerGroupMustMatchTheProgramEitherWay()
        {
            // Group 0 is one short (3 of 4) and group 1 two over (6 of 4); the expected total of 3
            // equals those differences.
            var output = Validate(
                Group(0, 2, Sequence(0, new MouldQty(0, 3))),
                Group(0, 2, Sequence(0, new MouldQty(0, 4), new MouldQty(1, 2))));

            Assert.Contains("Incorrect number of moulds in sequence group 0, 3 used (4 expected)", output);
            Assert.Contains("Incorrect number of moulds in sequence group 1, 6 used (4 expected)", output);
            Assert.Contains("Total constraint violations: 3", output);
        }

        [Fact]
        public void IncompatibleColorsAreCountedInEachOrder()
        {
            // Colours 0 and 2 share a group, so the pair is reported as 0, 2 and again as 2, 0,
            // each adding one violation.
            var output = Validate(Group(0, 2, Sequence(0, new MouldQty(0, 2)), Sequence(2, new MouldQty(0, 2))));

            Assert.Contains("Incompatible colors used in sequence group 0: c1 0, c2 2", output);
            Assert.Contains("Incompatible colors used in sequence group 0: c1 2, c2 0", output);
            Assert.Contains("Total constraint violations: 2", output);
        }

        [Fact]
        public void DisallowedMouldIsReportedOncePerGroup()
        {
            // Program 1 allows only mould 2; mould 0 appears in both sequences but gives one
            // message, while the two moulds used still match the program's count of 2.
            var output = Validate(Group(1, 2, Sequence(2, new MouldQty(0, 1)), Sequence(2, new MouldQty(0, 1))));

            Assert.Contains("Incompatible mould type used in sequence group 0: 0", output);
            Assert.Contains("Total constraint violations: 1", output);
        }

        [Fact]
        public void CycleBoundsAreInclusive()
        {
            // Cycles 1 and 4 sit on the bounds and pass; 0 and 5 each add one violation.
            var output = Validate(
                Group(0, 1, Sequence(0, new MouldQty(0, 4))),
                Group(0, 4, Sequence(0, new MouldQty(0, 4))),
                Group(0, 0, Sequence(0, new MouldQty(0, 4))),
                Group(0, 5, Sequence(0, new MouldQty(0, 4))));

            Assert.Contains("Not enough cycles in sequence group 2: 0 (min cycles: 1)", output);
            Assert.Contains("Too many cycles in sequence group 3: 5 (max cycles: 4)", output);
            Assert.Contains("Total constraint violations: 2", output);
        }

        [Fact]
        public void ColorLineCombinationsOverTheLimitAreNumberedLikeTheOtherChecks()
        {
            // (line 0, colour 0) comes twice and counts once; mould 2 is also not allowed here.
            var output = Validate(Group(0, 2,
                Sequence(0, new MouldQty(0, 1), new MouldQty(2, 1)),
                Sequence(1, new MouldQty(0, 1)),
                Sequence(0, new MouldQty(1, 1))));

            Assert.Contains("Incompatible mould type used in sequence group 0: 2", output);
            Assert.Contains("Too many color line combinations in sequence group 0, total combinations: 3, allowed maximum: 2", output);
            Assert.Contains("Total constraint violations: 2", output);
        }

        [Fact]
        public void SetupTimeDependsOnWhetherTheProgramChanges()
        {
            // Production is 2 x 10 + 2 x 10 + 2 x 15 = 70; the 25 of setup is 5 between the two
            // program 0 groups plus 20 when program 1 starts, with none before the first group.
            var output = Validate(
                Group(0, 2, Sequence(0, new MouldQty(0, 4))),
                Group(0, 2, Sequence(0, new MouldQty(0, 4))),
                Group(1, 2, Sequence(2, new MouldQty(2, 2))));

            Assert.Contains("makespan=95\r\n", output);
            Assert.Contains("MakeSpan without Setup: 70", output);
        }

        [Fact]
        public void DemandsGiveTardinessWasteMissingPiecesAndObjective()
        {
            // Demand 0 asks for 12 pieces of colour 0, mould 0 due at 30; mould 1 is never
            // produced, so all 3 pieces of demand 1 are missing.
            var demands = new List<SimpleDemand> { new SimpleDemand(0, 0, 0, 12, 30), new SimpleDemand(1, 1, 1, 3, 10) };
            var output = Validate(demands,
                Group(0, 2, Sequence(0, new MouldQty(0, 4))),
                Group(0, 2, Sequence(0, new MouldQty(0, 4))));

            Assert.Contains("Demand 1: DueDate 10, Color 1, Mould 1 misses 3 pieces", output);
            Assert.Contains("Total missing demand pieces: 3", output);
            // Demand 0 is partly met at 20 and fully met when the second group ends at 45.
            Assert.Contains("makespan=45\r\ntardiness=15\r\nwaste=4", output);
            // Tardiness 45 - 30 = 15 squares to 225; the unmet demand 1 adds nothing to it, and 16
            // pieces made against 12 wanted gives waste 4.
            Assert.Contains("Squared tardiness: 225", output);
            // The expected text sums makespan, tardiness and waste, each divided by its own fixed
            // scale.
            Assert.Contains("Normalized Objective: " + (45.0 / 100 + 15.0 / 50 + 4.0 / 10), output);
            // Missing pieces are not counted as constraint violations.
            Assert.Contains("Total constraint violations: 0", output);
        }

        [Fact]
        public void MakespanPastTheIntRangeDoesNotOverflow()
        {
            // 200,000,000 cycles of 15 give 3,000,000,000, above int.MaxValue of 2,147,483,647; a
            // single group has no setup, so both figures agree.
            var output = Validate(Group(1, 200000000, Sequence(2, new MouldQty(2, 2))));

            Assert.Contains("makespan=3000000000\r\n", output);
            Assert.Contains("MakeSpan without Setup: 3000000000", output);
        }
    }
}
