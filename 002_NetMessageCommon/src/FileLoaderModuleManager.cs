/*
 * Registry of file loader modules, keyed by each module's OnGetModuleName. Init must supply the
 * launcher GameObject before RegisterFileLoaderModule, which adds the module as a component on
 * that object and registers it.
 */
using UnityEngine;

public class FileLoaderModuleManager : RegisterAble<string,FileLoaderModule>
{
	private  GameObject m_gameLauncher;

	public FileLoaderModuleManager()
	{
		
	}

	public void Init(GameObject gameLauncher)
	{
		m_gameLauncher = gameLauncher;
	}

	public void RegisterFileLoaderModule<T>() where T:FileLoaderModule
	{
		T fileLoaderModule = m_gameLauncher.AddComponent<T>();

		register (fileLoaderModule.OnGetModuleName (), fileLoaderModule);
		
	}

	public void unregisterDataModule(FileLoaderModule fileLoaderModule)
	{
		unregister (fileLoaderModule.OnGetModuleName ());
	}

	public T GetFileLoaderModule<T>(string name) where T:class
	{
		// Gives null when the stored module is not a T, because of the as cast.
		return getByKey(name) as T;
	}

	public override void unregisterAll()
	{
		var keys = getAllKeys();

		base.unregisterAll();
	}
}
