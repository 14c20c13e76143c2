// Stands in for the LANRIDOR cloud spreadsheet SDK: a working replacement with a local folder as the cloud.
// A book is <folder>/<bookId>.json, one JSON object: sheet name -> array of rows.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class LANRIDORCloud
{
    public static string folder = Path.Combine(AppContext.BaseDirectory, "data");

    // The answer comes on a later frame, never inside the call.
    public static void FetchBook(string bookId, Action<string, bool> onLoad)
    {
        bool found = File.Exists(BookPath(bookId));
        Engine.Later(() => onLoad(bookId, found));
    }

    public static T[] ReadSheet<T>(string bookId, string sheet)
    {
        if (!File.Exists(BookPath(bookId)))
        {
            return null;
        }
        using (JsonDocument book = JsonDocument.Parse(File.ReadAllText(BookPath(bookId))))
        {
            if (!book.RootElement.TryGetProperty(sheet, out JsonElement rows))
            {
                return null;
            }
            return rows.Deserialize<T[]>(new JsonSerializerOptions { IncludeFields = true });
        }
    }

    private static string BookPath(string bookId)
    {
        return Path.Combine(folder, bookId + ".json");
    }
}
