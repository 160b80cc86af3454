namespace MeldaTraNet
{
    public class UIOptions
    {
        /// <summary>
        /// Scale of the user interface: fonts and fixed pixel sizes are multiplied by it (1 = 100 %).
        /// </summary>
        public float m_ScaleF = 1f;
    }
}
