/// <summary>
/// Stores data modules keyed by the name each module reports, and can send their event
/// subscriptions to a chosen EventSystem instead of the global singleton. Registration, single
/// removal and removal of all pick the system the same way: the chosen one if it is set, otherwise
/// the singleton.
/// </summary>
public class DataModuleManager : RegisterAble<string, DataModule>
    {
        private EventSystem m_specificEventSystem;

        public DataModuleManager()
        {
        }

        /// <summary>
        /// Call this before registering modules: registration and removal both read this field, so
        /// changing it later makes unregistration target a system that the earlier modules never
        /// subscribed to.
        /// </summary>
        public void SetSpecificEventSystem(EventSystem eventSystem)
        {
            m_specificEventSystem = eventSystem;
        }

        public void registerDataModule(DataModule dataModule)
        {
            base.register(dataModule.OnGetModuleName(), dataModule);
            if (m_specificEventSystem == null)
            {
                dataModule.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
            }
            else
            {
                dataModule.OnSubscribeEvents(m_specificEventSystem);
            }
        }

        /// <summary>
        /// Removes the module's event subscriptions, then its entry.
        /// </summary>
        public void unregisterDataModule(DataModule dataModule)
        {
            (m_specificEventSystem ?? Singleton<EventSystem>.getSingleton()).unregisterByEventObserver(dataModule);
            base.unregister(dataModule.OnGetModuleName());
        }

        public T getDataModule<T>(string name)
        {
            // Throws InvalidCastException when T does not match the stored module's type.
            return (T)(object)base.getByKey(name);
        }

        public override void unregisterAll()
        {
            var names = base.getAllKeys();
            foreach (string name in names)
            {
                DataModule module = this.getDataModule<DataModule>(name);
                if (m_specificEventSystem == null)
                {
                    Singleton<EventSystem>.getSingleton().unregisterByEventObserver(module);
                }
                else
                {
                    m_specificEventSystem.unregisterByEventObserver(module);
                }
            }
            base.unregisterAll();
        }
}
