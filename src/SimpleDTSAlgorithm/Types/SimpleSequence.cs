/*
 * Describes one color run inside a sequence group: the color made and how many of each mould are
 * filled per cycle. The validator multiplies each per-cycle quantity by the group's cycles.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SimpleDTSAlgorithm.Types
{
    public class SimpleSequence
    {
        public int ColorId { get; }
        
        public int Id { get; }
        
        public IList<MouldQty> MouldQuantitiesPerCycle { get; }

        [JsonConstructor]
        public SimpleSequence(int colorId, int id, IList<MouldQty> mouldQuantitiesPerCycle)
        {
            ColorId = colorId;
            Id = id;
            MouldQuantitiesPerCycle = mouldQuantitiesPerCycle;
        }

        /// <summary>
        /// Deep copy: each MouldQty is copied too, so changing a copy's quantities leaves the
        /// source alone. A null source leaves ColorId and Id at 0 and the list null.
        /// </summary>
        public SimpleSequence(SimpleSequence other)
        {
            if (other == null) return;
            ColorId = other.ColorId;
            Id = other.Id;
            MouldQuantitiesPerCycle = new List<MouldQty>();
            foreach (var m in other.MouldQuantitiesPerCycle)
            {
                MouldQuantitiesPerCycle.Add(new MouldQty(m));
            }
        }
    }
}
