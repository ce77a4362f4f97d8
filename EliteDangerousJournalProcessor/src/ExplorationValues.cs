/*
 * Plain data structs for exploration value estimates: formula constants, a body's type code, mass
 * and attribute byte, and a per-system record whose Bodies dictionary is keyed by ushort. Copying
 * an ExplorationValueSystem copies only the Bodies reference, so every copy shares one dictionary.
 */
namespace EliteDangerousJournalProcessor
{
    public struct ExplorationFormulaValue
    {
        public double K;
        public double TerraformableK;
    }

    public struct ExplorationValueBody
    {
        public byte TypeCode;
        public double Mass;
        public byte Attributes;
    }

    public struct ExplorationValueSystem
    {
        public string Name;
        public ulong ID64;
        public int Days;
        public int ValueEstimate;
        public ushort SystemNumBodies;
        public Dictionary<ushort, ExplorationValueBody> Bodies;
    }

}
