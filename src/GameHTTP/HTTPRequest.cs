using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CommonUI;
using FairyGUI;
using UnityEngine;

namespace GameHTTP
{
    /// <summary>
    /// One request to the game server: the params are posted as a JSON object to
    /// CommonConfig.serverUrl + "/module/action", and the answer (HTTPMessage) comes back through
    /// the OnResponse callback on the main thread, also when the request fails. The network
    /// loading node shows while it runs (IndicatorType); a failure pops up an alert by PopupType.
    /// </summary>
    public class HTTPRequest
    {
        /// <summary>
        /// Seconds before an unanswered request fails with REQUEST_OVERTIME.
        /// </summary>
        public const float RequestTimeout = 10f;

        /// <summary>
        /// Seconds an ActivityIndicatorType.Delay request runs before the loading node shows.
        /// </summary>
        public const float IndicatorDelay = 1f;

        static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(RequestTimeout) };

        /// <summary>
        /// Requests showing the loading node; it hides when the last one ends.
        /// </summary>
        static int _indicatorCount;

        public string Module { get; private set; }
        public string Action { get; private set; }
        public HTTPRequestStatus Status { get; private set; }

        public ErrorPopupType PopupType = ErrorPopupType.Confirm;
        public ActivityIndicatorType IndicatorType = ActivityIndicatorType.Always;

        Dictionary<string, object> _params = new Dictionary<string, object>();
        OnResponse _onResponse;
        Task<HTTPMessage> _task;
        float _startTime;
        bool _indicatorShown;

        public HTTPRequest(string module, string action, OnResponse onResponse)
        {
            Module = module;
            Action = action;
            _onResponse = onResponse;
            Status = HTTPRequestStatus.None;
        }

        public void SetParams(string key, object value)
        {
            _params[key] = value;
        }

        /// <summary>
        /// Sends the request; the answer is checked once a frame. A running request is not sent
        /// again.
        /// </summary>
        public void RequestStart()
        {
            if (Status == HTTPRequestStatus.Sent)
            {
                return;
            }
            Status = (Status == HTTPRequestStatus.Fail) ? HTTPRequestStatus.Retry : HTTPRequestStatus.Start;

            string url = string.Format("{0}/{1}/{2}", CommonConfig.serverUrl, Module, Action);
            string body = JsonUtils.ToJson(_params);
            Debug.Log(string.Format("HTTPRequest.RequestStart {0} {1}", url, body));

            _startTime = Time.realtimeSinceStartup;
            if (IndicatorType == ActivityIndicatorType.Always)
            {
                ShowIndicator();
            }
            _task = Send(url, body);
            Status = HTTPRequestStatus.Sent;
            Timers.inst.AddUpdate(CheckResponse);
        }

        static async Task<HTTPMessage> Send(string url, string body)
        {
            try
            {
                using (StringContent content = new StringContent(body, Encoding.UTF8, "application/json"))
                using (HttpResponseMessage response = await _httpClient.PostAsync(url, content).ConfigureAwait(false))
                {
                    string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return HTTPMessage.Parse(text);
                }
            }
            catch (Exception e)
            {
                // No answer: unreachable server, a bad address or the timeout.
                Debug.LogWarning(string.Format("HTTPRequest {0} failed: {1}", url, e.Message));
                return new HTTPMessage((int)ServerErrorCode.REQUEST_OVERTIME);
            }
        }

        /// <summary>
        /// Runs on the main thread once a frame until the answer is there.
        /// </summary>
        void CheckResponse(object param)
        {
            if (!_task.IsCompleted)
            {
                if (IndicatorType == ActivityIndicatorType.Delay && !_indicatorShown
                    && Time.realtimeSinceStartup - _startTime >= IndicatorDelay)
                {
                    ShowIndicator();
                }
                return;
            }
            Timers.inst.Remove(CheckResponse);
            HideIndicator();

            HTTPMessage message = _task.Result;
            Status = message.isSuccess ? HTTPRequestStatus.Success : HTTPRequestStatus.Fail;
            Debug.Log(string.Format("HTTPRequest.Response {0}/{1} code {2}", Module, Action, message.code));
            if (!message.isSuccess)
            {
                PopupError(message);
            }
            if (_onResponse != null)
            {
                _onResponse(this, message);
            }
        }

        void ShowIndicator()
        {
            _indicatorShown = true;
            _indicatorCount++;
            UpdateIndicator();
        }

        void HideIndicator()
        {
            if (!_indicatorShown)
            {
                return;
            }
            _indicatorShown = false;
            _indicatorCount--;
            UpdateIndicator();
        }

        static void UpdateIndicator()
        {
            ((NetworkLoadingUI.NetworkLoadingNode)Global.Instance.loadingNode).show = _indicatorCount > 0;
        }

        /// <summary>
        /// Confirm only tells; Restart goes back to the loading screen and Reload sends the request
        /// again when the alert is confirmed.
        /// </summary>
        void PopupError(HTTPMessage message)
        {
            if (PopupType == ErrorPopupType.None)
            {
                return;
            }
            AlertWindowOkEvent okEvent = null;
            if (PopupType == ErrorPopupType.Restart)
            {
                okEvent = () => SingletonData<PopupManager>.Instance.ReloadLoadingScene();
            }
            else if (PopupType == ErrorPopupType.Reload)
            {
                okEvent = () => RequestStart();
            }
            string content = string.Format(Common.LocalizedStringForKey("Cannot connect to the server, please try it later. ({0})"), message.code);
            SimpleAlertWindow alertWindow = new SimpleAlertWindow(string.Empty, content, okEvent);
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }
    }
}
