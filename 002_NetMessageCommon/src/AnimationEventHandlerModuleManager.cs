/// <summary>
/// Keeps animation event handler modules keyed by the name each module reports, and ties them to
/// the global EventSystem singleton. Registering stores the module and then lets it subscribe on
/// that singleton. Unregistering one module, or all of them, drops the subscriptions before the
/// entries. A lookup by animation function name scans the stored modules to find the matching
/// message type.
/// </summary>
public class AnimationEventHandlerModuleManager : RegisterAble<string, AnimationEventHandlerModule>
    {
        public AnimationEventHandlerModuleManager()
        {
        }

        public void registerAnimationEventHandlerModule(AnimationEventHandlerModule module)
        {
            base.register(module.OnGetModuleName(), module);
            module.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
        }

        public void unregisterAnimationEventHandlerModule(AnimationEventHandlerModule module)
        {
            // Removes the module's event subscriptions, then its entry.
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(module);
            base.unregister(module.OnGetModuleName());
        }

        public T getAnimationEventHandlerModule<T>(string name)
        {
            // The cast goes through object so that any T compiles; if the stored module is not a
            // T, it throws InvalidCastException.
            return (T)(object)base.getByKey(name);
        }

        public override void unregisterAll()
        {
            var names = base.getAllKeys();
            foreach (string name in names)
            {
                // Each module is fetched while its entry still exists, because base.unregisterAll
                // runs only after the loop.
                AnimationEventHandlerModule module = this.getAnimationEventHandlerModule<AnimationEventHandlerModule>(name);
                Singleton<EventSystem>.getSingleton().unregisterByEventObserver(module);
            }
            base.unregisterAll();
        }

        public AnimationEventMessageType getAnimationEventMessageType(string animationFunctionName)
        {
            var names = base.getAllKeys();
            foreach (string name in names)
            {
                AnimationEventHandlerModule module = this.getAnimationEventHandlerModule<AnimationEventHandlerModule>(name);

                // The first module whose function name matches wins; if none matches, the loop
                // ends and the exception below is thrown, so callers must pass a name that some
                // registered module reports.
                if (module.OnGetAnimationFunctionName().Equals(animationFunctionName))
                {
                    return module.OnGetAnimationEventMessageType();
                }
            }
            throw new System.Exception("animationFunctionName() is not valid.");
        }
}
