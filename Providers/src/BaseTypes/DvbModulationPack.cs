/*
 * Groups DVB modulation, FEC, roll-off and pilot; TransponderInfo holds one per entry.
 */
namespace BaseTypes
{
    public struct DvbModulationPack
    {
        public EModulationValues Modulation;
        public EFecValues FEC;
        public ERollOffValues RollOff;
        public EPilotValues Pilot;
    }
}
