/*
 * Checks that a solution keeps its content through a write and read, that its text form has a
 * fixed layout, that a copy is independent of its source, and that MouldColorQty compares by
 * value.
 */
using System.IO;
using SimpleDTSAlgorithm.Types;
using Xunit;

namespace SimpleDTSAlgorithm.Tests
{
    public class SimpleSolutionTests
    {
        [Fact]
        public void SerializeThenDeserializeKeepsEveryField()
        {
            // Round-trip equality is judged by comparing ToString output, so only what that text
            // shows is compared.
            var solution = new SimpleSolution(SimpleSolution.DeserializeSolution("solution.json"));
            var fileName = Path.GetTempFileName();

            solution.Serialize(fileName);
            var read = SimpleSolution.DeserializeSolution(fileName);
            // The temporary file is deleted before asserting, so a failed comparison still removes
            // it.
            File.Delete(fileName);

            Assert.Equal(solution.ToString(), read.ToString());
        }

        [Fact]
        public void ToStringListsGroupsFromOne()
        {
            var solution = new SimpleSolution(new[]
            {
                new SimpleSequenceGroup(1, 5, new[] { new SimpleSequence(2, 7, new[] { new MouldQty(4, 3) }) })
            });

            // Sequence 7 and colour 2 come from the sequence constructor, and a mould line reads
            // quantity x mould id, so MouldQty(4, 3) prints as 3 x 4; every line ends with a bare
            // newline.
            Assert.Equal("======= Solution String =======\n-------------------------------\nSequenceGroup 1:\n  Program: 1\n  Cycles: 5\n"
                + "  Sequence 7:\n    Color: 2\n    MouldQuantities:\n      3 x 4\n-------------------------------\n===============================\n",
                solution.ToString());
        }

        [Fact]
        public void ChangingACopyLeavesTheSourceAlone()
        {
            var source = SimpleSolution.DeserializeSolution("solution.json");
            var copy = new SimpleSolution(source);

            // Only the copy is changed, and the source must still hold 3, so the copy needs its
            // own MouldQty objects rather than shared ones.
            copy.SequenceGroups[0].Sequences[0].MouldQuantitiesPerCycle[0].Quantity = 9;

            Assert.Equal(3, source.SequenceGroups[0].Sequences[0].MouldQuantitiesPerCycle[0].Quantity);
        }

        [Fact]
        public void MouldColorQtyIsEqualOnlyWhenAllThreeFieldsAgree()
        {
            var value = new MouldColorQty(1, 2, 3);
            var same = new MouldColorQty(1, 2, 3);

            Assert.True(value == same && !(value != same) && value.Equals((object)same));
            Assert.Equal(value.GetHashCode(), same.GetHashCode());
            // Each of these values differs from value in exactly one field.
            foreach (var other in new[] { new MouldColorQty(9, 2, 3), new MouldColorQty(1, 9, 3), new MouldColorQty(1, 2, 9) })
            {
                Assert.True(value != other && !(value == other) && !value.Equals((object)other));
            }
            Assert.False(value.Equals((object)"1 2 3"));
        }
    }
}
