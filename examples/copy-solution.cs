#:project ../src/SimpleDTSAlgorithm/SimpleDTSAlgorithm.csproj

// Reads a solution, makes a deep copy, raises the first mould quantity of the copy by one, writes
// the copy and prints it. Usage: dotnet run examples/copy-solution.cs -- IN OUT
using System;
using SimpleDTSAlgorithm.Types;

var source = SimpleSolution.DeserializeSolution(args[0]);
var copy = new SimpleSolution(source);
copy.SequenceGroups[0].Sequences[0].MouldQuantitiesPerCycle[0].Quantity++;
copy.Serialize(args[1]);
Console.Write(copy);
