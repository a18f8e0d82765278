/*
 * Pairs a mould id with how many of that mould are used per cycle; the validator multiplies
 * Quantity by the group's cycles to get pieces produced.
 */
using Newtonsoft.Json;

namespace SimpleDTSAlgorithm.Types
{
    public class MouldQty
    {
        public int MouldId { get; }
        public int Quantity { get; set; }
        
        [JsonConstructor]
        public MouldQty(int mouldId, int quantity)
        {
            MouldId = mouldId;
            Quantity = quantity;
        }

        public MouldQty(MouldQty other)
        {
            if (other == null) return;
            MouldId = other.MouldId;
            Quantity = other.Quantity;
        }
    }
}
