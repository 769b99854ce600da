/*
 * Sends HTTP requests with BestHTTP and hands each reply to a callback as a dictionary parsed from
 * JSON. Get turns its parameters into a query string and passes the finished url to Request.
 * Request shows the loading indicator and sends the request; on completion it parses the body,
 * shows a notify dialog, invokes the callback and hides the indicator. Callbacks always receive a
 * dictionary, never null.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;

public class API
{
    /// <summary>
    /// Appends the pairs straight after url with no separator of its own, so url must already end
    /// with "?" or "&amp;". Example: url "list?" with page 2 added before size 10 gives
    /// "list?page=2&amp;size=10". An empty param leaves url unchanged.
    /// </summary>
    public static void Get(string url, Dictionary<string, object> param, Action<Dictionary<string, object>> callback)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(url);
        int index = 0;
        foreach (var key in param.Keys)
        {
            // Only the values are escaped; the url and the keys are appended as given.
            var value = WWW.EscapeURL(param[key].ToString(), Encoding.UTF8);
            // index only marks the first pair, which gets no leading "&".
            if (index == 0)
            {
                sb.Append(string.Format("{0}={1}", key,value));
            }
            else
            {
                sb.Append(string.Format("&{0}={1}", key,value));
            }
            index++;
        }

        // A GET sends no form fields, so param is null here.
        Request(sb.ToString(), HTTPMethods.Get, null, callback);
    }

    public static void Request(string url,HTTPMethods method, Dictionary<string, object> param, Action<Dictionary<string, object>> callback)
    {
        Singleton<DialogService>.Instance.ShowLoading();
        var httpRequest = new HTTPRequest(new Uri(url),
            method, (request, response) =>
            {
                // Expects a JSON object as the body; a failed request (no response) or any other
                // body gives an empty reply, shown with the fallback text below.
                Dictionary<string, object> res = null;
                try
                {
                    if (response != null)
                        res = JsonConvert.DeserializeObject<Dictionary<string, object>>(response.DataAsText);
                }
                catch (JsonException)
                {
                }
                res = res ?? new Dictionary<string, object>();
                var msg = res.ContainsKey("msg")
                    ? res["msg"].ToString()
                    : "Gặp lỗi trong quá trình gửi dữ liệu. Xin vui lòng thử lại sau";
                
                Singleton<DialogService>.Instance.ShowDialog(new DialogNotify(msg));
                callback.Invoke(res);
                Singleton<DialogService>.Instance.HideLoading();
            });
        
        httpRequest.SetHeader("Content-Type","application/x-www-form-urlencoded");
        if (param != null && param.Count > 0)
        {
            foreach (var key in param.Keys)
            {
                httpRequest.AddField(key,param[key].ToString());
            }
        }
        
        httpRequest.Send();
    }
}
