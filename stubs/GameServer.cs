// Stand-in for the game server that ServerCallHandler calls: an HTTP listener on this machine.
// SyncMissionStart answers NotEnoughEnergy when the energy sent is below 1, else Success;
// BuyRefill answers Success for item 1 (health) or 2 (energy), else an error. JSON answers.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

public class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();

    public GameServer(string url)
    {
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            object answer;
            switch (context.Request.Url.AbsolutePath.TrimEnd('/').Split('/')[^1])
            {
                case "SyncMissionStart":
                    bool enough = float.Parse(form["energy"], CultureInfo.InvariantCulture) >= 1;
                    answer = new { status = enough ? "Success" : "NotEnoughEnergy", message = enough ? "Mission started" : "Not enough energy" };
                    break;
                case "BuyRefill":
                    string item = form["item"];
                    answer = item == "1" || item == "2"
                        ? new { status = "Success", message = "Refilled", item = int.Parse(item) }
                        : (object)new { status = "Error", message = "Unknown item " + item };
                    break;
                default:
                    context.Response.StatusCode = 404;
                    answer = new { status = "Error", message = "Unknown call" };
                    break;
            }
            using (var writer = new StreamWriter(context.Response.OutputStream))
                writer.Write(JsonConvert.SerializeObject(answer));
        }
    }

    public void Dispose() => listener.Close();
}
