/*
 * Values indexes its long and short string tables by these values, so keep this order.
 */
namespace BaseTypes
{
    public enum EModulationValues
    {
        NotDefined,
        mQPSK,
        m16QAM,
        m32QAM,
        m64QAM,
        m128QAM,
        m256QAM,
        mNBC_QPSK,
        mNBC_8PSK,
        m16APSK,
        m32APSK,
    }
}
