/*
 * Wraps a REST-style HTTP API in static methods that each turn one request model into one HTTP
 * call. Every public method follows the same path: reject a null model, run
 * ValidateBaseRequestParams on the shared fields, check its own required fields, build the URL
 * from BaseURL with a path of APIVersion/TenantID/..., add optional query pairs through
 * ToQueryString, and send it through a new RestManager carrying AccessCode. Except for Fetch, each
 * method compares the reply status to one expected code and throws the exception from
 * CreateErrorException for any other. No state is kept between calls, so the methods can be called
 * in any order.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using System.Net;
using CaoProv.PELVITIA.IoTPlatform.Models;

namespace CaoProv.PELVITIA.IoTPlatform.Manager
{
    /// <summary>
    /// 実行メソッド集
    /// </summary>
    public class ExecuteManager
    {
        #region アプリケーションAPI

        /// <summary>
        /// フェッチ
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>フェッチレスポンスモデル</returns>
        public static FetchResponseModel Fetch(FetchRequestModel reqModel)
        {
            // Null is rejected before ValidateBaseRequestParams runs, because that helper reads
            // the model's properties without a null check of its own.
            if (reqModel == null) { throw new ArgumentNullException(); }

            // The shared checks come first, so an empty BaseURL, APIVersion, TenantID or
            // AccessCode raises ArgumentException before the method's own fields are looked at.
            ValidateBaseRequestParams(reqModel);
            // Here the caller supplies both the tail of the path and the HTTP method name, so
            // neither may be empty; Query may be null.
            if (string.IsNullOrEmpty(reqModel.AdditionalPath) || string.IsNullOrEmpty(reqModel.Method)) { throw new ArgumentException(); }

            // UriBuilder parses BaseURL here, so a value it cannot parse fails with
            // UriFormatException before any request is made.
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // With APIVersion "v1", TenantID "t1" and AdditionalPath "a/b" the path becomes
            // "v1/t1/a/b".
            string path = string.Format("{0}/{1}/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.AdditionalPath);

            builder.Path = path;

            // A null or empty Query leaves the URL without a query string.
            if (reqModel.Query != null && reqModel.Query.Count > 0)
            {
                // ToQueryString returns the pairs without a leading question mark, which
                // UriBuilder adds when Query is assigned.
                builder.Query = ToQueryString(reqModel.Query);
            }

            // A new RestManager is made for each call, so the AccessCode and ContentType set on it
            // stay with this one request.
            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            // The method name and the body go to RestManager as given; no status check follows, so
            // an error reply comes back like any other.
            RestManager.Response res = manager.Fetch(builder.Uri.ToString(), reqModel.Timeout, reqModel.Method, reqModel.Content);

            // The caller must read StatusCode itself, since this method returns a failed reply
            // instead of throwing as every other public method here does.
            return new FetchResponseModel()
            {
                StatusCode = res.StatusCode,
                Headers = res.Headers,
                Content = res.Content
            };
        }

        #endregion

        #region データポイント

        #region データポイント登録

        /// <summary>
        /// データポイント登録(JSON)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void RegistJson(RegistJsonRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // ResourcePath addresses the target and Content is the body; an empty body is refused
            // before any request is sent.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Content)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // No extension follows the resource for JSON, whereas the CSV, TXT and BIN variants
            // append one.
            string path = string.Format("{0}/{1}/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);

            builder.Path = path;

            // Each optional value is added only when set, so an absent value is left out of the
            // URL rather than sent empty.
            NameValueCollection query = new NameValueCollection();

            if (!string.IsNullOrEmpty(reqModel.Date))
            {
                query.Add(Constants.QueryKeyName.Date, reqModel.Date);
            }

            if (reqModel.Retain != null)
            {
                // bool.ToString gives "True" or "False", and ToLower turns these into "true" and
                // "false" for the query value.
                query.Add(Constants.QueryKeyName.Retain, reqModel.Retain.Value.ToString().ToLower());
            }

            if (!string.IsNullOrEmpty(reqModel.BulkInsert))
            {
                // BulkInsert is a string and is passed on unchanged, unlike the nullable flags
                // that are converted and lower-cased.
                query.Add(Constants.QueryKeyName.Bulk, reqModel.BulkInsert);
            }

            // With no optional value set, the URL carries no query at all.
            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            // ContentType is taken from the model without a check; whatever it holds, null
            // included, is handed to RestManager.
            manager.ContentType = reqModel.ContentType;

            // The text body is sent as its UTF-8 bytes.
            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            RestManager.Response res = manager.Put(builder.Uri.ToString(),reqModel.Timeout, b);

            // Registration counts as done only on 200 OK; any other status, other 2xx codes
            // included, throws the exception built from the reply.
            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイント登録(CSV)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void RegistCsv(RegistCsvRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Same required fields as the JSON variant: a resource path and a non-empty text body.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Content)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The format is marked in the path by a dot and the CSV extension constant after
            // ResourcePath, e.g. "v1/t1/r." followed by that constant.
            string path = string.Format("{0}/{1}/{2}.{3}",
                                        reqModel.APIVersion,
                                        reqModel.TenantID,
                                        reqModel.ResourcePath,
                                        Constants.Extension.CSV);

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();

            if (!string.IsNullOrEmpty(reqModel.Date))
            {
                query.Add(Constants.QueryKeyName.Date, reqModel.Date);
            }

            // Retain is lower-cased exactly as in RegistJson.
            if (reqModel.Retain != null)
            {
                query.Add(Constants.QueryKeyName.Retain, reqModel.Retain.Value.ToString().ToLower());
            }

            if (reqModel.BodySkip != null)
            {
                // BodySkip is sent under the same Skip key that RetrieveData and the reference
                // methods use for paging, with the number written as plain text.
                query.Add(Constants.QueryKeyName.Skip, reqModel.BodySkip.Value.ToString());
            }

            if (reqModel.NumConv != null)
            {
                // NumConv follows the same lower-casing rule as Retain, so it is sent as "true" or
                // "false".
                query.Add(Constants.QueryKeyName.NumConv, reqModel.NumConv.Value.ToString().ToLower());
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            // The CSV text goes out as UTF-8 bytes in a PUT, and only 200 OK is accepted below.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイント登録(TXT)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void RegistTxt(RegistTxtRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Content)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The path has the same form as in RegistCsv but ends with the TXT extension constant;
            // this variant offers only Date and Retain as options.
            string path = string.Format("{0}/{1}/{2}.{3}",
                                        reqModel.APIVersion,
                                        reqModel.TenantID,
                                        reqModel.ResourcePath,
                                        Constants.Extension.TXT);

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();

            if (!string.IsNullOrEmpty(reqModel.Date))
            {
                query.Add(Constants.QueryKeyName.Date, reqModel.Date);
            }

            if (reqModel.Retain != null)
            {
                query.Add(Constants.QueryKeyName.Retain, reqModel.Retain.Value.ToString().ToLower());
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            // PUT with the UTF-8 body; any status other than 200 OK is turned into an exception.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイント登録(BIN)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void RegistBin(RegistBinRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // The binary variant also needs a non-empty MimeType and a byte array of at least one
            // byte; an empty array is rejected the same as a null one.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.MimeType) || reqModel.Content == null || reqModel.Content.Length <= 0) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/{2}.{3}",
                                        reqModel.APIVersion,
                                        reqModel.TenantID,
                                        reqModel.ResourcePath,
                                        Constants.Extension.BIN);

            if (!string.IsNullOrEmpty(reqModel.Compression))
            {
                // Compression, when given, becomes a second extension after the BIN one, so
                // Compression "gz" makes the path end in the BIN constant followed by ".gz".
                path += string.Format( ".{0}", reqModel.Compression);
            }

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();
            // Only Date and Retain are offered as query options for binary data.
            if (!string.IsNullOrEmpty(reqModel.Date))
            {
                query.Add(Constants.QueryKeyName.Date, reqModel.Date);
            }

            if (reqModel.Retain != null)
            {
                query.Add(Constants.QueryKeyName.Retain, reqModel.Retain.Value.ToString().ToLower());
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            // Content is already a byte array, so it goes to Put without the UTF-8 step used by
            // the text variants.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, reqModel.Content);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }
        /// <summary>
        /// 最新データ参照
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>レスポンスモデル</returns>
        public static string ReferToLatestData(ReferToLatestDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }
            ValidateBaseRequestParams(reqModel);
            // Only ResourcePath is required beyond the shared fields; Extension and Select are
            // optional.
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);
            // The fixed "_present" segment follows the resource, e.g. "v1/t1/r/_present"; an
            // Extension of "csv" turns it into "v1/t1/r/_present.csv".
            string path = string.Format("{0}/{1}/{2}/_present", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);
            if (!string.IsNullOrEmpty(reqModel.Extension))
            {
                path += string.Format(".{0}", reqModel.Extension);
            }
            builder.Path = path;
            NameValueCollection query = new NameValueCollection();
            if (!string.IsNullOrEmpty(reqModel.Select))
            {
                query.Add(Constants.QueryKeyName.Select, reqModel.Select);
            }
            // Reads send no body, so only AccessCode is assigned to the manager and ContentType is
            // left unset.
            RestManager manager = new RestManager();
            manager.AccessCode = reqModel.AccessCode;
            // The query is attached after the manager is created; this order has no effect,
            // because the URL is read from the builder only when Get is called.
            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);
            if (res.StatusCode == HttpStatusCode.OK)
            {                
                // The body is returned as a raw string; parsing it is left to the caller.
                return res.Content;
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// 過去データ参照
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>レスポンス内容</returns>
        public static string ReferToPastData(ReferToPastDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }
            ValidateBaseRequestParams(reqModel);
            // Date is required because it becomes part of the path, not a query value.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Date)) { throw new ArgumentException(); }
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);
            // Date is inserted verbatim between parentheses, so Date "X" gives "v1/t1/r/_past(X)",
            // and an Extension is appended after the closing parenthesis.
            string path = string.Format("{0}/{1}/{2}/_past({3})", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath, reqModel.Date);
            if (!string.IsNullOrEmpty(reqModel.Extension))
            {
                path += string.Format(".{0}", reqModel.Extension);
            }
            builder.Path = path;
            NameValueCollection query = new NameValueCollection();
            if (!string.IsNullOrEmpty(reqModel.Select))
            {
                query.Add(Constants.QueryKeyName.Select, reqModel.Select);
            }
            RestManager manager = new RestManager();
            manager.AccessCode = reqModel.AccessCode;
            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            // Only 200 OK returns content; every other status throws.
            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);
            if (res.StatusCode == HttpStatusCode.OK)
            {
                return res.Content;
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>レスポンス内容</returns>
        public static string RetrieveData(RetrieveDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }
            ValidateBaseRequestParams(reqModel);
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);
            // Unlike ReferToPastData, the "_past" segment here has no parenthesised date, and
            // which entries come back is left to the query options below.
            string path = string.Format("{0}/{1}/{2}/_past", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);
            if (!string.IsNullOrEmpty(reqModel.Extension))
            {
                path += string.Format(".{0}", reqModel.Extension);
            }
            builder.Path = path;
            NameValueCollection query = new NameValueCollection();
            // Filter is passed as given and only URL-encoded by ToQueryString; its syntax is not
            // checked here.
            if (!string.IsNullOrEmpty(reqModel.Filter))
            {
                query.Add(Constants.QueryKeyName.Filter, reqModel.Filter);
            }
            // Top and Skip are nullable and sent only when set, so Top 10 and Skip 20 add the two
            // keys with the values "10" and "20".
            if (reqModel.Top != null)
            {
                query.Add(Constants.QueryKeyName.Top, reqModel.Top.Value.ToString());
            }
            if (reqModel.Skip != null)
            {
                query.Add(Constants.QueryKeyName.Skip, reqModel.Skip.Value.ToString());
            }
            // Select is the fourth and last option; any mix of the four may be present, and none
            // means a bare URL.
            if (!string.IsNullOrEmpty(reqModel.Select))
            {
                query.Add(Constants.QueryKeyName.Select, reqModel.Select);
            }
            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            RestManager manager = new RestManager();
            manager.AccessCode = reqModel.AccessCode;
            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);
            if (res.StatusCode == HttpStatusCode.OK)
            {                
                // The reply is returned as raw text, in whatever format Extension requested.
                return res.Content;
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データ数取得
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>データ数</returns>
        public static int RetrieveDataCount(RetrieveDataCountRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }
            ValidateBaseRequestParams(reqModel);
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);
            // The "_count" segment follows "_past", and no extension is offered, because the reply
            // is read as a bare number.
            string path = string.Format("{0}/{1}/{2}/_past/_count", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);
            builder.Path = path;
            NameValueCollection query = new NameValueCollection();
            // Only Filter narrows the count; paging and selection options do not apply to it.
            if (!string.IsNullOrEmpty(reqModel.Filter))
            {
                query.Add(Constants.QueryKeyName.Filter, reqModel.Filter);
            }
            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            RestManager manager = new RestManager();
            manager.AccessCode = reqModel.AccessCode;
            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);
            if (res.StatusCode == HttpStatusCode.OK)
            {
                // The body must be an integer in text: "42" gives 42, non-numeric text raises
                // FormatException, a value beyond the Int32 range raises OverflowException and a
                // null body gives 0.
                return Convert.ToInt32(res.Content);
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region データポイント更新

        /// <summary>
        /// データポイント更新(JSON)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateJson(UpdateJsonRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Date goes into the path, so it is required together with ResourcePath and a
            // non-empty body.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Date) || string.IsNullOrEmpty(reqModel.Content))
            {
                throw new ArgumentException();
            }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The path has the same _past(Date) form used by ReferToPastData, with no extension
            // for JSON.
            string path = string.Format("{0}/{1}/{2}/_past({3})",
                                        reqModel.APIVersion,
                                        reqModel.TenantID,
                                        reqModel.ResourcePath,
                                        reqModel.Date);
            builder.Path = path;
            NameValueCollection query = new NameValueCollection();

            // NewDate, when given, travels in the query while the current Date stays in the path.
            if (!string.IsNullOrEmpty(reqModel.NewDate))
            {
                query.Add(Constants.QueryKeyName.NewDate, reqModel.NewDate);
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            // The JSON text is sent as UTF-8 in a PUT; only 200 OK counts as success.
            RestManager.Response res = manager.Put(builder.Uri.ToString(),reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);

            }
        }

        /// <summary>
        /// データポイント更新(CSV)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateCsv(UpdateCsvRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Like UpdateJson, the update needs the resource, the Date naming the entry in the
            // path, and a non-empty body.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Date) || string.IsNullOrEmpty(reqModel.Content))
            {
                throw new ArgumentException();
            }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // Here the extension follows the closing parenthesis, so the path ends in "_past(X)."
            // followed by the CSV constant.
            string path = string.Format("{0}/{1}/{2}/_past({3}).{4}",
                            reqModel.APIVersion,
                            reqModel.TenantID,
                            reqModel.ResourcePath,
                            reqModel.Date,
                            Constants.Extension.CSV);

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();

            if (!string.IsNullOrEmpty(reqModel.NewDate))
            {
                query.Add(Constants.QueryKeyName.NewDate, reqModel.NewDate);
            }
            // As in RegistCsv, BodySkip travels under the Skip key and NumConv is lower-cased.
            if (reqModel.BodySkip != null)
            {
                query.Add(Constants.QueryKeyName.Skip, reqModel.BodySkip.Value.ToString());
            }
            if (reqModel.NumConv != null)
            {
                query.Add(Constants.QueryKeyName.NumConv, reqModel.NumConv.Value.ToString().ToLower());
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            // PUT with the UTF-8 CSV text; any status other than 200 OK throws.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイント更新(TXT)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateTxt(UpdateTxtRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);

            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Date) || string.IsNullOrEmpty(reqModel.Content))
            {
                throw new ArgumentException();
            }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // Same layout as UpdateCsv with the TXT extension; NewDate is the only query option.
            string path = string.Format("{0}/{1}/{2}/_past({3}).{4}",
                                        reqModel.APIVersion,
                                        reqModel.TenantID,
                                        reqModel.ResourcePath,
                                        reqModel.Date,
                                        Constants.Extension.TXT);

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();

            if (!string.IsNullOrEmpty(reqModel.NewDate))
            {
                query.Add(Constants.QueryKeyName.NewDate, reqModel.NewDate);
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            // Only 200 OK is accepted for the text update.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイント更新(バイナリ)
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateBin(UpdateBinRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Besides the path fields, a binary update needs a MimeType and at least one byte of
            // content.
            if (string.IsNullOrEmpty(reqModel.ResourcePath)||
                string.IsNullOrEmpty(reqModel.Date)||
                string.IsNullOrEmpty(reqModel.MimeType)||
                reqModel.Content == null ||
                reqModel.Content.Length <= 0)
            { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/{2}/_past({3}).{4}",
                            reqModel.APIVersion,
                            reqModel.TenantID,
                            reqModel.ResourcePath,
                            reqModel.Date,
                            Constants.Extension.BIN);

            // As in RegistBin, Compression is appended as a second extension after the BIN
            // constant.
            if (!string.IsNullOrEmpty(reqModel.Compression))
            {
                path += string.Format(".{0}", reqModel.Compression);
            }

            builder.Path = path;

            NameValueCollection query= new NameValueCollection();

            if (!string.IsNullOrEmpty(reqModel.NewDate))
            {
                query.Add(Constants.QueryKeyName.NewDate, reqModel.NewDate);
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
   
            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            // The byte array is sent unchanged, without the UTF-8 conversion the text variants
            // use.
            RestManager.Response res = manager.Put(builder.Uri.ToString(),reqModel.Timeout, reqModel.Content);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region データポイント削除

        /// <summary>
        /// データポイント削除
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void DeleteData(DeleteDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Filter is mandatory here, so a delete is never sent without a condition in the
            // query.
            if (string.IsNullOrEmpty(reqModel.ResourcePath) || string.IsNullOrEmpty(reqModel.Filter))
            {
                throw new ArgumentException();
            }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/{2}/_past", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();

            // The query always has this one entry, so no Count check precedes ToQueryString.
            query.Add(Constants.QueryKeyName.Filter, reqModel.Filter);

            builder.Query = ToQueryString(query);

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            // The request carries no body, so only AccessCode is set on the manager.
            RestManager.Response res = manager.Delete(builder.Uri.ToString(), reqModel.Timeout);

            // This delete succeeds on 200 OK, while DeleteMetadata, DeleteAccessCode and
            // DeleteEventData expect 204 No Content.
            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }
        #endregion

        #endregion

        #region データポイントメタ情報

        /// <summary>
        /// データポイントメタ情報登録
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void RegistMetadata(RegistMetadataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Only ResourcePath is required; Content may be empty here.
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The path is the bare resource with no suffix, the same form DeleteMetadata uses.
            string path = string.Format("{0}/{1}/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);

            builder.Path = path;
            
            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            // An empty or null Content makes the method pass null to Post rather than an empty
            // array.
            byte[] b = string.IsNullOrEmpty(reqModel.Content) ? null : Encoding.UTF8.GetBytes(reqModel.Content);

            RestManager.Response res = manager.Post(builder.Uri.ToString(), reqModel.Timeout, b);

            // Success here is 201 Created, not 200 OK.
            if (res.StatusCode != HttpStatusCode.Created)
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイントメタ情報参照
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>レスポンス内容</returns>
        public static string ReferToMetadata(ReferToMetadataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }
            ValidateBaseRequestParams(reqModel);
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The "_resources" segment follows the resource, e.g. "v1/t1/r/_resources";
            // UpdateMetadata writes to the same path.
            string uripath = string.Format("{0}/{1}/{2}/_resources", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);

            builder.Path = uripath;

            NameValueCollection query = new NameValueCollection();

            // Top and Skip page through the result and are sent only when set.
            if (reqModel.Top != null)
            {
                query.Add(Constants.QueryKeyName.Top, reqModel.Top.Value.ToString());
            }

            if (reqModel.Skip != null)
            {
                query.Add(Constants.QueryKeyName.Skip, reqModel.Skip.Value.ToString());
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            var manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            // GET without a body; the reply text is returned on 200 OK.
            var res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);

            if (res.StatusCode == HttpStatusCode.OK)
            {
                return res.Content;
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// データポイントメタ情報更新
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateMetadata(UpdateMetaDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Only ResourcePath is checked; Content is not validated before encoding.
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/{2}/_resources", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);

            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            // A null Content makes Encoding.UTF8.GetBytes throw ArgumentNullException, while an
            // empty string sends an empty body.
            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, b);

            // The metadata update succeeds only on 200 OK.
            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
           }
        }

        /// <summary>
        /// データポイントメタ情報削除
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void DeleteMetadata(DeleteMetaDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            if (string.IsNullOrEmpty(reqModel.ResourcePath)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The bare resource path is deleted, the same path RegistMetadata posts to.
            string path = string.Format("{0}/{1}/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.ResourcePath);

            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            RestManager.Response res = manager.Delete(builder.Uri.ToString(), reqModel.Timeout);

            // Deletion succeeds only on 204 No Content; a 200 reply would still throw.
            if (res.StatusCode != HttpStatusCode.NoContent)
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region アクセスコードデータポイント

        #region アクセスコードデータポイント登録

        /// <summary>
        /// アクセスコードデータポイント登録
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void RegistAccessCode(RegistAccessCodeDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Both the target code and a non-empty body are required.
            if (string.IsNullOrEmpty(reqModel.TargetAccessCode) || string.IsNullOrEmpty(reqModel.Content))
            { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // TargetAccessCode is a path segment under "_access_codes", e.g.
            // "v1/t1/_access_codes/k"; the AccessCode given to the manager is a separate value.
            string path = string.Format("{0}/{1}/_access_codes/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.TargetAccessCode);

            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            // The body is posted as UTF-8, and creation must answer 201 Created.
            RestManager.Response res = manager.Post(builder.Uri.ToString(), reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.Created)
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region アクセスコードデータポイント参照

        /// <summary>
        /// アクセスコードデータポイント参照（データ参照）
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>レスポンス内容</returns>
        public static string ReferenceAccessCodeData(RetriveAccessCodeDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Only TargetAccessCode is required beyond the shared fields; the query options are
            // optional.
            if (string.IsNullOrEmpty(reqModel.TargetAccessCode)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The same path as registration and deletion, read with GET.
            string path = string.Format("{0}/{1}/_access_codes/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.TargetAccessCode);

            builder.Path = path;

            NameValueCollection query = new NameValueCollection();

            // Filter, Top and Skip are each added only when set, in that order.
            if (!string.IsNullOrEmpty(reqModel.Filter))
            {
                query.Add(Constants.QueryKeyName.Filter, reqModel.Filter);
            }

            if (reqModel.Top != null)
            {
                query.Add(Constants.QueryKeyName.Top, reqModel.Top.Value.ToString());
            }

            if (reqModel.Skip != null)
            {
                query.Add(Constants.QueryKeyName.Skip, reqModel.Skip.Value.ToString());
            }

            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            // No body is sent; the reply text is returned on 200 OK.
            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);

            if (res.StatusCode == HttpStatusCode.OK)
            {
                return res.Content;
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        /// <summary>
        /// アクセスコードデータポイント参照（データ数参照）
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>データ数</returns>
        public static int ReferenceDataCountAccessCodeData(ReferenceDataCountAccessCodeRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }
            ValidateBaseRequestParams(reqModel);
            if (string.IsNullOrEmpty(reqModel.TargetAccessCode)) { throw new ArgumentException(); }
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);
            // The "_count" segment follows the target code, and only Filter is accepted as an
            // option.
            string path = string.Format("{0}/{1}/_access_codes/{2}/_count", reqModel.APIVersion, reqModel.TenantID, reqModel.TargetAccessCode);
            builder.Path = path;
            NameValueCollection query = new NameValueCollection();
            if (!string.IsNullOrEmpty(reqModel.Filter))
            {
                query.Add(Constants.QueryKeyName.Filter, reqModel.Filter);
            }
            if (query.Count > 0)
            {
                builder.Query = ToQueryString(query);
            }
            RestManager manager = new RestManager();
            manager.AccessCode = reqModel.AccessCode;
            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);
            if (res.StatusCode == HttpStatusCode.OK)
            {
                // The same Int32 conversion rules as RetrieveDataCount apply to the reply text.
                return Convert.ToInt32(res.Content);
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region アクセスコードデータポイント更新

        /// <summary>
        /// アクセスコードデータポイント更新
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateAccessCodeData(UpdateAccessCodeDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Updating requires both the target code and a non-empty body.
            if (string.IsNullOrEmpty(reqModel.TargetAccessCode) || string.IsNullOrEmpty(reqModel.Content))
            {
                throw new ArgumentException();
            }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/_access_codes/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.TargetAccessCode);

            builder.Path = path;
           
            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;
            
            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);
            
            // The update is a PUT to the same "_access_codes" path and must answer 200 OK.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout,b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }
        #endregion

        #region アクセスコードデータポイント削除

        /// <summary>
        /// アクセスコードデータポイント削除
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void DeleteAccessCode(DeleteAccessCodeDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Only the target code is needed to delete.
            if (string.IsNullOrEmpty(reqModel.TargetAccessCode)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/_access_codes/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.TargetAccessCode);

            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            RestManager.Response res = manager.Delete(builder.Uri.ToString(), reqModel.Timeout);

            // The delete must answer 204 No Content.
            if (res.StatusCode != HttpStatusCode.NoContent)
            {
                throw CreateErrorException(res);

            }
        }

        #endregion

        #endregion

        #region イベントデータ

        #region イベントデータ登録

        /// <summary>
        /// イベントデータ登録
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>イベントID</returns>
        public static string RegistEventData(RegistEventDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Events have no resource path; only a non-empty Content is required beyond the shared
            // fields.
            if (string.IsNullOrEmpty(reqModel.Content)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The path is the tenant-level "_events" collection, e.g. "v1/t1/_events".
            string path = string.Format("{0}/{1}/_events", reqModel.APIVersion, reqModel.TenantID);

            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;

            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);

            RestManager.Response res = manager.Post(builder.Uri.ToString(), reqModel.Timeout, b);

            // Creation must answer 201 Created before the new ID is read.
            if (res.StatusCode != HttpStatusCode.Created)
            {
                throw CreateErrorException(res);
            }
            else
            {
                // The new ID is the last segment of the Location header, so ".../_events/e1" gives
                // "e1"; a value ending in "/" would give an empty string.
                return res.Headers.Get("Location").Split('/').Last();
            }
        }

        #endregion

        #region イベントデータ参照

        /// <summary>
        /// イベントデータ参照
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>レスポンス内容</returns>
        public static string ReferenceEventData(ReferToEventDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            // No field beyond the shared ones is required; with no EventID and no options the bare
            // "_events" path is requested.
            ValidateBaseRequestParams(reqModel);
            
            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/_events", reqModel.APIVersion, reqModel.TenantID);

            // A non-empty EventID selects one event and skips the query block entirely, so Filter,
            // Top and Skip are ignored in that case.
            if (!string.IsNullOrEmpty(reqModel.EventID))
            {
                path += "/" + reqModel.EventID;
            }
            else
            {
                NameValueCollection query = new NameValueCollection();

                if (!string.IsNullOrEmpty(reqModel.Filter))
                {
                    query.Add(Constants.QueryKeyName.Filter, reqModel.Filter);
                }

                if (reqModel.Top != null)
                {
                    query.Add(Constants.QueryKeyName.Top, reqModel.Top.Value.ToString());
                }

                if (reqModel.Skip != null)
                {
                    query.Add(Constants.QueryKeyName.Skip, reqModel.Skip.Value.ToString());
                }

                if (query.Count > 0)
                {
                    // Query is set before Path here; the two are separate parts of the builder, so
                    // the order does not change the resulting URL.
                    builder.Query = ToQueryString(query);
                }
            }
            // The path is assigned only after the EventID branch has decided whether to append the
            // ID.
            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            RestManager.Response res = manager.Get(builder.Uri.ToString(), reqModel.Timeout);

            if (res.StatusCode == HttpStatusCode.OK)
            {
                return res.Content;
            }
            else
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region イベントデータ更新

        /// <summary>
        /// イベントデータ更新
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void UpdateEventData(UpdateEventDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);

            // Both the EventID for the path and a non-empty body are required.
            if (string.IsNullOrEmpty(reqModel.EventID) || string.IsNullOrEmpty(reqModel.Content))
            { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            // The event ID is appended to "_events", e.g. "v1/t1/_events/e1".
            string path = string.Format("{0}/{1}/_events/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.EventID);

            builder.Path = path;

            RestManager manager = new RestManager();
           
            manager.AccessCode = reqModel.AccessCode;
            manager.ContentType = reqModel.ContentType;
           
            byte[] b = Encoding.UTF8.GetBytes(reqModel.Content);
            
            // PUT with the UTF-8 body; only 200 OK counts as success.
            RestManager.Response res = manager.Put(builder.Uri.ToString(), reqModel.Timeout, b);

            if (res.StatusCode != HttpStatusCode.OK)
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #region イベントデータ削除

        /// <summary>
        /// イベントデータ削除
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        /// <returns>なし</returns>
        public static void DeleteEventData(DeleteEventDataRequestModel reqModel)
        {
            if (reqModel == null) { throw new ArgumentNullException(); }

            ValidateBaseRequestParams(reqModel);
            // Only EventID is needed to address the event to delete.
            if (string.IsNullOrEmpty(reqModel.EventID)) { throw new ArgumentException(); }

            UriBuilder builder = new UriBuilder(reqModel.BaseURL);

            string path = string.Format("{0}/{1}/_events/{2}", reqModel.APIVersion, reqModel.TenantID, reqModel.EventID);

            builder.Path = path;

            RestManager manager = new RestManager();

            manager.AccessCode = reqModel.AccessCode;

            RestManager.Response res = manager.Delete(builder.Uri.ToString(), reqModel.Timeout);

            // The delete must answer 204 No Content.
            if (res.StatusCode != HttpStatusCode.NoContent)
            {
                throw CreateErrorException(res);
            }
        }

        #endregion

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// クエリ文字列の生成
        /// </summary>
        /// <param name="nvc">パラメータコレクション</param>
        /// <returns>クエリ文字列</returns>
        private static string ToQueryString(NameValueCollection nvc)
        {
            // Each key and value is URL-encoded and the pairs are joined with "&", so keys "a" and
            // "b" with values "1" and "x y" give "a=1&b=x+y". A key added more than once yields
            // one pair whose value is all its values joined by commas, since the indexer returns
            // them that way. An empty collection gives an empty string.
            return string.Join("&", Array.ConvertAll(nvc.AllKeys, key => string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(nvc[key]))));
        }

        /// <summary>
        /// 例外生成
        /// </summary>
        /// <param name="res">レスポンス</param>
        /// <returns>特定処理例外</returns>
        private static Exception CreateErrorException(RestManager.Response res)
        {
            // The HTTP status number becomes the exception's error code and the reply body its
            // message, so a 404 reply yields ErrorCode 404 with the server's text; callers throw
            // the returned object themselves.
            return new HttpListenerException((int)res.StatusCode, res.Content);
        }

        /// <summary>
        /// リクエストパラメータのバリデータ
        /// </summary>
        /// <param name="reqModel">リクエストモデル</param>
        private static void ValidateBaseRequestParams(BaseRequestModel reqModel)
        {
            // All four shared fields must be non-empty; Timeout and ContentType are not checked
            // here, and the model itself must already be non-null, which each caller ensures
            // first.
            if (string.IsNullOrEmpty(reqModel.BaseURL) ||
                string.IsNullOrEmpty(reqModel.APIVersion) ||
                string.IsNullOrEmpty(reqModel.TenantID) ||
                string.IsNullOrEmpty(reqModel.AccessCode))
            {
                // The exception names no field, so it does not say which of the four values was
                // empty.
                throw new ArgumentException();
            }
        }
        #endregion
    }
}
