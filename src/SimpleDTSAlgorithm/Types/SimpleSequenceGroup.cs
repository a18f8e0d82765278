/*
 * A block of cycles run on one program, holding the sequences that share those cycles and together
 * must fill the program's mould count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SimpleDTSAlgorithm.Types
{
    public class SimpleSequenceGroup
    {
        public int ProgramId { get; }
        public int Cycles { get; }
        public IList<SimpleSequence> Sequences { get; }

        [JsonConstructor]
        public SimpleSequenceGroup(int programId, int cycles, IList<SimpleSequence> sequences)
        {
            ProgramId = programId;
            Cycles = cycles;
            Sequences = sequences;
        }

        /// <summary>
        /// Copies down the tree through SimpleSequence's copy constructor; a null source leaves
        /// ProgramId and Cycles at 0 and Sequences null.
        /// </summary>
        public SimpleSequenceGroup(SimpleSequenceGroup other)
        {
            if (other == null) return;
            ProgramId = other.ProgramId;
            Cycles = other.Cycles;
            Sequences = new List<SimpleSequence>();
            foreach (var s in other.Sequences)
            {
                Sequences.Add(new SimpleSequence(s));
            }
        }
    }
}
