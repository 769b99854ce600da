// Stand-ins for the outside packages the scripts use, with only the members they call:
// - BestHTTP: a small working replacement over System.Net.Http (real requests; the callback runs
//   on the frame loop, as BestHTTP calls it on Unity's main thread).
// - EasyMobile: ads and in-app purchase. No ad is ever ready and every purchase fails (unpaid),
//   unless a test's own call sets Advertising.rewardedAdReady or InAppPurchasing.testPurchasesSucceed.
// - Spine.Unity: the namespace only. 2DxFX: the _2dxFX_Fire effect component, which draws nothing.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        public byte[] Data { get; internal set; }
        public string DataAsText { get { return Encoding.UTF8.GetString(Data); } }
    }

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly HttpRequestMessage message;
        readonly OnRequestFinishedDelegate callback;
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        string contentType;
        public Uri Uri { get; }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            this.callback = callback;
            message = new HttpRequestMessage(new HttpMethod(method.ToString().ToUpperInvariant()), uri);
        }

        public void SetHeader(string name, string value)
        {
            if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = value;
            else message.Headers.TryAddWithoutValidation(name, value);
        }

        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }

        /// <summary>Sends in the background; the callback gets the response, or null when the transport failed.</summary>
        public HTTPRequest Send()
        {
            if (fields.Count > 0) message.Content = new FormUrlEncodedContent(fields);
            if (message.Content != null && contentType != null) message.Content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(contentType);
            System.Threading.Interlocked.Increment(ref Loop.downloads);
            client.SendAsync(message).ContinueWith(async task =>
            {
                try
                {
                    HTTPResponse response = null;
                    if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                        response = new HTTPResponse { StatusCode = (int)task.Result.StatusCode, Data = await task.Result.Content.ReadAsByteArrayAsync() };
                    Loop.Post(() => callback?.Invoke(this, response));
                }
                finally { System.Threading.Interlocked.Decrement(ref Loop.downloads); }
            });
            return this;
        }
    }
}

namespace EasyMobile
{
    public static class Advertising
    {
        /// <summary>No ad network here: only a test's own call makes a rewarded ad ready.</summary>
        public static bool rewardedAdReady;
        /// <summary>How many rewarded ads were shown.</summary>
        public static int rewardedAdsShown;
        /// <summary>Raised when a shown rewarded ad has been watched to its end.</summary>
        public static event Action<RewardedAdNetwork, AdPlacement> RewardedAdCompleted;
        public static bool IsRewardedAdReady() { return rewardedAdReady; }

        /// <summary>Shows a ready ad, which is then used up, and reports it watched.</summary>
        public static void ShowRewardedAd()
        {
            if (!rewardedAdReady) return;
            rewardedAdReady = false;
            rewardedAdsShown++;
            RewardedAdCompleted?.Invoke(RewardedAdNetwork.None, null);
        }
    }

    public enum RewardedAdNetwork { None }
    public class AdPlacement { }

    public enum IAPProductType { Consumable, NonConsumable, Subscription }
    public enum IAPStore { GooglePlay, AppleAppStore }

    public class IAPProduct
    {
        public class StoreSpecificId
        {
            public string id;
            public IAPStore store;
        }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public IAPProductType Type { get; set; }
        public StoreSpecificId[] StoreSpecificIds { get; set; }
    }

    /// <summary>
    /// In-app purchase with no store behind it: every purchase fails as unpaid, unless a test's
    /// own call sets testPurchasesSucceed. The answer comes on the frame loop, as a store's does.
    /// </summary>
    public static class InAppPurchasing
    {
        public static bool testPurchasesSucceed;
        static readonly Dictionary<string, IAPProduct> products = new Dictionary<string, IAPProduct>();
        static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();
        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct, string> PurchaseFailed;

        public static void InitializePurchasing(IAPProduct[] list) { foreach (var p in list) products[p.Id] = p; }

        public static void Purchase(string productId)
        {
            if (!products.TryGetValue(productId, out var product)) product = new IAPProduct { Id = productId };
            if (!testPurchasesSucceed) { Loop.Post(() => PurchaseFailed?.Invoke(product, "unpaid")); return; }
            receipts[productId] = "receipt-" + productId + "-" + Guid.NewGuid().ToString("N");
            Loop.Post(() => PurchaseCompleted?.Invoke(product));
        }

        /// <summary>The receipt of the product's last completed purchase, or null.</summary>
        public static string GetReceipt(string productId) { return receipts.TryGetValue(productId, out var r) ? r : null; }
    }
}

// Imported by the scripts, with no member used: a namespace needs a type to exist.
namespace Spine.Unity { internal static class Namespace { } }

/// <summary>Stand-in for the 2DxFX fire effect: a component that draws nothing.</summary>
public class _2dxFX_Fire : MonoBehaviour { }
