/*
 * Identifies a tooth line; moulds refer to it by ToothLineId.
 */
namespace SimpleDTSAlgorithm.Types
{
    public class SimpleToothLine
    {
        public int Id { get; }

        public SimpleToothLine(int id)
        {
            Id = id;
        }

    }
    
}
