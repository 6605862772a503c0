/*
 * Builds a form for each call and posts it to URL plus the call's name, from a coroutine started
 * on the caller. The answer is expected to be JSON with status and message fields, where status
 * names a ResponceStatusCodes member. BuyRefill wraps the shared callback so the item it asked for
 * is passed back with the result.
 */
using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Posts the game's calls to the game server from a coroutine on the caller and hands the answer
/// to the callback; an unreachable server or a bad answer comes back as ConnectionFailed.
/// </summary>
public class ServerCallHandler
{
    public static void SyncMissionStart(MonoBehaviour caller, float energy, float health, int gunId, int mode, int level,
        Action<ServerConstants.ResponceStatusCodes, string> callback)
    {
        WWWForm form = new WWWForm();
        // Invariant culture keeps the decimal point a dot whatever the device locale, so 2.5 is
        // sent as "2.5" and not "2,5".
        form.AddField("energy", energy.ToString(CultureInfo.InvariantCulture));
        form.AddField("health", health.ToString(CultureInfo.InvariantCulture));
        form.AddField("gun", gunId);
        form.AddField("mode", mode);
        form.AddField("level", level);
        // The coroutine belongs to the caller, so it stops if the caller's coroutines are stopped.
        caller.StartCoroutine(Post("SyncMissionStart", form, callback));
    }

    public static void BuyRefill(MonoBehaviour caller, int item, Action<ServerConstants.ResponceStatusCodes, string, int> callback)
    {
        WWWForm form = new WWWForm();
        form.AddField("item", item);
        caller.StartCoroutine(Post("BuyRefill", form, delegate (ServerConstants.ResponceStatusCodes code, string msg)
        {
            callback(code, msg, item);
        }));
    }

    static IEnumerator Post(string call, WWWForm form, Action<ServerConstants.ResponceStatusCodes, string> callback)
    {
        WWW www = new WWW(ServerConstants.URL + call, form);
        yield return www;
        // Starts as ConnectionFailed, so any path that doesn't parse a valid status ends as a
        // failure.
        ServerConstants.ResponceStatusCodes code = ServerConstants.ResponceStatusCodes.ConnectionFailed;
        string message;
        try
        {
            JObject answer = JObject.Parse(www.text);
            message = (string)answer["message"];
            // A transport error overrides even a status that parsed. The status string must match
            // a member name or be a number.
            if (!string.IsNullOrEmpty(www.error) || !Enum.TryParse((string)answer["status"], out code))
                code = ServerConstants.ResponceStatusCodes.ConnectionFailed;
        }
        catch (Exception)
        {
            // If parsing throws, as with empty text from a failed request, the message depends on
            // whether WWW reported an error, and the code stays ConnectionFailed.
            message = string.IsNullOrEmpty(www.error) ? "Bad answer from the server" : "Could not reach the server: " + www.error;
        }
        // The callback runs once per post, on the same path for success and failure.
        callback(code, message);
    }
}
