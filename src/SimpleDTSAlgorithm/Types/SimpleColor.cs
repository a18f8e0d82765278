/*
 * A color and the ids it may share a group with; the validator needs each group color to list
 * every other, itself included.
 */
using System.Collections.Generic;

namespace SimpleDTSAlgorithm.Types
{
    public class SimpleColor
    {
        public int Id { get; }
        public string Name { get; set; }
        public List<int> CompatibleColors { get; }

        public SimpleColor(int id, List<int> compatibleColors)
        {
            Id = id;
            CompatibleColors = compatibleColors;
        }
    }
}
