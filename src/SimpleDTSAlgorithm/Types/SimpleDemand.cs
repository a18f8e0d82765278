/*
 * An order for a quantity of one mould in one color, due at DueDate; Quantity is settable so the
 * validator can count it down on a copy.
 */
using Newtonsoft.Json;

namespace SimpleDTSAlgorithm.Types
{
    public class SimpleDemand
    {
        public int Id { get; }
        public int MouldId { get; }
        public int ColorId { get; }
        public int Quantity { get; set; }
        public long DueDate { get;  }

        [JsonConstructor]
        public SimpleDemand(int id, int mouldId, int colorId, int quantity, long dueDate)
        {
            Id = id;
            MouldId = mouldId;
            ColorId = colorId;
            Quantity = quantity;
            DueDate = dueDate;
        }

        /// <summary>
        /// Given null, every property stays 0. The validator copies each demand through here, so
        /// lowering Quantity on the copy leaves the instance's demands intact.
        /// </summary>
        public SimpleDemand(SimpleDemand other)
        {
            if (other == null) return;
            Id = other.Id;
            MouldId = other.MouldId;
            ColorId = other.ColorId;
            Quantity = other.Quantity;
            DueDate = other.DueDate;
        }
    }
}
