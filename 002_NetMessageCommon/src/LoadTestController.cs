/// <summary>
/// Thin front for a LoadTestActionManager: Init stores the manager and has it register its actions,
/// and DoAction forwards to it, so Init must come first or DoAction dereferences null.
/// </summary>
public class LoadTestController
    {
        private LoadTestActionManager m_loadTestActionManager;

        public LoadTestController()
        {

        }

        public void Init(LoadTestActionManager loadTestActionManager)
        {
            m_loadTestActionManager = loadTestActionManager;
            m_loadTestActionManager.Init();
        }

        public LoadTestStep DoAction(LoadTestStep loadTestStep, int loadTestUnitId)
        {
            return m_loadTestActionManager.DoAction(loadTestStep, loadTestUnitId);
        }
}
