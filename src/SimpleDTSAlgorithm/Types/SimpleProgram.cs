/*
 * A program's required mould count per cycle, its cycle time used for makespan, and the mould ids
 * it accepts.
 */
using System.Collections.Generic;

namespace SimpleDTSAlgorithm.Types
{
    public class SimpleProgram
    {
        public int Id { get; }
        public int NumberOfMoulds { get; }
        public int CycleTime { get; }
        public List<int> AllowedMouldIds { get; }

        public SimpleProgram(int id, int numberOfMoulds, int cycleTime, List<int> allowedMouldIds)
        {
            Id = id;
            NumberOfMoulds = numberOfMoulds;
            CycleTime = cycleTime;
            AllowedMouldIds = allowedMouldIds;
        }
    }
}
