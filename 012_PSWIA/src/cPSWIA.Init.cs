using WIALib;

namespace PSWIA
{
    public partial class cWIA
    {
        /// <summary>
        /// Creates the WIA manager, takes its device collection and hooks its transfer-complete
        /// event, which Acquire waits on.
        /// </summary>
        private void Init()
        {
            m_wiaManager = new WiaClass();
            m_wiaDevices = m_wiaManager.Devices;
            m_wiaManager.OnTransferComplete += m_wiaManager_OnTransferComplete;
            m_Initialized = true;
        }
    }
}
