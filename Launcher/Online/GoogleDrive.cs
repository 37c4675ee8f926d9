/*
 * Builds download URLs from Google Drive file IDs and Google Sheets IDs; the class is a
 * MonoBehaviour but keeps no state and offers only these two static helpers.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

using Debug = UnityEngine.Debug;

using CielaSpike;

using ThreadPriority = System.Threading.ThreadPriority;

namespace Online
{
    public class GoogleDrive : MonoBehaviour
    {
        public static string GetDownloadLink(string ID)
        {
            return "https://drive.google.com/uc?export=download&id=" + ID;
        }
        public static string GetSheetDownloadLink(string ID, string sheetID = "0")
        {
            // Both spreadsheet placeholders receive the same ID, and the export format is fixed to
            // CSV.
            return "https://docs.google.com/feeds/download/spreadsheets/Export?includegid=1&key=[SPREADHSEET_ID]&exportFormat=csv&gid=[SHEET_ID]&id=[SPREADHSEET_ID]".Replace("[SPREADHSEET_ID]", ID).Replace("[SHEET_ID]", sheetID);
        }
    }
}
