using System.Collections.Generic;

/// <summary>
/// A keyed registry that the managers derive from. getByKey gives the default (null) for an
/// unknown key; register replaces an entry with the same key.
/// </summary>
public class RegisterAble<K, V>
{
    protected Dictionary<K, V> m_registed = new Dictionary<K, V>();

    public void register(K key, V value)
    {
        m_registed[key] = value;
    }

    public void unregister(K key)
    {
        m_registed.Remove(key);
    }

    public V getByKey(K key)
    {
        V value;
        m_registed.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// A copy, so callers may unregister while they walk it.
    /// </summary>
    public List<K> getAllKeys()
    {
        return new List<K>(m_registed.Keys);
    }

    public virtual void unregisterAll()
    {
        m_registed.Clear();
    }
}
