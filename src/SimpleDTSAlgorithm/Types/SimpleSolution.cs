/*
 * Represents a schedule as an ordered list of sequence groups and moves it to and from JSON files.
 * The copy constructor deep-copies through the SimpleSequenceGroup, SimpleSequence and MouldQty
 * copy constructors, so an edited copy leaves its source untouched. ToString renders the same
 * group, sequence and mould tree as indented text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SimpleDTSAlgorithm.Types
{
    /// <summary>
    /// Read-only view taken by the validator and the copy constructor, so any class exposing a
    /// group list can be checked or copied.
    /// </summary>
    public interface ISimpleSolution
    {
        IList<SimpleSequenceGroup> SequenceGroups { get; }
    }

    public class SimpleSolution : ISimpleSolution
    {
        public IList<SimpleSequenceGroup> SequenceGroups { get; }

        [JsonConstructor]
        public SimpleSolution(IList<SimpleSequenceGroup> sequenceGroups)
        {
            SequenceGroups = sequenceGroups;
        }

        /// <summary>
        /// Given null, SequenceGroups stays null. Groups are copied in order, which matters because
        /// the validator derives makespan and demand filling from group order.
        /// </summary>
        public SimpleSolution(ISimpleSolution other)
        {
            if (other == null) return;
            SequenceGroups = new List<SimpleSequenceGroup>();
            foreach (var s in other.SequenceGroups)
            {
                SequenceGroups.Add(new SimpleSequenceGroup(s));
            }
        }

        /// <summary>
        /// Writes this object as indented JSON through its public properties, replacing any
        /// existing file at fileName; the using block flushes and closes the writer.
        /// </summary>
        public void Serialize(string fileName)
        {
            var serializer = new JsonSerializer { Formatting = Formatting.Indented};
            using (var writer = new JsonTextWriter(new StreamWriter(fileName)))
            {
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// The result is a SimpleSolution or null, returned as the interface; the JSON
        /// sequenceGroups array feeds the JsonConstructor.
        /// </summary>
        public static ISimpleSolution DeserializeSolution(string fileName)
        {
            using var file = File.OpenText(fileName);
            var serializer = new JsonSerializer { TypeNameHandling = TypeNameHandling.None };
            var solution = (SimpleSolution)serializer.Deserialize(file, typeof(SimpleSolution));
            file.Close();
            return solution;
        }

        /// <summary>
        /// Builds the text by repeated concatenation; each mould line reads as per-cycle quantity x
        /// mould id.
        /// </summary>
        public override string ToString()
        {
            var output = "";
            output += "======= Solution String =======\n";
            var groupCounter = 0;
            foreach (var sequenceGroup in SequenceGroups)
            {
                output += "-------------------------------\n";
                // Groups are numbered from 1 here, but the validator messages number them from 0.
                output += "SequenceGroup " + ++groupCounter + ":\n";
                output += "  Program: " + sequenceGroup.ProgramId + "\n";
                output += "  Cycles: " + sequenceGroup.Cycles + "\n";
                foreach (var sequence in sequenceGroup.Sequences)
                {
                    output += "  Sequence " + sequence.Id + ":\n";
                    output += "    Color: " + sequence.ColorId + "\n";
                    output += "    MouldQuantities:\n";
                    foreach (var mouldQuantity in sequence.MouldQuantitiesPerCycle)
                    {
                        output += "      " + mouldQuantity.Quantity + " x " + mouldQuantity.MouldId + "\n";
                    }

                }
                output += "-------------------------------\n";
            }
            output += "===============================\n";
            return output;
        }
    }
}
