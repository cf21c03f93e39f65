// Stand-in for the Unity engine: WWW and WWWForm, doing the real HTTP request through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
    }

    /// <summary>
    /// A GET, or a POST of a form. A coroutine that yields it waits until it is done; the loop waits for
    /// the request there, so the step in which it resumes has the answer.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;
        public string error { get; private set; }
        public string text { get; private set; } = "";

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { request = Send(url, form); }

        async Task Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        internal void Wait() { request.Wait(); }
    }
}
