/*
 * Holds the string names that identify each data module, such as the name ChatDataModule returns
 * from OnGetModuleName.
 */
using UnityEngine;

public class DataModuleName
{
    /// <summary>
    /// These are static fields, not const, so code can reassign them at run time.
    /// </summary>
    public static string AccountDataModule = "AccountDataModule"; 
    public static string HallDataModule = "HallDataModule";
    public static string RoomDataModule = "RoomDataModule";
    public static string TableDataModule = "TableDataModule";
    public static string GameDataModule = "GameDataModule";
    public static string RecommendDataModule = "RecommendDataModule";
    public static string ChatDataModule = "ChatDataModule";
    public static string ShopDataModule = "ShopDataModule";
}
