// Stand-in for NCMBPlayerPrefs (global helper beside the NCMB SDK): PlayerPrefs-style values kept as fields of the logged-in NCMB user.
using System.Collections.Generic;
using NCMB;

public static class NCMBPlayerPrefs
{
    private static readonly Dictionary<string, object> Pending = new Dictionary<string, object>();

    public static void SetInt(string key, int value)
    {
        Pending[key] = value;
    }

    /// <summary>Writes the values set so far to the current user; without a logged-in user they wait for the next Save.</summary>
    public static void Save()
    {
        NCMBUser user = NCMBUser.CurrentUser;
        if (user == null)
        {
            return;
        }
        foreach (KeyValuePair<string, object> pair in Pending)
        {
            user[pair.Key] = pair.Value;
        }
        Pending.Clear();
        user.SaveAsync(null);
    }
}
