/*
 * Creates avatars from a prefab the subclass names, attaches the subclass's Avatar type, and keeps
 * each one registered under a unique id. The subclass supplies the prefab path, the component type
 * and a post-creation hook. Callers then look avatars up, test for them or unregister them by id.
 */
using System;
using UnityEngine;

/// <summary>
/// AvatarManager管理所有同类型的物体，具体特征由继承而来的类管理
/// </summary>
public abstract class AvatarManager : RegisterAble<int, Avatar>
{
    private int m_avatarMaxId = 1;

    protected abstract string OnLoadPrefabPath();
    protected abstract Type OnGetAvatarType();
    protected abstract void OnCreateAvatar(Avatar avatar);

    private int GenerateId()
    {
        // Post-increment: the first id is 1, then 2, and so on; ids are never handed out again
        // after removal.
        return m_avatarMaxId++;
    }

    /// <summary>
    /// 创建一个avatar
    /// </summary>
    public Avatar CreateAvatar()
    {
        int avatarId = GenerateId();
        Avatar avatar = getByKey(avatarId);
        if (avatar != null)
        {
            throw new Exception("Create Avatar has exist. avatarId = " + avatarId);
        }

        string prefabPath = OnLoadPrefabPath();
        GameObject root = GameObject.Instantiate(ResourcesManager.Load(prefabPath,typeof(GameObject),true)) as GameObject;
        Type avatarType = OnGetAvatarType();
        // If the returned type does not derive from Avatar, `as` yields null and the Init call
        // below throws.
        avatar = root.AddComponent(avatarType) as Avatar;
        avatar.Init(avatarId);
        OnCreateAvatar(avatar);
        // Registration comes last, after Init and OnCreateAvatar, so an exception on the way
        // leaves nothing registered.
        register(avatarId, avatar);
        return avatar;
    }

    /// <summary>
    /// 用avatarId获取一个avatar对象
    /// </summary>
    public Avatar GetAvatar(int avatarId)
    {
        Avatar avatar = getByKey(avatarId);
        if (avatar == null)
        {
            throw new Exception("Create Avatar has not exist. avatarId = " + avatarId);
        }

        return avatar;
    }

    /// <summary>
    /// 用avatarId从记录中移除一个avatar
    /// </summary>
    public void RemoveAvatarAll(int avatarId)
    {
        Avatar avatar = getByKey(avatarId);
        // Only drops the registry entry; the GameObject is not destroyed and DestoryAvatar is not
        // called.
        unregister(avatarId);
    }

    /// <summary>
    /// 用avatarId判断一个avatar是否存在
    /// </summary>
    public bool IsExist(int cardTransferId)
    {
        Avatar avatar = getByKey(cardTransferId);
        return avatar != null;
    }
}
