/*
 * DVB-S2 pilot setting; NotDefined, the value 0, is a zeroed pack's default.
 */
namespace BaseTypes
{
    public enum EPilotValues
    {
        NotDefined,
        On,
        Off,
    }
}
