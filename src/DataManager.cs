/*
 * Serves role data from dataPlayerInfo, keyed by the role index as text and then by field name, so
 * index 2 reads ["2"]["Name"]; InitData must fill it first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class DataManager : MonoBehaviour
{
    private const string path = "Assets/Resources/Data/";

    public static Dictionary<string, Dictionary<string, string>> dataPlayerInfo;

    public static void InitData()
    {
        dataPlayerInfo = LoadData(path, "PlayerInfo");
    }

    public static int GetRoleListLength()
    {
        return dataPlayerInfo.Count;
    }

    public static string GetRoleName(int index)
    {
        return dataPlayerInfo[index.ToString()]["Name"].ToString();
    }

    public static bool GetIsOwnRole(int index)
    {
        return Saver.GetRoleUnlock(index) != 0;
    }

    public static void GetRole(int index)
    {

    }
}
