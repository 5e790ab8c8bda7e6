// A stand-in for the Unity engine's WWW: a real HTTP GET through HttpClient, so the ordinary
// http_proxy setting is honoured. A coroutine that yields it waits until it is done.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly Task<(string text, string error)> request;

        public WWW(string url) { request = Get(url); }

        static async Task<(string, string)> Get(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    string body = await response.Content.ReadAsStringAsync();
                    return response.IsSuccessStatusCode ? (body, null) : ("", (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return ("", e.Message);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string text { get { return isDone ? request.Result.text : ""; } }
        public string error { get { return isDone ? request.Result.error : null; } }

        /// <summary>Escapes a string as a URL query value.</summary>
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
