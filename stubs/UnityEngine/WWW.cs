// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form's fields. The request goes to
// the same path on the server named by the setting GAME_SERVER (default http://127.0.0.1:8080),
// never to the host written in the scripts.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> reply;

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8080";
            var target = new Uri(new Uri(server), new Uri(url).PathAndQuery);
            reply = Post(target, new FormUrlEncodedContent(form.fields));
        }

        static async Task<string> Post(Uri target, HttpContent content)
        {
            HttpResponseMessage response = await client.PostAsync(target, content);
            return await response.Content.ReadAsStringAsync();
        }

        public bool isDone => reply.IsCompleted;

        /// <summary>The reply, or "" when the request failed (error says why).</summary>
        public string text => reply.IsCompletedSuccessfully ? reply.Result : "";

        public string error => reply.IsFaulted ? reply.Exception.GetBaseException().Message : null;

        /// <summary>Lets the frame wait for the reply, so that a coroutine resumes on the next frame.</summary>
        internal void Wait()
        {
            try
            {
                reply.Wait();
            }
            catch (AggregateException)
            {
                Console.Error.WriteLine("WWW: " + error);
            }
        }
    }
}
