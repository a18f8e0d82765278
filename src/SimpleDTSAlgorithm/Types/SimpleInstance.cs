/*
 * Holds one scheduling problem read from JSON: cycle bounds, setup times, the horizon, reference
 * values for normalizing the objective, and the lists of moulds, programs, tooth lines, colors and
 * demands. DeserializeInstance builds it through the JsonConstructor, which Newtonsoft.Json fills
 * by matching JSON property names to its parameters. The second constructor makes a variant that
 * keeps every setting and list but replaces the demands.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SimpleDTSAlgorithm.Types
{
    public class SimpleInstance
    {
        public int MinCycles { get; }  // Lower bound of number of cycles for each sequence
        public int MaxCycles { get; }  // Upper bound of number of cycles for each sequence
        public int MaxColorLineConfigurationsPerJob { get;} // Constraint on number of allowed color-line combinations per sequence group
        public int SequenceSetupTime { get;}  //The time for changing sequence within same job / program
        public int ProgramSetupTime { get; } //The time for changing between jobs / programs
        public long SchedulingHorizon { get;}  // Upper bound for solution makespan 

        // Reference values to normalize objective with
        public int ReferenceMakespan { get; }
        public int ReferenceWaste { get; }
        public int ReferenceTardiness { get;}


        /// <summary>
        /// The validator indexes Moulds, Programs and Colors by id, so each item's position in its
        /// list must equal its Id.
        /// </summary>
        public IList<SimpleMould> Moulds { get; }
        public IList<SimpleProgram> Programs { get; }
        public IList<SimpleToothLine> ToothLines { get; }
        
        public IList<SimpleColor> Colors { get; }
        
        public IList<SimpleDemand> Demands { get; }

        [JsonConstructor]
        public SimpleInstance(int minCycles, int maxCycles, int maxColorLineConfigurationsPerJob, int sequenceSetupTime, int programSetupTime, long schedulingHorizon, int referenceMakespan, int referenceWaste, int referenceTardiness, IList<SimpleMould> moulds, IList<SimpleProgram> programs, IList<SimpleToothLine> toothLines, IList<SimpleColor> colors, IList<SimpleDemand> demands)
        {
            MinCycles = minCycles;
            MaxCycles = maxCycles;
            MaxColorLineConfigurationsPerJob = maxColorLineConfigurationsPerJob;
            SequenceSetupTime = sequenceSetupTime;
            ProgramSetupTime = programSetupTime;
            SchedulingHorizon = schedulingHorizon;
            Moulds = moulds;
            Programs = programs;
            ToothLines = toothLines;
            Colors = colors;
            Demands = demands;
            ReferenceMakespan = referenceMakespan;
            ReferenceWaste = referenceWaste;
            ReferenceTardiness = referenceTardiness;
        }

        /// <summary>
        /// Copies every scalar and shares the same mould, program, tooth line and color lists with
        /// other; only the demands are replaced, so changing a shared list shows up in both
        /// instances.
        /// </summary>
        public SimpleInstance(SimpleInstance other, IList<SimpleDemand> demands) : this(other.MinCycles, other.MaxCycles, other.MaxColorLineConfigurationsPerJob, other.SequenceSetupTime, 
            other.ProgramSetupTime, other.SchedulingHorizon, other.ReferenceMakespan, other.ReferenceWaste, other.ReferenceTardiness, other.Moulds, other.Programs,
            other.ToothLines, other.Colors, demands)
        {}
        
        
        /// <summary>
        /// Reads the file with type-name metadata ignored, so a $type property in the JSON does not
        /// choose the class; the using declaration disposes the reader even if deserialization
        /// throws.
        /// </summary>
        public static SimpleInstance DeserializeInstance(string fileName)
        {
            using var file = File.OpenText(fileName);
            var serializer = new JsonSerializer { TypeNameHandling = TypeNameHandling.None };
            var instance = (SimpleInstance)serializer.Deserialize(file, typeof(SimpleInstance));
            file.Close();
            return instance;
        }
    }
    
}
