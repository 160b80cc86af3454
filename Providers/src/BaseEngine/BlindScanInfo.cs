/*
 * Describes one blind-scan step. The first class is the request: start frequency, polarisation,
 * minimum symbol rate and step size. The second holds what the step found: the frequency, the
 * symbol rate and the tuning parameters.
 */
using BaseTypes;
using BaseEngine;

namespace BaseEngine
{
    public class BlindScannerStepParams2
    {
        public ProviderParams m_ProviderParams;

        public int m_Frequency;
        public bool m_IsVerticalPolarisation;
        public int m_MinSymbolRate;
        public int m_Step;

    }

    public class BlindScannerStepResult
    {
        public int m_ResultFrequency;        /* found frequency */
        /// <summary>
        /// This is where the next step should start, kept apart from the frequency that was found.
        /// </summary>
        public int m_ResultNextFrequency;   /* next frequency */
        public int m_ResultSymbolRate;      /* found symbol rate */
        public BaseTypes.EModulationValues m_ResultModulation;  /* found modulation */
        public BaseTypes.EFecValues m_ResultFEC;
        public BaseTypes.ERollOffValues m_ResultRollOff;
        public BaseTypes.EPilotValues m_ResultPilot;
    }
}
