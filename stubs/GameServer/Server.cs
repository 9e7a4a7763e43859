// Stand-in for the game's PHP server (SaveGift.php and the UserDatabase_*.php pages): it keeps users
// and gifts in memory and answers the scripts' form posts in plain text. It listens on GAME_SERVER
// (default http://127.0.0.1:8080).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        readonly List<string[]> users = new List<string[]>();
        readonly List<int> gifts = new List<int>();
        string[] signedIn;
        readonly HttpListener listener = new HttpListener();

        public static void Main()
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8080";
            new Server().Start(url);
            Console.WriteLine("Game server stand-in listening on " + url);
            Task.Delay(-1).Wait();
        }

        public void Start(string url)
        {
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop() => listener.Close();

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2))
                    .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
                string reply;
                lock (users)
                {
                    reply = Answer(context.Request.Url.AbsolutePath, form);
                }
                context.Response.StatusCode = reply == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "Not Found");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>The page's plain-text reply to a form post, or null for a page it does not have.</summary>
        public string Answer(string page, Dictionary<string, string> form)
        {
            string Field(string name) => form.TryGetValue(name, out string v) ? v : "";
            string Row(string[] u) => string.Join(":", u);
            switch (page)
            {
                case "/UserDatabase_SetValue.php":
                    string name = Field("set_username");
                    if (name == "" || users.Any(u => u[1] == name))
                    {
                        return "failed";
                    }
                    users.Add(new[] { (users.Count + 1).ToString(), name, Field("set_password"), Field("set_email"),
                        Field("set_firstname"), Field("set_lastname"), Field("set_gender"), Field("set_age") });
                    return "success";
                case "/UserDatabase_CheckValue.php":
                    string[] user = users.FirstOrDefault(u => u[1] == Field("check_username") && u[2] == Field("check_password"));
                    if (user == null)
                    {
                        return "failed";
                    }
                    signedIn = user;
                    return "success";
                case "/UserDatabase_GetValue.php":
                    return signedIn == null ? "Unknown" : Row(signedIn);
                case "/UserDatabase_ListValue.php":
                    return string.Join("\n", users.Select(Row).Prepend("id:username:password:email:firstname:lastname:gender:age"));
                case "/SaveGift.php":
                    if (!int.TryParse(Field("set_userGold"), out int gold))
                    {
                        return "failed";
                    }
                    gifts.Add(gold);
                    return "Gift of " + gold + " gold saved";
                default:
                    return null;
            }
        }
    }
}
