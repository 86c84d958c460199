/// <summary>
/// Stores data modules keyed by the name each module reports, with their subscriptions always on
/// the global EventSystem singleton. Registration subscribes the module there, and both removal
/// paths unsubscribe a module before dropping its entry.
/// </summary>
public class ModuleManager : RegisterAble<string, DataModule>
    {
        public ModuleManager()
        {
        }

        public void registerDataModule(DataModule dataModule)
        {
            base.register(dataModule.OnGetModuleName(), dataModule);
            dataModule.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
        }

        /// <summary>
        /// Removes the module's event subscriptions, then its entry.
        /// </summary>
        public void unregisterDataModule(DataModule dataModule)
        {
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(dataModule);
            base.unregister(dataModule.OnGetModuleName());
        }

        public T getDataModule<T>(string name)
        {
            // The cast goes through object so that any T compiles; a T that does not match throws
            // InvalidCastException.
            return (T)(object)base.getByKey(name);
        }

        public override void unregisterAll()
        {
            // Unsubscribing happens while the entries still exist, since getDataModule reads them;
            // base.unregisterAll runs last.
            var names = base.getAllKeys();
            foreach (string name in names)
            {
                DataModule module = this.getDataModule<DataModule>(name);
                Singleton<EventSystem>.getSingleton().unregisterByEventObserver(module);
            }
            base.unregisterAll();
        }
}
