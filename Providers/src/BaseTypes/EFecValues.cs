/*
 * DVB forward error correction rates; a zeroed DvbModulationPack gets FEC_AUTO, the value 0.
 */
namespace BaseTypes
{
    public enum EFecValues
    {
        FEC_AUTO,
        FEC_1_2,
        FEC_2_3,
        FEC_3_4,
        FEC_3_5,
        FEC_4_5,
        FEC_5_6,
        FEC_5_11,
        FEC_7_8,
        FEC_8_9,
        FEC_9_10,
        FEC_1_4,
        FEC_1_3,
        FEC_2_5,
    }
}
