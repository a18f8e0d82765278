using System;

namespace SimpleDTSAlgorithm.Types
{
    /// <summary>
    /// Value type keyed on mould, colour and quantity together, so two entries with the same mould
    /// and colour but different quantities are never equal.
    /// </summary>
    public readonly struct MouldColorQty:IEquatable<MouldColorQty>
    {
        public int MouldId { get; }
        public int ColorId { get;}
        public int Quantity { get;}

        public MouldColorQty(int mouldId, int colorId, int quantity)
        {
            MouldId = mouldId;
            ColorId = colorId;
            Quantity = quantity;
        }

        /// <summary>
        /// Check equality between objects of the same type
        /// </summary>
        public static bool operator ==(MouldColorQty obj1, MouldColorQty obj2)
        {
            // Compares the same three fields as Equals, so == and Equals always agree.
            return (obj1.ColorId == obj2.ColorId && obj1.MouldId == obj2.MouldId && obj1.Quantity == obj2.Quantity);
        }
        /// <summary>
        /// Check not equality between objects of the same type
        /// </summary>
        public static bool operator !=(MouldColorQty obj1, MouldColorQty obj2)
        {
            return (obj1.ColorId != obj2.ColorId || obj1.MouldId != obj2.MouldId || obj1.Quantity != obj2.Quantity);
        }

        /// <summary>
        /// Check if Equals this object with another of the same type
        /// </summary>
        public bool Equals(MouldColorQty other)
        {
            return MouldId == other.MouldId && ColorId == other.ColorId && Quantity == other.Quantity;
        }

        /// <summary>
        /// Check if the object equals another in any type. If the object is not of the same type then it is not equal
        /// </summary>
        public override bool Equals(object obj)
        {
            // A boxed value of another type, or null, is never equal.
            if (!(obj is MouldColorQty)){
                return false;
            }

            var wrapper = (MouldColorQty) obj;
            return Equals(wrapper);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 before each XOR mixes the fields in order, so swapping mould and
            // colour ids usually gives a different hash. With mould 1, colour 2 and quantity 3 the
            // hash is ((397 ^ 2) * 397) ^ 3.
            return (((MouldId * 397) ^ ColorId) * 397) ^ Quantity;
        }
    }
}
