// Stand-in for the Unity engine's services: PlayerPrefs (kept in a file when the host names one),
// Resources (text files in a Resources folder beside the program), WWW (a real HTTP POST) and
// Social (a sign-in stand-in: no account service behind it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // The host keeps the preferences in this file between runs.
        public static void UseFile(string path)
        {
            file = path;
            if (File.Exists(path))
                values = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path));
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? Convert.ToInt32(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) ? Convert.ToSingle(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Writes only when called, and only after UseFile named a file, whereas Unity also saves
        /// preferences by itself when the application quits.
        /// </summary>
        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(values));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Takes the first file in the folder whose name starts with the path and returns its text
        /// as a TextAsset. Unity returns an asset of whatever type the resource is.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string found = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
            return found == null ? null : new TextAsset { name = path, text = File.ReadAllText(found) };
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int value) => AddField(fieldName, value.ToString());
    }

    // Posts the form at once; a coroutine that yields it resumes in the next frame with the answer.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;

        public WWW(string url, WWWForm form)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await answer.Content.ReadAsStringAsync();
                    if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        internal void Wait() => task.Wait();
    }

    public static class Social
    {
        // A test may make sign-in fail.
        public static bool signInFails;
        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, Achievement> reported = new Dictionary<string, Achievement>();

        public static ILocalUser localUser => user;

        public static void LoadAchievements(Action<IAchievement[]> callback) => callback(reported.Values.ToArray<IAchievement>());

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) reported[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
            callback?.Invoke(user.authenticated);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + string.Join(", ", reported.Values.Select(a => a.id + " " + a.percentCompleted + "%")));
        }

        internal static void Reset()
        {
            signInFails = false;
            user.authenticated = false;
            reported.Clear();
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) => callback(authenticated = !signInFails);
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed => percentCompleted >= 100;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(System.Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
    }
}
