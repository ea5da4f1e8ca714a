// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): signs in the user whose Graph
// profile is in the JSON file named by FB_PROFILE (id, name, email, friends.data[id,name],
// picture.data.url, likes.data[id,name], invitable_friends.data[id,name]), or a built-in local user
// with no friends. Callbacks are called at once. API answers the Graph queries the game makes from
// that profile; "friends" are the friends who play, AppRequest offers them and the invitable ones.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using LitJson;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public enum HttpMethod { GET, POST, DELETE }
}

namespace IFacebook { internal class Namespace { } } // a namespace needs a type to be seen from another assembly

public class FBResult
{
    public FBResult(string text) { Text = text; }
    public string Text { get; private set; }
    public string Error { get; set; }
}

public static class FB
{
    const string LocalUser = "{\"id\":\"100000000000001\",\"name\":\"Local Player\",\"email\":\"\",\"friends\":{\"data\":[]},\"picture\":{\"data\":{\"url\":\"\"}},\"likes\":{\"data\":[]}}";
    static string scope = "";
    /// Feed posts made so far, for a test to read.
    public static int posts;

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    static string UserId { get { return IsLoggedIn ? (string)Profile["id"] : ""; } }

    static JsonData Profile
    {
        get
        {
            string path = Environment.GetEnvironmentVariable("FB_PROFILE");
            return JsonMapper.ToObject(string.IsNullOrEmpty(path) ? LocalUser : File.ReadAllText(path));
        }
    }

    static List<JsonData> List(string field)
    {
        JsonData p = Profile;
        if (!p.ContainsKey(field) || !p[field].ContainsKey("data")) return new List<JsonData>();
        return p[field]["data"].Cast<JsonData>().ToList();
    }

    /// Forgets the sign-in (a fresh start for a test).
    public static void LogOut() { IsLoggedIn = false; IsInitialized = false; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse = null)
    {
        IsInitialized = true;
        if (onInitComplete != null) onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        FB.scope = scope;
        IsLoggedIn = true;
        Answer(callback, "{\"access_token\":\"local\",\"user_id\":\"" + UserId + "\"}");
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        if (!IsLoggedIn) { Answer(callback, "", "not logged in"); return; }
        string q = query.TrimStart('/');
        if (q.StartsWith("me?fields="))
        {
            JsonData p = Profile;
            var me = new JsonData();
            foreach (string field in new[] { "id", "name", "email", "friends", "picture" })
                if (p.ContainsKey(field)) me[field] = p[field];
            Answer(callback, me.ToJson());
        }
        else if (q == "me/permissions")
        {
            var data = new JsonData();
            data.SetJsonType(JsonType.Array);
            foreach (string s in scope.Split(',').Select(x => x.Trim()).Where(x => x != ""))
            {
                var row = new JsonData();
                row["permission"] = s;
                row["status"] = "granted";
                data.Add(row);
            }
            var answer = new JsonData();
            answer["data"] = data;
            Answer(callback, answer.ToJson());
        }
        else if (q.StartsWith("me/likes?target_id="))
        {
            string page = q.Substring("me/likes?target_id=".Length);
            var data = new JsonData();
            data.SetJsonType(JsonType.Array);
            foreach (JsonData like in List("likes")) if ((string)like["id"] == page) data.Add(like);
            var answer = new JsonData();
            answer["data"] = data;
            Answer(callback, answer.ToJson());
        }
        else Answer(callback, "", "unknown query " + query);
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
        int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        IEnumerable<string> ids = to ?? List("friends").Concat(List("invitable_friends")).Select(f => (string)f["id"]);
        ids = ids.Where(id => excludeIds == null || !excludeIds.Contains(id));
        if (maxRecipients.HasValue) ids = ids.Take(maxRecipients.Value);
        var answer = new JsonData();
        answer["request"] = DateTime.UtcNow.Ticks.ToString();
        answer["to"] = new JsonData();
        answer["to"].SetJsonType(JsonType.Array);
        foreach (string id in ids) answer["to"].Add(id);
        Answer(callback, answer.ToJson());
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
        string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
        Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        Answer(callback, "{\"id\":\"" + UserId + "_" + (++posts) + "\"}");
    }

    static void Answer(FacebookDelegate callback, string text, string error = null)
    {
        if (callback != null) callback(new FBResult(text) { Error = error });
    }
}
