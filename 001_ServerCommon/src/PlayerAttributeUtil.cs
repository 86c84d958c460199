/*
 * Converts and compares player attribute sets kept in two shapes: a Dictionary keyed by
 * PlayerAttributeKey and a List of PlayerAttributeKeyValue entries. Before a list is compared or
 * merged, HasDuplicatedKey checks it, and a duplicate key makes the call return false before the
 * dictionary is read or written. InitDictionary fills a dictionary with Int64.MinValue for every
 * enum member, and lists can then overwrite or add to those values. Either shape can be rendered
 * as a 'key,value;' string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using NetMessageCommon;

public class PlayerAttributeUtil
{
    public static bool Equals(Dictionary<PlayerAttributeKey, Int64> keyValuesA, List<PlayerAttributeKeyValue> keyValuesB)
    {
        // Equal counts plus the subset check amount to set equality: with no duplicates in B, each
        // B entry matches a distinct A key, so no A key is left unmatched.
        if (keyValuesA.Count != keyValuesB.Count)
        {
            return false;
        }

        return EqualsSubset(keyValuesA, keyValuesB);
    }

    /// <summary>
    /// B's keys are looked up by indexer. A key in B that is absent from A returns false.
    /// </summary>
    public static bool EqualsSubset(Dictionary<PlayerAttributeKey, Int64> keyValuesA, List<PlayerAttributeKeyValue> keyValuesB)
    {
        // Duplicates are rejected even when every copy carries A's value, so [k=5, k=5] against
        // {k:5} gives false.
        if (HasDuplicatedKey(keyValuesB))
        {
            return false;
        }

        foreach (PlayerAttributeKeyValue keyValueB in keyValuesB)
        {
            if (!keyValuesA.ContainsKey(keyValueB.key) || keyValuesA[keyValueB.key] != keyValueB.value)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Single-entry form, so there is no duplicate check; a missing key gives false rather than
    /// throwing.
    /// </summary>
    public static bool EqualsSubset(Dictionary<PlayerAttributeKey, Int64> keyValuesA, PlayerAttributeKeyValue keyValueB)
    {
        if (!keyValuesA.ContainsKey(keyValueB.key))
        {
            return false;
        }

        if (keyValuesA[keyValueB.key] != keyValueB.value)
        {
            return false;
        }

        return true;
    }

    public static bool HasDuplicatedKey(List<PlayerAttributeKeyValue> keyValues)
    {
        // Each entry scans the whole list with FindAll and counts itself, so a count above one
        // means another entry shares its key; an empty list gives false.
        foreach (PlayerAttributeKeyValue keyValue in keyValues)
        {
            List<PlayerAttributeKeyValue> findKeys = keyValues.FindAll(p => p.key == keyValue.key);
            if (
                findKeys != null &&
                findKeys.Count > 1
                )
            {
                return true;
            }
        }

        return false;
    }

    public static List<PlayerAttributeKeyValue> ConvertDictionaryToList(Dictionary<PlayerAttributeKey, Int64> keyValuesA)
    {
        List<PlayerAttributeKeyValue> ret = new List<PlayerAttributeKeyValue>();
        foreach (KeyValuePair<PlayerAttributeKey, Int64> keyValueA in keyValuesA)
        {
            PlayerAttributeKeyValue keyValue = new PlayerAttributeKeyValue();
            keyValue.key = keyValueA.Key;
            keyValue.value = keyValueA.Value;
            ret.Add(keyValue);
        }

        return ret;
    }

    public static bool CopyListToDictionary(List<PlayerAttributeKeyValue> keyValuesA, Dictionary<PlayerAttributeKey, Int64> keyValuesB)
    {
        // The check runs before any write, so on false the dictionary is left unchanged.
        if (HasDuplicatedKey(keyValuesA))
        {
            return false;
        }

        foreach (PlayerAttributeKeyValue keyValue in keyValuesA)
        {
            // Existing keys are overwritten and new ones added; keys that are in B but not in the
            // list are kept.
            if (keyValuesB.ContainsKey(keyValue.key))
            {
                keyValuesB[keyValue.key] = keyValue.value;
            }
            else
            {
                keyValuesB.Add(keyValue.key, keyValue.value);
            }
        }

        return true;
    }

    public static bool AddListToDictionary(List<PlayerAttributeKeyValue> keyValuesA, Dictionary<PlayerAttributeKey, Int64> keyValuesB)
    {
        if (HasDuplicatedKey(keyValuesA))
        {
            return false;
        }

        foreach (PlayerAttributeKeyValue keyValue in keyValuesA)
        {
            if (keyValuesB.ContainsKey(keyValue.key))
            {
                // Values are summed onto whatever B holds, e.g. 7 stored plus 3 in the list gives
                // 10; a new key takes the list value as is.
                keyValuesB[keyValue.key] += keyValue.value;
            }
            else
            {
                keyValuesB.Add(keyValue.key, keyValue.value);
            }
        }

        return true;
    }

    public static List<PlayerAttributeKeyValue> GetListFromDictionaryByKey(List<PlayerAttributeKey> keys, Dictionary<PlayerAttributeKey, Int64> keyValuesB)
    {
        List<PlayerAttributeKeyValue> ret = new List<PlayerAttributeKeyValue>();
        // Output follows the order of keys and repeats an entry for a repeated key; the first
        // missing key throws, and the partly built list is discarded.
        foreach (PlayerAttributeKey key in keys)
        {
            if (keyValuesB.ContainsKey(key))
            {
                PlayerAttributeKeyValue item = new PlayerAttributeKeyValue();
                item.key = key;
                item.value = keyValuesB[key];
                ret.Add(item);
            }
            else
            {
                throw new Exception("key is not exist in Dictionary. key = " + key);
            }
        }

        return ret;
    }

    public static PlayerAttributeKeyValue GetPlayerAttributeKeyValue(List<PlayerAttributeKeyValue> keyValues, PlayerAttributeKey key)
    {
        // Returns the first entry with that key, or default(PlayerAttributeKeyValue) when none
        // matches.
        return keyValues.Find(p => p.key == key);
    }

    public static void InitDictionary(Dictionary<PlayerAttributeKey, Int64> keyValuesB)
    {
        // Only an empty dictionary may be initialised, which keeps the Add below from throwing on
        // an existing key.
        if (keyValuesB.Count > 0)
        {
            throw new Exception("Dictionary has Init.");
        }

        foreach (PlayerAttributeKey atrKey in Enum.GetValues(typeof(PlayerAttributeKey)))
        {
            // Int64.MinValue becomes the starting value of every key.
            keyValuesB.Add(atrKey, Int64.MinValue);
        }
    }

    public static string ConvertListToString(List<PlayerAttributeKeyValue> keyValues)
    {
        string ret = "";
        // Each entry appends its key's enum text, a comma, its value and ';'; after the trailing
        // ';' is trimmed, two entries with values 5 and -3 give 'A,5;B,-3', where A and B stand
        // for the key names. An empty list gives an empty string.
        foreach (PlayerAttributeKeyValue keyValue in keyValues)
        {
            ret += keyValue.key;
            ret += ",";
            ret += keyValue.value;
            ret += ";";
        }
        ret = ret.TrimEnd(";".ToCharArray());

        return ret;
    }

    public static string ConvertDictionaryToString(Dictionary<PlayerAttributeKey, Int64> keyValuesA)
    {
        string ret = "";
        // Same format as ConvertListToString; pairs come out in the dictionary's enumeration
        // order.
        foreach (KeyValuePair<PlayerAttributeKey, Int64> keyValue in keyValuesA)
        {
            ret += keyValue.Key;
            ret += ",";
            ret += keyValue.Value;
            ret += ";";
        }
        ret = ret.TrimEnd(";".ToCharArray());

        return ret;
    }
}
