/*
 * Answers whether a user authority type may use a GM function. The fixed table maps each
 * UserAuthorType to the function types it is granted, and it is built on the first Verify call.
 * Each check is a linear scan of that type's short list.
 */
using System.Collections.Generic;
using NetMessageCommon;

public class GmAuthorityUtil
{
    static private Dictionary<UserAuthorType, List<GmAuthorFunctionType>> m_gmAuthorityList;

    static private void Init()
    {
        // Built once; later calls return here and reuse the same table.
        if (null != m_gmAuthorityList)
        {
            return;
        }

        m_gmAuthorityList = new Dictionary<UserAuthorType, List<GmAuthorFunctionType>>();

        List<GmAuthorFunctionType> authorityList = new List<GmAuthorFunctionType>();
        // Local debug mode gets only LocalDebug, which no other type in this table is granted.
        authorityList.Add(GmAuthorFunctionType.LocalDebug);

        m_gmAuthorityList.Add(UserAuthorType.LocalDebugMode, authorityList);

        authorityList = new List<GmAuthorFunctionType>();
        authorityList.Add(GmAuthorFunctionType.Debug);
        authorityList.Add(GmAuthorFunctionType.GameMaster);
        authorityList.Add(GmAuthorFunctionType.LauncherEditor);

        m_gmAuthorityList.Add(UserAuthorType.GameMaster, authorityList);

        authorityList = new List<GmAuthorFunctionType>();
        authorityList.Add(GmAuthorFunctionType.Debug);

        m_gmAuthorityList.Add(UserAuthorType.SNS_Demo, authorityList);

        authorityList = new List<GmAuthorFunctionType>();
        authorityList.Add(GmAuthorFunctionType.Debug);

        m_gmAuthorityList.Add(UserAuthorType.SNS_Formal, authorityList);

        authorityList = new List<GmAuthorFunctionType>();
        authorityList.Add(GmAuthorFunctionType.Debug);
        authorityList.Add(GmAuthorFunctionType.GameMaster);

        // CSR differs from GameMaster only by lacking LauncherEditor.
        m_gmAuthorityList.Add(UserAuthorType.CSR, authorityList);
    }

    static public bool Verify(UserAuthorType userAuthorType, GmAuthorFunctionType functionType)
    {
        Init();

        // A user type with no entry makes the dictionary indexer throw KeyNotFoundException
        // instead of returning false.
        List<GmAuthorFunctionType> functionList = m_gmAuthorityList[userAuthorType];

        foreach (GmAuthorFunctionType oneType in functionList)
        {
            // Example: CSR with LauncherEditor scans Debug and GameMaster, finds no match and
            // returns false.
            if (oneType == functionType)
            {
                return true;
            }
        }
        return false;
    }
}
