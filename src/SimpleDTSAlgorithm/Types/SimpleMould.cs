/*
 * A mould type with how many units exist and the tooth line it belongs to, used for resource and
 * color-line checks.
 */
namespace SimpleDTSAlgorithm.Types
{
    public class SimpleMould
    {
        public int Id { get; }
        public int AvailableQuantity { get; }
        public int ToothLineId { get;}

        public SimpleMould(int id, int availableQuantity, int toothLineId)
        {
            Id = id;
            AvailableQuantity = availableQuantity;
            ToothLineId = toothLineId;
        }
    }
}
