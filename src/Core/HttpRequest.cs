/*
 * HTTP helper singleton. Its Get coroutine builds a query URL, sends a GET with UnityWebRequest
 * and reports the result to a callback as an HttpResponse. HttpGet starts that coroutine on this
 * component, so callers need not.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using QFramework;

namespace Core
{
    /// <summary>
    /// Result handed to callbacks: error marks a failure, url holds the final query URL and content
    /// holds the response body.
    /// </summary>
    public class HttpResponse
    {
        public bool error;
        public string url;
        public string content;

        public HttpResponse() {}
    }

    public class HttpRequest : MonoSingleton<HttpRequest>
    {

        public HttpRequest() {}

        public void Init()
        {
        }

        public IEnumerator Get(string url, Dictionary<string, string> param, Action<HttpResponse> callback)
        {
            var queryurl = url;

            // A null param sends url unchanged; otherwise the pairs follow a '?', so 'list' with
            // a=1 and b=2 becomes 'list?a=1&b=2'. An empty dictionary leaves a trailing '?'.
            if (param != null)
            {
                Dictionary<string, string> tempParams = new Dictionary<string, string>();
                foreach (var item in param)
                {
                    tempParams.Add(item.Key.ToString(), item.Value.ToString());
                }
                queryurl = (url + "?" + QueryStringParser.ToQueryString(tempParams));
            }

            DLog.Log("HttpGet query url: ", queryurl);

            UnityWebRequest request = UnityWebRequest.Get(queryurl);
            yield return request.SendWebRequest();

            // Network and HTTP errors both give error true with empty content; a null callback is
            // skipped in either case.
            if (request.isNetworkError || request.isHttpError)
            {
                callback?.Invoke(new HttpResponse { error = true, url = queryurl, content = ""});
            }
            else
            {
                callback?.Invoke(new HttpResponse { error = false, url = queryurl, content = request.downloadHandler.text });
            }
        }

        public void HttpGet(string url, Dictionary<string, string> dict, Action<HttpResponse> responseBlock)
        {
            StartCoroutine(Get(url, dict, responseBlock));
        }

        #warning "please use UnityWebRequest to make http post"
        public void HttpPost() {}
    }
}
