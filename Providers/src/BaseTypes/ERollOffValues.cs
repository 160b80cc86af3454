/*
 * DVB-S2 roll-off setting; NotDefined, the value 0, is a zeroed pack's default.
 */
namespace BaseTypes
{
    public enum ERollOffValues
    {
        NotDefined,
        r20,
        r25,
        r35,
    }
}
