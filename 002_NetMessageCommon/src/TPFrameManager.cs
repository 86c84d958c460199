/*
 * Caches TexturePacker frame data per JSON prefix and applies a chosen frame to a material. Init
 * must run first to create the map, then InitByTexturePackerJson loads and stores each prefix's
 * frames once. The lookup methods read that map by prefix, and SetTexture maps a frame's pixel
 * rectangle onto a material's texture offset and scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 存放TexturePacker的信息
/// </summary>
public class TPFrameManager
{
    /// <summary>
    /// key: TPFrameName
    /// </summary>
    Dictionary<string, List<TPFrameInfo>> m_tpFrameInfosMap;

    public TPFrameManager()
    {
    }

    public void Init()
    {
        // Until this runs the map is null, so every other method would fail.
        m_tpFrameInfosMap = new Dictionary<string, List<TPFrameInfo>>();
    }

    public void InitByTexturePackerJson(string texturePackerJsonDirPath, string texturePackerJsonPrefixName)
    {
        // A prefix already loaded is skipped, so repeated calls neither reload nor throw on a
        // duplicate key.
        if (m_tpFrameInfosMap.ContainsKey(texturePackerJsonPrefixName))
        {
            return;
        }

        List<TPFrameInfo> texturePackerJsonInfos = AnalysisTexturePacker(texturePackerJsonDirPath, texturePackerJsonPrefixName);
        m_tpFrameInfosMap.Add(texturePackerJsonPrefixName, texturePackerJsonInfos);
    }

    public List<TPFrameInfo> GetTPFrameInfos(string tpFrameName)
    {
        // Returns null for a prefix that was never loaded rather than throwing.
        if (!m_tpFrameInfosMap.ContainsKey(tpFrameName))
        {
            return null;
        }

        return m_tpFrameInfosMap[tpFrameName];
    }

    public TPFrameInfo GetTPFrameInfoBySourceResourceName(string tpFrameName, string sourceResName)
    {
        // Unlike GetTPFrameInfos, an unloaded prefix throws KeyNotFoundException here.
        List<TPFrameInfo> tfpFrameInfos = m_tpFrameInfosMap[tpFrameName];
        // The ".png" suffix is appended before comparing, so pass the name without extension; null
        // comes back when no frame matches.
        var value = tfpFrameInfos.Find(p => p.filename.Equals(sourceResName + ".png"));
        return value;
    }

    #region 根据TexturePacker Json生成的Json文件读取数据     
    public List<TPFrameInfo> AnalysisTexturePacker(string texturePackerJsonDirPath, string texturePackerJsonPrefixName)
    {
        List<TPFrameInfo> texturePackerJsonInfos = new List<TPFrameInfo>();
        // Loads numbered parts, e.g. "Dir/Prefix0", "Dir/Prefix1", up to index 99, stopping at the
        // first missing one; a missing part 0 yields an empty list.
        for (int i = 0; i < 100; i++)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(texturePackerJsonDirPath + "/" + texturePackerJsonPrefixName + i);
            if (textAsset == null)
            {
                break;
            }

            List<TPFrameInfo> partTpFrameInfo = TPFrameUtil.AnalysisTexturePacker(textAsset, texturePackerJsonDirPath);
            texturePackerJsonInfos.AddRange(partTpFrameInfo);
        }

        return texturePackerJsonInfos;
    }

    public void SetTexture(Material targetMaterial,TPFrameInfo tpFrameInfo)
    {
        Texture bigCarte = (Texture)Resources.Load(tpFrameInfo.texturePath, typeof(Texture));
        targetMaterial.mainTexture = bigCarte;
        // Frame y is measured from the top, so it is flipped for UV space: x=100, y=50, height=200
        // on a 1024-high, 1024-wide texture gives an offset of about (0.098, 0.756).
        targetMaterial.mainTextureOffset = new Vector2((float)tpFrameInfo.frame.x/(float)bigCarte.width, 1 - ((float)(tpFrameInfo.frame.y + tpFrameInfo.frame.height)/(float)bigCarte.height));
        targetMaterial.mainTextureScale = new Vector2((float)tpFrameInfo.frame.width / (float)bigCarte.width, (float)tpFrameInfo.frame.height / (float)bigCarte.height);
    }
    #endregion
}
