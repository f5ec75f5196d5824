/*
 * Sends one HTTP request per call through HttpWebRequest and packs the status, headers and body
 * into the nested Response type. Get, Delete, Post and Put only pick the method string from
 * Constants.RESTMethod and forward to Fetch. ContentType, AccessCode and Headers are instance
 * properties shared by every call made on the same object, so set them before calling and change
 * them when a later request needs different values. Error statuses that still carry a server reply
 * come back as a Response rather than as an exception.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Web;

namespace CaoProv.PELVITIA.IoTPlatform.Manager
{
    internal class RestManager
    {
        #region プロパティ

        public string ContentType { get; set; }
        public string AccessCode { get; set; }
        /// <summary>
        /// These extra headers are copied onto each request in Fetch. The collection may be null or
        /// empty, in which case none are added.
        /// </summary>
        public WebHeaderCollection Headers { get; set; }
        
        #endregion

        public RestManager()
        {
            // The collection starts empty so callers can add headers without a null check.
            this.Headers = new WebHeaderCollection();
        }
        public Response Get(string requestUri, int timeout)
        {
            return this.Fetch(requestUri, timeout, Constants.RESTMethod.Get);
        }
        public Response Delete(string requestUri, int timeout)
        {
            return this.Fetch(requestUri, timeout, Constants.RESTMethod.Delete, null);
        }
        /// <summary>
        /// A null or empty content array sends no body at all, because Fetch skips the request
        /// stream in that case.
        /// </summary>
        public Response Post(string requestUri, int timeout, byte[] content = null)
        {

            return this.Fetch(requestUri, timeout, Constants.RESTMethod.Post, content);
        }
        public Response Put(string requestUri, int timeout, byte[] content = null)
        {
            return this.Fetch(requestUri, timeout, Constants.RESTMethod.Put, content);
        }
        public Response Fetch(string requestUri, int timeout, string method, byte[] content = null)
        {
            // A new request is built on each call because an HttpWebRequest cannot be reused once
            // its response has been read.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUri);
            // プロキシ設定
            request.Proxy = WebRequest.GetSystemWebProxy();
            // 圧縮された応答(gzip, deflate)の展開
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // 送信時タイムアウト
            request.Timeout = timeout;
            // HTTPメソッド指定
            request.Method = method;

            // 任意ヘッダ
            if (this.Headers != null && this.Headers.Count > 0)
            {
                foreach (string key in this.Headers.AllKeys)
                {
                    string value = this.Headers[key];
                    // The request's header collection rejects restricted headers such as
                    // Content-Type, so those must go through the ContentType property instead.
                    request.Headers.Add(key, value);
                }
            }
            // 認証ヘッダ
            if (!string.IsNullOrEmpty(this.AccessCode))
            {
                request.PreAuthenticate = true;
                // For example, AccessCode "abc" produces the header value "Bearer abc".
                request.Headers.Add("Authorization", string.Format("Bearer {0}", this.AccessCode));
            }
            // コンテンツタイプ
            if (!string.IsNullOrEmpty(this.ContentType))
            {
                request.ContentType = this.ContentType;
            }
            // リクエスト本体
            if (content != null && content.Length > 0)
            {
                // リクエストストリーム取得
                using (Stream requestStream = request.GetRequestStream())
                {
                    // ストリーム書き込み
                    requestStream.Write(content, 0, content.Length);
                    // 送信バッファの強制フラッシュ
                    requestStream.Flush();
                    // ストリームを閉じる
                    requestStream.Close();
                }
            }

            // HTTPリクエスト送信
            //（ステータスコードが400,500番台の場合は、WebExceptionが補足できる。
            //例えばステータスコードがForbiddenだとしても、その値が受け取れる前に、Webexceptionが検出してしまう。
            //そのため、Webexceptionをcatchしてレスポンスを処理する。

            // 成功時
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // 成功レスポンスオブジェクト
                    Response result = new Response();
                    // 回答:HTTPステータスコード
                    result.StatusCode = response.StatusCode;
                    // 回答:HTTPヘッダ
                    result.Headers = response.Headers;
                    // レスポンス本体取得
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (var sr = new StreamReader(
                            responseStream, GetResponseEncoding(response)))
                        {
                            // ReadToEnd gives an empty string for an empty body, and Content is
                            // then left null, so callers should test for null rather than for an
                            // empty string.
                            string value = sr.ReadToEnd();
                            if (!string.IsNullOrEmpty(value))
                            {
                                result.Content = value;
                            }
                        }
                    }
                    // The result is returned inside the using block, so the response is disposed
                    // only after every value has been copied out.
                    return result;
                }
            }
            // 失敗時
            catch (WebException wex)
            {
                // 補足できた場合
                if (wex.Response != null)
                {
                    // The server's error reply is packed exactly like a success, so callers must
                    // inspect StatusCode themselves to tell failure from success.
                    using (var response = (HttpWebResponse)wex.Response)
                    {
                        // 失敗レスポンスオブジェクト
                        Response result = new Response();
                        // 回答:HTTPステータスコード
                        result.StatusCode = response.StatusCode;
                        // 回答:HTTPヘッダ
                        result.Headers = response.Headers;
                        // レスポンス本体取得
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            using (var sr = new StreamReader(
                                responseStream, GetResponseEncoding(response)))
                            {
                                string value = sr.ReadToEnd();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    result.Content = value;
                                }
                            }
                        }
                        return result;
                    }
                }
                // Failures that have no response at all, such as a timeout or an unreachable host,
                // reach the caller as a WebException.
                throw wex;
            }
        }




        /// <summary>
        /// 応答本体の文字コード(Content-Typeのcharset、指定がなければUTF-8)
        /// </summary>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>文字コード</returns>
        private static Encoding GetResponseEncoding(HttpWebResponse response)
        {
            // CharacterSet alone would give ISO-8859-1 when no charset is named, so UTF-8 stays the
            // default then.
            return response.ContentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase) < 0 ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet);
        }

        /// <summary>
        /// Plain result holder, whose Content is null when the body was empty.
        /// </summary>
        public class Response
        {
            public HttpStatusCode StatusCode { get; set; }
            public WebHeaderCollection Headers { get; set; }
            public string Content { get; set; }

        }
    }
}
