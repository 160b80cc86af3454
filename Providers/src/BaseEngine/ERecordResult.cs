/*
 * Outcome of a record attempt: OK or one of three others.
 */
namespace BaseEngine
{
    public enum ERecordResult
    {
        OK,
        NotPossible,
        FileError,
        NoSpace,
    }
}
