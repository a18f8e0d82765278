/*
 * Checks a solution against an instance and prints each violation to the console. ValidateSolution
 * resets a shared violation counter, then runs seven checks; each walks the sequence groups in
 * solution order, numbers them from 0 in its messages, and the first six add to the counter.
 * Moulds, programs and colors are read by using an id as a list index. The last check replays the
 * schedule to fill demands and prints makespan, tardiness, waste and a normalized objective before
 * the total count is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using SimpleDTSAlgorithm.Types;

namespace SimpleDTSAlgorithmCLI
{
    class SolutionValidator
    {
        private readonly SimpleInstance _instance;
        private readonly ISimpleSolution _solution;
        /// <summary>
        /// Summed by the checks since the last ValidateSolution call; some add one per finding,
        /// others the size of an excess or gap.
        /// </summary>
        private int _totalViolations;
        public SolutionValidator(SimpleInstance instance, ISimpleSolution solution)
        {
            _instance = instance;
            _solution = solution;
        }

        /// <summary>
        /// Resetting first lets a second call on the same object report a fresh total. The checks
        /// share only the counter, so their order sets just the order of console output.
        /// </summary>
        public void ValidateSolution()
        {
            _totalViolations = 0;
            CheckMouldResources();
            CheckNumMouldsPerSequence();
            CheckCompatibleColors();
            CheckCompatibleMoulds();
            CheckMinMaxNumCycles();
            CheckMaxColorLineConfigurationsViolationsPerSequence();
            CheckDemands();
            Console.WriteLine("Total constraint violations: {0}", _totalViolations);
        }
        
        private void CheckMaxColorLineConfigurationsViolationsPerSequence()
        {
            var sequenceCounter = 0;
            foreach (var sequenceGroup in _solution.SequenceGroups)
            {
                ISet<Tuple<int, int>> allCombinations = new HashSet<Tuple<int, int>>();

                foreach (var sequence in sequenceGroup.Sequences)
                {
                    var colorId = sequence.ColorId;
                    foreach (var mouldQuantity in sequence.MouldQuantitiesPerCycle)
                    {
                        // The mould id is used as an index, so an id outside the Moulds list
                        // throws here.
                        var toothLineId = _instance.Moulds[mouldQuantity.MouldId].ToothLineId;
                        var combination = new Tuple<int, int>(toothLineId, colorId);
                        allCombinations.Add(combination);
                    }
                }
                if (allCombinations.Count > _instance.MaxColorLineConfigurationsPerJob)
                {
                    Console.WriteLine("Too many color line combinations in sequence group {0}, total combinations: {1}, allowed maximum: {2}", sequenceCounter, allCombinations.Count, _instance.MaxColorLineConfigurationsPerJob);
                    _totalViolations++;
                }

                sequenceCounter++;
            }
        }

        /// <summary>
        /// Sums each mould's per-cycle quantity over every sequence of a group and adds the excess
        /// over AvailableQuantity to the counter. Example: quantities 2 and 3 of a mould with 4
        /// available add 1.
        /// </summary>
        private void CheckMouldResources()
        {
            var groupNr = 0;
            foreach (var group in _solution.SequenceGroups)
            {
                // Keyed by the SimpleMould object, which has no Equals override, so keys match by
                // reference; this works because each lookup by id returns the same list element.
                var allocatedMoulds = new Dictionary<SimpleMould, int>();
                foreach (var sequence in group.Sequences)
                {
                    foreach (var mouldQuantity in sequence.MouldQuantitiesPerCycle)
                    {
                        var mould = _instance.Moulds[mouldQuantity.MouldId];
                        var quantity = mouldQuantity.Quantity;

                        if (!allocatedMoulds.ContainsKey(mould)) allocatedMoulds.Add(mould, 0);
                        allocatedMoulds[mould] += quantity;
                    }
                }

                foreach (var allocatedMould in allocatedMoulds)
                {
                    var mould = allocatedMould.Key;
                    var availableQuantity = mould.AvailableQuantity;
                    var allocatedQuantity = allocatedMould.Value;

                    if (allocatedQuantity > availableQuantity)
                    {
                        _totalViolations += (allocatedQuantity - availableQuantity);
                        Console.WriteLine("Too many moulds of mould id {0} in sequence group {1}, {2} used ({3} allowed)", mould.Id, groupNr, allocatedQuantity, availableQuantity);
                    }
                }

                groupNr++;
            }
        }

        /// <summary>
        /// Adds the absolute gap between the group's total mould quantity and its program's
        /// NumberOfMoulds, so too few and too many both count. Example: 8 used where 10 are
        /// expected adds 2.
        /// </summary>
        private void CheckNumMouldsPerSequence()
        {
            var groupNr = 0;
            foreach (var group in _solution.SequenceGroups)
            {
                var program = _instance.Programs[group.ProgramId];
                var moulds = 0;
                foreach (var sequence in group.Sequences)
                {
                    foreach (var mouldQuantity in sequence.MouldQuantitiesPerCycle)
                    {
                        moulds += mouldQuantity.Quantity;
                    }
                }

                var expected = program.NumberOfMoulds;
                if (moulds != expected)
                {
                    _totalViolations += Math.Abs(moulds - expected);
                    Console.WriteLine("Incorrect number of moulds in sequence group {0}, {1} used ({2} expected)", groupNr, moulds, expected);
                }

                groupNr++;
            }
        }

        /// <summary>
        /// Tests every ordered pair of the group's colors, including a color with itself, so a
        /// color must list its own id. A pair incompatible both ways counts twice, and a color
        /// repeated in several sequences repeats its pairs.
        /// </summary>
        private void CheckCompatibleColors()
        {
            var groupNr = 0;
            foreach (var group in _solution.SequenceGroups)
            {
                IList<int> colorIds = group.Sequences.Select(x => x.ColorId).ToList();
                foreach (var c1 in colorIds)
                {
                    foreach (var c2 in colorIds)
                    {
                        if (!_instance.Colors[c1].CompatibleColors.Contains(c2))
                        {
                            Console.WriteLine("Incompatible colors used in sequence group {0}: c1 {1}, c2 {2}", groupNr, c1, c2);
                            _totalViolations++;
                        }
                    }
                }

                groupNr++;
            }
        }

        /// <summary>
        /// Mould ids are gathered into a set first, so a disallowed mould adds one violation
        /// however many sequences or units use it.
        /// </summary>
        private void CheckCompatibleMoulds()
        {
            var groupNr = 0;
            foreach (var group in _solution.SequenceGroups)
            {
                var programId = group.ProgramId;
                var mouldIdsUsed = new HashSet<int>();
                foreach (var sequence in group.Sequences)
                {
                    foreach (var mouldQuantity in sequence.MouldQuantitiesPerCycle)
                    {
                        mouldIdsUsed.Add(mouldQuantity.MouldId);
                    }
                }

                var program = _instance.Programs[programId];
                foreach (var mouldId in mouldIdsUsed)
                {
                    if (!program.AllowedMouldIds.Contains(mouldId))
                    {
                        Console.WriteLine("Incompatible mould type used in sequence group {0}: {1}", groupNr, mouldId);
                        _totalViolations++;
                    }
                }

                groupNr++;
            }
        }

        /// <summary>
        /// Bounds are inclusive: cycles equal to MinCycles or MaxCycles pass. Each broken bound
        /// adds one.
        /// </summary>
        private void CheckMinMaxNumCycles()
        {
            var groupNr = 0;
            foreach (var group in _solution.SequenceGroups)
            {
                var cycles = group.Cycles;
                var minCycles = _instance.MinCycles;
                if (minCycles > cycles)
                {
                    Console.WriteLine("Not enough cycles in sequence group {0}: {1} (min cycles: {2})", groupNr, cycles, minCycles);
                    _totalViolations++;
                }

                var maxCycles = _instance.MaxCycles;
                if (maxCycles < cycles)
                {
                    Console.WriteLine("Too many cycles in sequence group {0}: {1} (max cycles: {2})", groupNr, cycles, maxCycles);
                    _totalViolations++;
                }

                groupNr++;
            }
        }

        /// <summary>
        /// Replays the groups in order on copies of the demands, handing out production greedily
        /// while tracking time, tardiness and waste. Nothing here adds to the violation counter;
        /// missing pieces are only printed.
        /// </summary>
        private void CheckDemands()
        {
            // Copies each demand so counting down Quantity leaves the instance's demands
            // unchanged.
            var demands = _instance.Demands.Select(x => new SimpleDemand(x)).ToList();

            var totalWaste = 0;
            long totalTardiness = 0;
            long totalSquaredTardiness = 0;
            long totalMakespan = 0;
            long makespanWithoutSetup = 0;

            // -1 marks that no group has run yet, so the first group gets no setup time. Later
            // groups add SequenceSetupTime after a group of the same program and ProgramSetupTime
            // after a different one.
            var currentProgram = -1;
            foreach (var sequenceGroup in _solution.SequenceGroups)
            {
                var cycles = sequenceGroup.Cycles;
                var programId = sequenceGroup.ProgramId;
                var simpleProgram = _instance.Programs[programId];
                // The group's running time is added before its demands are met, so tardiness is
                // measured at the end of the group. CycleTime * cycles is taken in long arithmetic.
                totalMakespan += (long)simpleProgram.CycleTime * cycles;
                makespanWithoutSetup += (long)simpleProgram.CycleTime * cycles;
                if (currentProgram != -1)
                {
                    if (currentProgram == programId)
                    {
                        totalMakespan += _instance.SequenceSetupTime;
                    }
                    else
                    {
                        totalMakespan += _instance.ProgramSetupTime;
                    }
                }

                currentProgram = programId;
                foreach (var sequence in sequenceGroup.Sequences)
                {
                    var colorId = sequence.ColorId;
                    foreach (var mouldQuantity in sequence.MouldQuantitiesPerCycle)
                    {
                        var mouldId = mouldQuantity.MouldId;
                        // Pieces of this mould and color made in this group: per-cycle quantity
                        // times cycles, e.g. 3 x 4 = 12.
                        var producedQuantity = mouldQuantity.Quantity * cycles;
                        var fullfilledDemands = new List<SimpleDemand>();
                        // Matching demands are served in list order, each taking as much as
                        // remains. Example: 12 pieces against matching demands of 5 and 10 close
                        // the first and leave 3 on the second.
                        foreach (var demand in demands)
                        {
                            if (producedQuantity == 0) break;
                            if (demand.ColorId != colorId || demand.MouldId != mouldId) continue;
                            var demandFullfilmentQty = Math.Min(producedQuantity, demand.Quantity);
                            producedQuantity -= demandFullfilmentQty;
                            demand.Quantity -= demandFullfilmentQty;
                            if (demand.Quantity == 0)
                            {
                                fullfilledDemands.Add(demand);
                            }
                        }

                        // Completed demands are removed after the scan, since removing from
                        // demands inside its foreach would throw. Only demands closed here get
                        // tardiness, measured against the makespan so far.
                        foreach (var fullfilledDemand in fullfilledDemands)
                        {
                            var tardiness = Math.Max(0, totalMakespan - fullfilledDemand.DueDate);
                            totalTardiness += tardiness;
                            totalSquaredTardiness += tardiness * tardiness;
                            demands.Remove(fullfilledDemand);
                        }
                        // Pieces left after all matching demands are served count as waste.
                        totalWaste += producedQuantity;
                    }
                    
                }
            }

            // Demands still in the list had a shortfall; their remaining quantities add up to the
            // missing pieces.
            var totalMissingDemands = 0;

            if (demands.Count > 0)
            {
                Console.WriteLine("The following demands are missing items: ");
                foreach (var demand in demands)
                {
                    Console.WriteLine("\t Demand {0}: DueDate {1}, Color {2}, Mould {3} misses {4} pieces", demand.Id, demand.DueDate, demand.ColorId, demand.MouldId, demand.Quantity);
                    totalMissingDemands += demand.Quantity;
                }
            }
            
            Console.WriteLine("Total missing demand pieces: {0}", totalMissingDemands);
            Console.WriteLine();
            Console.WriteLine("Total solution cost:\r\nmakespan={0}\r\ntardiness={1}\r\nwaste={2}", totalMakespan, totalTardiness, totalWaste);
            Console.WriteLine("Squared tardiness: {0}", totalSquaredTardiness);
            Console.WriteLine("MakeSpan without Setup: {0}", makespanWithoutSetup);
            
            // Each total is divided by its reference value in double arithmetic, so a reference of
            // 0 yields infinity or NaN rather than an exception.
            var normalizedObjective = (double) totalMakespan / _instance.ReferenceMakespan + (double)totalTardiness / _instance.ReferenceTardiness + (double)totalWaste / _instance.ReferenceWaste;
            Console.WriteLine("Normalized Objective: "+normalizedObjective);
            Console.WriteLine();
        }
    }
}
