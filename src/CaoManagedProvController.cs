/*
 * Provides a COM-visible CAO provider controller that turns Execute calls into request models and
 * passes them to ExecuteManager. FinalConnect parses the connect option string into BaseURL,
 * TenantID, AccessCode, APIVersion and Timeout. These values must be set before any command runs,
 * because SetBaseRequestPatam copies them into every request model. FinalExecute matches the
 * command name without regard to case and hands the raw argument to the matching
 * Analayze...ExecuteArg parser. That parser checks the argument's shape and required values, fills
 * a request model, and the result goes to the matching ExecuteManager method. CreateVariable maps
 * "@"-prefixed names to six variable classes, and a static map lists the same six names for
 * get_VariableNames.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO.Provider.Utility;

using CaoProv.PELVITIA.IoTPlatform.Models;
using CaoProv.PELVITIA.IoTPlatform.Variables;
using CaoProv.PELVITIA.IoTPlatform.Manager;


namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// The COM attributes expose this controller with a fixed GUID and the ProgId
    /// "CaoProv.PELVITIA.IoTPlatform", which is the same string RegisterFunction passes at
    /// registration. Events come through the _ICaoProvControllerEvents source interface, and
    /// ClassInterfaceType.None means COM clients reach the class only through the interfaces of its
    /// base. The two static maps are shared by every instance. The connection properties are per
    /// instance and stay null (or 0 for Timeout) until FinalConnect has run.
    /// </summary>
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(CAOPROVLib._ICaoProvControllerEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7E10949B-D68F-4DEA-AE13-1C2C6C264B28")]
    [ProgId("CaoProv.PELVITIA.IoTPlatform")]
    [Serializable]
    public class CaoManagedProvController : CaoManagedProvControllerBase
    {
        /// <summary>
        /// 想定するシステム変数名(プロバイダ定義情報に含める変数名)一覧
        /// </summary>
        public static Dictionary<SystemVariableInfo, SystemVariableInfo> systemVariableMap;

        /// <summary>
        /// 想定するユーザ変数名(プロバイダ定義情報に含める変数名)一覧
        /// </summary>
        public static Dictionary<UserVariableInfo, UserVariableInfo> userVariableMap;

        /// <summary>
        /// ベースURL。Connect文のオプション文字列「BaseURL」値から取得します。
        /// </summary>
        public string BaseURL { get; private set; }

        /// <summary>
        /// APIバージョン。Connect文のオプション文字列「APIVersion」値から取得します。
        /// </summary>
        public string APIVersion { get; private set; }

        /// <summary>
        /// テナントID。Connect文のオプション文字列「TenantID」値から取得します。
        /// </summary>
        public string TenantID { get; private set; }

        /// <summary>
        /// アクセスコード。Connect文のオプション文字列「AccessCode」値から取得します。
        /// </summary>
        public string AccessCode { get; private set; }

        /// <summary>
        /// タイムアウト時間(ミリ秒)。Connect文のオプション文字列「Timeout」値から取得します。
        /// </summary>
        public int Timeout { get; private set; }

        /// <summary>
        /// Connect文のオプション文字列からパラメータを取得し、保存します。
        /// </summary>
        /// <param name="optStr"></param>
        private void AnalayzeOptionString(string optStr)
        {
            // The three required keys are read first, and any null or empty value throws
            // ArgumentException before a property is assigned. A connect that fails at this step
            // therefore leaves the earlier BaseURL, TenantID and AccessCode of this instance as
            // they were.
            var optParser = new OptionStringParser(optStr);

            var baseUrl = optParser[Constants.OptionKey.BaseURL];
            var tenantID = optParser[Constants.OptionKey.TenantID];
            var accessCode = optParser[Constants.OptionKey.AccessCode];
            
            if (string.IsNullOrEmpty(baseUrl) || string.IsNullOrEmpty(tenantID) || string.IsNullOrEmpty(accessCode))
            {
                // 必須オプションが不足
                throw new ArgumentException();
            }

            // These assignments happen before APIVersion and Timeout are checked. A connect string
            // with valid required keys but a bad Timeout value still replaces these three
            // properties before the exception is thrown below.
            this.BaseURL = baseUrl;
            this.TenantID = tenantID;
            this.AccessCode = accessCode;

            // APIVersion starts at the default and is replaced only when the key is present and
            // its value is not empty. For example, an option string with "APIVersion=" and nothing
            // after it keeps the default and does not throw.
            this.APIVersion = Constants.DefaultValue.APIVersion;
            if (optParser.ContainsKey(Constants.OptionKey.APIVersion))
            {
                var apiVersion = optParser[Constants.OptionKey.APIVersion];
                if (!string.IsNullOrEmpty(apiVersion))
                {
                    this.APIVersion = apiVersion;
                }
            }
            
            // Timeout is stricter than APIVersion. A missing key gives the default, but a key that
            // is present must hold a positive int. For example, "Timeout=3000" gives 3000, while
            // an empty value, "Timeout=abc", "Timeout=0" or "Timeout=-5" throws ArgumentException.
            // A number too large for int fails TryParse and also throws.
            this.Timeout = Constants.DefaultValue.Timeout;    // デフォルト値
            if (optParser.ContainsKey(Constants.OptionKey.Timeout))
            {
                var timeoutStr = optParser[Constants.OptionKey.Timeout];
                int timeout;
                if (string.IsNullOrEmpty(timeoutStr) || !int.TryParse(timeoutStr, out timeout) || timeout <= 0)
                {
                    throw new ArgumentException();
                }
                this.Timeout = timeout;
            }
        }

        /// <summary>
        /// 変数名またはcommandオプションで指定されたコマンドに対応する変数を生成します。
        /// </summary>
        /// <param name="bstrName"></param>
        /// <param name="bstrOption"></param>
        /// <returns></returns>
        protected override CaoManagedProvVariableBase CreateVariable(string bstrName, string bstrOption)
        {
            // A non-empty name selects a command variable. An empty or null name falls to the else
            // branch and throws NotImplementedException, so this provider creates no variables
            // without a name.
            if (!string.IsNullOrEmpty(bstrName))
            {

                // @なしの場合はcommandオプションから取得
                string command;
                // A name such as "@abc" gives the command "ABC": the first character is removed
                // and the rest is upper-cased. Only a leading "@" is checked, so a bare "@" yields
                // an empty command, which then matches no constant and throws in
                // CreateCommandVariable.
                if (bstrName.StartsWith("@")) 
                {
                    command = bstrName.Remove(0, 1).ToUpper();
                }
                else
                {
                    // When the name lacks "@", the Command option decides the variable. The name
                    // itself is then ignored, apart from the non-empty check above.
                    var optParser = new OptionStringParser(bstrOption);
                    var optCommand = optParser[Constants.OptionKey.Command];

                    // Without an "@" name, the command option value must itself start with "@".
                    // For example, "Type=@RegistJSON" yields "REGISTJSON", while a value
                    // without "@" throws.
                    if (string.IsNullOrEmpty(optCommand) || !optCommand.StartsWith("@"))
                    {
                        // コマンドが未指定
                        throw new ArgumentException();
                    }
                    command = optCommand.Remove(0, 1).ToUpper();
                }

                // CreateCommandVariable compares without regard to case, so the ToUpper calls
                // above do not affect which variable is chosen. They only normalise the string
                // that is passed on.
                return this.CreateCommandVariable(command);
            }
            else
            {
                // システム変数
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Executeコマンド用の変数を生成します。
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private CaoManagedProvVariable CreateCommandVariable(string command)
        {
            // The six branches here must stay in step with the command list in
            // InitializeSystemVariableMap. That list advertises the same six names, with an "@"
            // prefix, through get_VariableNames. A new variable kind therefore needs a branch here
            // and an entry there, or it will be creatable but not listed, or listed but not
            // creatable.
            if (command.Equals(Constants.ExecuteCommand.RegistJson, StringComparison.OrdinalIgnoreCase))
            {
                return new RegistJsonVariable();
            }
            else if (command.Equals(Constants.ExecuteCommand.RegistCsv, StringComparison.OrdinalIgnoreCase))
            {
                return new RegistCsvVariable();
            }
            else if (command.Equals(Constants.ExecuteCommand.RegistTxt, StringComparison.OrdinalIgnoreCase))
            {
                return new RegistTxtVariable();
            }
            else if (command.Equals(Constants.ExecuteCommand.RegistBin, StringComparison.OrdinalIgnoreCase))
            {
                return new RegistBinVariable();
            }
            else if (command.Equals(Constants.ExecuteCommand.ReferToLatestData, StringComparison.OrdinalIgnoreCase))
            {
                return new ReferToLatestDataVariable();
            }
            else if (command.Equals(Constants.ExecuteCommand.RetrieveDataCount, StringComparison.OrdinalIgnoreCase))
            {
                return new RetrieveDataCountVariable();
            }
            else
            {
                // Any other command name, including one that FinalExecute accepts such as Fetch,
                // has no variable class here and throws NotImplementedException.
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Executeメソッドの「fetch」コマンド実行時の引数配列をパースして、Fetch API要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private FetchRequestModel AnalayzeFetchExecuteArg(object argObj)
        {
            // Every Analayze...ExecuteArg parser follows the same order. A null argument throws
            // ArgumentNullException. A wrong shape throws ArgumentException. Missing required
            // values throw ArgumentException. Only after these checks is a model built, and it
            // receives the connection settings first and the command arguments after.
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Fetch needs an array. A single scalar such as a lone string is rejected here instead
            // of being wrapped as ReferToLatestData does.
            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            // The cast needs an array of a reference type. A string[] also passes, because C#
            // array covariance lets a string[] be viewed as object[].
            var argArr = ((object[])argObj);
            // Index 0 is the HTTP method and index 1 the additional path, and both are required.
            // SafeGetArg turns "" into null, so an empty string fails the check the same way a
            // missing element does.
            var method = this.SafeGetArg<string>(argArr, 0);
            var additionalPath = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(method) || string.IsNullOrEmpty(additionalPath))
            {
                // methodパラメータまたはadditionalPathパラメータが不正
                throw new ArgumentException();
            }
            // Indexes 2 to 4 are optional. Trailing elements may be left out, so a two-element
            // array such as {"GET", "items"} is valid and gives null query, content type and
            // content.
            var queryStr = this.SafeGetArg<string>(argArr, 2);
            var contentType = this.SafeGetArg<string>(argArr, 3);
            // Content at index 4 must already be a byte[]. SafeGetArg casts without conversion, so
            // a string in that slot throws InvalidCastException instead of being encoded.
            var content = this.SafeGetArg<byte[]>(argArr, 4);

            NameValueCollection queryObj = null;
            if (!string.IsNullOrEmpty(queryStr))
            {
                // HttpUtility.ParseQueryString splits the string on '&' and '=' and URL-decodes
                // it. For example, "a=1&b=x%20y" gives a="1" and b="x y". With no query the model
                // keeps Query null rather than an empty collection.
                queryObj = HttpUtility.ParseQueryString(queryStr);
            }

            var requestModel = new FetchRequestModel();
            // Connection settings from FinalConnect are copied before the command fields are set.
            // If FinalConnect has not run, BaseURL, TenantID and AccessCode are null and Timeout
            // is 0 in the model.
            this.SetBaseRequestPatam(requestModel);
            requestModel.Method = method;
            requestModel.AdditionalPath = additionalPath;
            requestModel.Query = queryObj;
            requestModel.ContentType = contentType;
            requestModel.Content = content;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Json」コマンド実行時の引数配列をパースして、Regist_Json要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistJsonRequestModel AnalayzeRegistJsonExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // The argument order is 0 resource path, 1 content (both required), 2 date, 3 retain
            // and 4 bulk insert (all optional).
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var date = this.SafeGetArg<string>(argArr, 2);
            // Retain must be a boxed bool or absent. For example, {"p", "{}", null, true} gives
            // Retain = true, and a missing or null fourth element gives null.
            var retain = this.SafeGetArg<Nullable<bool>>(argArr, 3);
            var bulkInsert = this.SafeGetArg<string>(argArr, 4);

            var requestModel = new RegistJsonRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Content = content;
            requestModel.Date = date;
            requestModel.Retain = retain;
            requestModel.BulkInsert = bulkInsert;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Csv」コマンド実行時の引数配列をパースして、Regist_Csv要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistCsvRequestModel AnalayzeRegistCsvExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // The CSV order repeats the first four slots of Regist_Json, then uses 4 for body
            // skip, which must be a boxed int, and 5 for numeric conversion, which must be a boxed
            // bool. Both are left null when absent.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var date = this.SafeGetArg<string>(argArr, 2);
            var retain = this.SafeGetArg<Nullable<bool>>(argArr, 3);
            var bodySkip = this.SafeGetArg<Nullable<int>>(argArr, 4);
            var numConv = this.SafeGetArg<Nullable<bool>>(argArr, 5);

            var requestModel = new RegistCsvRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Content = content;
            requestModel.Date = date;
            requestModel.Retain = retain;
            requestModel.BodySkip = bodySkip;
            requestModel.NumConv = numConv;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Txt」コマンド実行時の引数配列をパースして、Regist_Txt要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistTxtRequestModel AnalayzeRegistTxtExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // Text registration takes only path and content (required), then date and retain
            // (optional). Any elements after index 3 are ignored.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var date = this.SafeGetArg<string>(argArr, 2);
            var retain = this.SafeGetArg<Nullable<bool>>(argArr, 3);

            var requestModel = new RegistTxtRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Content = content;
            requestModel.Date = date;
            requestModel.Retain = retain;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Bin」コマンド実行時の引数配列をパースして、Regist_Bin要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistBinRequestModel AnalayzeRegistBinExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // For binary data, index 1 is the MIME type and index 2 the content. Both are
            // required, and the content must be a non-null byte[] of at least one byte.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var mimeType = this.SafeGetArg<string>(argArr, 1);
            var content = this.SafeGetArg<byte[]>(argArr, 2);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(mimeType) || content == null || content.Length == 0)
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var date = this.SafeGetArg<string>(argArr, 3);
            var retain = this.SafeGetArg<Nullable<bool>>(argArr, 4);
            // Compression at index 5 is an optional string and is stored as given. No value check
            // happens here.
            var compression = this.SafeGetArg<string>(argArr, 5);
            var requestModel = new RegistBinRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.MimeType = mimeType;
            requestModel.Content = content;
            requestModel.Date = date;
            requestModel.Retain = retain;
            requestModel.Compression = compression;
            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Refer_To_Latest_Data」コマンド実行時の引数配列をパースして、Refer_To_Latest_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private ReferToLatestDataRequestModel AnalayzeReferToLatestDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            object[] argArr = null;

            // Unlike the array-only parsers, a single non-array value is wrapped into a
            // one-element array. For example, the string "dir/file" becomes {"dir/file"}, which
            // yields a resource path with null extension and select.
            if (!(argObj is System.Array))
            {
                // VB6では変数の戻り値を取得する際に引数1で呼ばれてくるのでその判定
                argArr = new object[] { argObj };
            }
            else
            {
                argArr = ((object[])argObj);
            }

            // The resource path is the only required value. Extension at 1 and select at 2 become
            // null when absent or empty.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパスが不正
                throw new ArgumentException();
            }
            var extension = this.SafeGetArg<string>(argArr, 1);
            var select = this.SafeGetArg<string>(argArr, 2);

            var requestModel = new ReferToLatestDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Extension = extension;
            requestModel.Select = select;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Refer_To_Past_Data」コマンド実行時の引数配列をパースして、Refer_To_Past_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private ReferToPastDataRequestModel AnalayzeReferToPastDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // Past data needs both a resource path and a date, which makes it stricter than latest
            // data. It also accepts only an array, never a lone value.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var date = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(date))
            {
                // ファイルパスが不正
                throw new ArgumentException();
            }
            var extension = this.SafeGetArg<string>(argArr, 2);
            var select = this.SafeGetArg<string>(argArr, 3);

            var requestModel = new ReferToPastDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Date = date;
            requestModel.Extension = extension;
            requestModel.Select = select;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Retrieve_Data」コマンド実行時の引数配列をパースして、Retrieve_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RetrieveDataRequestModel AnalayzeRetrieveDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            object[] argArr = null;

            // As for latest data, a single value is wrapped so that a lone path string is
            // accepted.
            if (!(argObj is System.Array))
            {
                // VB6では変数の戻り値を取得する際に引数1で呼ばれてくるのでその判定
                argArr = new object[] { argObj };
            }
            else
            {
                argArr = ((object[])argObj);
            }
            
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパスが不正
                throw new ArgumentException();
            }
            var extension = this.SafeGetArg<string>(argArr, 1);
            var filter = this.SafeGetArg<string>(argArr, 2);
            // Top and skip must be boxed ints when given. For example, {"p", null, null, 10, 20}
            // requests top 10 and skip 20, and omitting them leaves both null.
            var top = this.SafeGetArg<Nullable<int>>(argArr, 3);
            var skip = this.SafeGetArg<Nullable<int>>(argArr, 4);
            var select = this.SafeGetArg<string>(argArr, 5);

            var requestModel = new RetrieveDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Extension = extension;
            requestModel.Filter = filter;
            requestModel.Top = top;
            requestModel.Skip = skip;
            requestModel.Select = select;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Retrieve_Data_Count」コマンド実行時の引数配列をパースして、Retrieve_Data_Count要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RetrieveDataCountRequestModel AnalayzeRetrieveDataCountExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            object[] argArr = null;

            if (!(argObj is System.Array))
            {
                // VB6では変数の戻り値を取得する際に引数1で呼ばれてくるのでその判定
                argArr = new object[] { argObj };
            }
            else
            {
                argArr = ((object[])argObj);
            }

            // A lone path string is accepted here as well. Only the path and the filter at index 1
            // reach the model.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパスが不正
                throw new ArgumentException();
            }
            var filter = this.SafeGetArg<string>(argArr, 1);
            this.SafeGetArg<string>(argArr, 2);
            this.SafeGetArg<string>(argArr, 3);
            this.SafeGetArg<string>(argArr, 4);

            var requestModel = new RetrieveDataCountRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Filter = filter;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Json」コマンド実行時の引数配列をパースして、Update_Json要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateJsonRequestModel AnalayzeUpdateJsonExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // Updates name an existing entry by date, so the date moves to index 1 and becomes
            // required together with path and content. The new date at index 3 stays optional.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var date = this.SafeGetArg<string>(argArr, 1);
            var content = this.SafeGetArg<string>(argArr, 2);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(date) || string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var newDate = this.SafeGetArg<string>(argArr, 3);

            var requestModel = new UpdateJsonRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Date = date;
            requestModel.Content = content;
            requestModel.NewDate = newDate;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Csv」コマンド実行時の引数配列をパースして、Update_Csv要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateCsvRequestModel AnalayzeUpdateCsvExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // The order is 0 path, 1 date, 2 content (required), then 3 new date, 4 body skip as a
            // boxed int and 5 numeric conversion as a boxed bool.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var date = this.SafeGetArg<string>(argArr, 1);
            var content = this.SafeGetArg<string>(argArr, 2);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(date) || string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var newDate = this.SafeGetArg<string>(argArr, 3);
            var bodySkip = this.SafeGetArg<Nullable<int>>(argArr, 4);
            var numConv = this.SafeGetArg<Nullable<bool>>(argArr, 5);

            var requestModel = new UpdateCsvRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Date = date;
            requestModel.Content = content;
            requestModel.NewDate = newDate;
            requestModel.BodySkip = bodySkip;
            requestModel.NumConv = numConv;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Txt」コマンド実行時の引数配列をパースして、Update_Txt要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateTxtRequestModel AnalayzeUpdateTxtExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // Text update uses the same required triple as the JSON update, path, date and
            // content, plus an optional new date at index 3.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var date = this.SafeGetArg<string>(argArr, 1);
            var content = this.SafeGetArg<string>(argArr, 2);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(date) || string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var newDate = this.SafeGetArg<string>(argArr, 3);

            var requestModel = new UpdateTxtRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Date = date;
            requestModel.Content = content;
            requestModel.NewDate = newDate;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Bin」コマンド実行時の引数配列をパースして、Update_Bin要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateBinRequestModel AnalayzeUpdateBinExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // The binary update order differs from Regist_Bin. The date takes index 1, which
            // shifts the MIME type to 2 and the content to 3. Callers reusing a Regist_Bin
            // argument layout must move these values.
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var date = this.SafeGetArg<string>(argArr, 1);
            var mimeType = this.SafeGetArg<string>(argArr, 2);
            var content = this.SafeGetArg<byte[]>(argArr, 3);
            // All four leading values are required, and the content must be a byte[] with at least
            // one byte.
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(date) || string.IsNullOrEmpty(mimeType) || content == null || content.Length == 0)
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var newDate = this.SafeGetArg<string>(argArr, 4);
            var compression = this.SafeGetArg<string>(argArr, 5);

            var requestModel = new UpdateBinRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.MimeType = mimeType;
            requestModel.Date = date;
            requestModel.Content = content;
            requestModel.NewDate = newDate;
            requestModel.Compression = compression;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Delete_Data」コマンド実行時の引数配列をパースして、Delete_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private DeleteDataRequestModel AnalayzeDeleteDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            // Deletion needs both a resource path and a filter. An empty filter throws instead of
            // meaning "all entries".
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            var filter = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(resourcePath) || string.IsNullOrEmpty(filter))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }

            var requestModel = new DeleteDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Filter = filter;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Metadata」コマンド実行時の引数配列をパースして、Regist_Metadata要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistMetadataRequestModel AnalayzeRegistMetadataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Only a string[] passes this check. An object[] is rejected even when every element
            // is a string, and so is any other array type.
            if (!(argObj is string[]))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            // Content is optional for metadata registration. A missing or empty second element
            // gives null content.
            var content = this.SafeGetArg<string>(argArr, 1);

            var requestModel = new RegistMetadataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Content = content;

            return requestModel;
        }


        /// <summary>
        /// Executeメソッドの「Refer_To_Metadata」コマンド実行時の引数配列をパースして、Refer_To_Metadata要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private ReferToMetadataRequestModel AnalayzeReferToMetadataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパスが不正
                throw new ArgumentException();
            }

            // Top and skip are optional boxed ints, and this parser accepts any array shape.
            var top = this.SafeGetArg<Nullable<int>>(argArr, 1);
            var skip = this.SafeGetArg<Nullable<int>>(argArr, 2);

            var requestModel = new ReferToMetadataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Top = top;
            requestModel.Skip = skip;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Metadata」コマンド実行時の引数配列をパースして、Update_Metadata要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateMetaDataRequestModel AnalayzeUpdateMetadataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Metadata update also needs a string[], and unlike registration it requires both the
            // path and the content.
            if (!(argObj is string[]))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var resourcePath = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(content))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }

            var requestModel = new UpdateMetaDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;
            requestModel.Content = content;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Delete_Metadata」コマンド実行時の引数配列をパースして、Delete_Metadata要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private DeleteMetaDataRequestModel AnalayzeDeleteMetadataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Metadata deletion takes one plain string, not an array. A one-element string[]
            // holding the path is rejected.
            if (!(argObj is string))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }  

            var resourcePath = (string)argObj;
            if (string.IsNullOrEmpty(resourcePath))
            {
                // ファイルパス指定にファイル名が含まれないまたはcontentパラメータが不正
                throw new ArgumentException();
            }

            var requestModel = new DeleteMetaDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.ResourcePath = resourcePath;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Access_Code_Data」コマンド実行時の引数配列をパースして、Regist_Access_Code_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistAccessCodeDataRequestModel AnalayzeRegistAccessCodeDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // The access code to act on is given separately from the connection's own AccessCode,
            // which SetBaseRequestPatam copies. Both target and content must be non-empty, and the
            // argument must be a string[].
            if (!(argObj is string[]))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var targetAccessCode = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(targetAccessCode))
            {
                // ターゲットアクセスコードが指定されていない
                throw new ArgumentException();
            }
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(content))
            {
                // 登録データが指定されていない
                throw new ArgumentException();
            }

            var requestModel = new RegistAccessCodeDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.TargetAccessCode = targetAccessCode;
            requestModel.Content = content;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Retrive_Access_Code」コマンド実行時の引数配列をパースして、Retrive_Access_Code要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RetriveAccessCodeDataRequestModel AnalayzeReferToAccessCodeDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Unlike the other access-code parsers, this one accepts any array. Filter, top and
            // skip at indexes 1 to 3 are optional.
            if (!(argObj is System.Array))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var targetAccessCode = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(targetAccessCode))
            {
                // ターゲットアクセスコードが指定されていない
                throw new ArgumentException();
            }
            var filter = this.SafeGetArg<string>(argArr, 1);
            var top = this.SafeGetArg<Nullable<int>>(argArr, 2);
            var skip = this.SafeGetArg<Nullable<int>>(argArr, 3);

            var requestModel = new RetriveAccessCodeDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.TargetAccessCode = targetAccessCode;
            requestModel.Filter = filter;
            requestModel.Top = top;
            requestModel.Skip = skip;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Data_Count_Access_Code」コマンド実行時の引数配列をパースして、Data_Count_Access_Code要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private ReferenceDataCountAccessCodeRequestModel AnalayzeDataCountAccessCodeDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is string[]))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            // A string[] is needed here. The target access code at index 0 is required and the
            // filter at index 1 is optional.
            var argArr = ((object[])argObj);
            var targetAccessCode = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(targetAccessCode))
            {
                // ターゲットアクセスコードが指定されていない
                throw new ArgumentException();
            }
            var filter = this.SafeGetArg<string>(argArr, 1);
            this.SafeGetArg<Nullable<int>>(argArr, 2);
            this.SafeGetArg<Nullable<int>>(argArr, 3);

            var requestModel = new ReferenceDataCountAccessCodeRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.TargetAccessCode = targetAccessCode;
            requestModel.Filter = filter;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Access_Code_Data」コマンド実行時の引数配列をパースして、Update_Access_Code_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateAccessCodeDataRequestModel AnalayzeUpdateAccessCodeDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Update needs a string[] with a non-empty target access code and non-empty content,
            // the same rules as registration.
            if (!(argObj is string[]))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var targetAccessCode = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(targetAccessCode))
            {
                // ターゲットアクセスコードが指定されていない
                throw new ArgumentException();
            }
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(content))
            {
                // 登録データが指定されていない
                throw new ArgumentException();
            }

            var requestModel = new UpdateAccessCodeDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.TargetAccessCode = targetAccessCode;
            requestModel.Content = content;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Delete_Access_Code_Data」コマンド実行時の引数配列をパースして、Delete_Access_Code_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private DeleteAccessCodeDataRequestModel AnalayzeDeleteAccessCodeDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Deletion takes the target access code as one plain string, not inside an array.
            if (!(argObj is string))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var targetAccessCode = (string)argObj;
            if (string.IsNullOrEmpty(targetAccessCode))
            {
                // ターゲットアクセスコードが指定されていない
                throw new ArgumentException();
            }

            var requestModel = new DeleteAccessCodeDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.TargetAccessCode = targetAccessCode;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Regist_Event_Data」コマンド実行時の引数配列をパースして、Regist_Event_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private RegistEventDataRequestModel AnalayzeRegistEventDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // Event registration takes one plain string as its content. Unlike most write
            // commands, its ExecuteManager result is returned to the caller.
            if (!(argObj is string))
            {
                // 引数違い
                throw new ArgumentException();
            }

            string content = (string)argObj;

            if (string.IsNullOrEmpty(content))
            {
                // イベント発行要求の情報が送られていない
                throw new ArgumentException();
            }

            var requestModel = new RegistEventDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.Content = content;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Refer_To_Event_Data」コマンド実行時の引数配列をパースして、Refer_To_Event_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private ReferToEventDataRequestModel AnalayzeReferToEventDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is System.Array))
            {
                // 引数違い
                throw new ArgumentException();
            }
            // No element is required here. An empty object[] gives a model whose event ID, filter,
            // top and skip are all null.
            var argArr = ((object[])argObj);
            var eventID = this.SafeGetArg<string>(argArr, 0);
            var filter = this.SafeGetArg<string>(argArr, 1);
            var top = this.SafeGetArg<Nullable<int>>(argArr, 2);
            var skip = this.SafeGetArg<Nullable<int>>(argArr, 3);

            var requestModel = new ReferToEventDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.EventID = eventID;
            requestModel.Filter = filter;
            requestModel.Top = top;
            requestModel.Skip = skip;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Update_Event_Data」コマンド実行時の引数配列をパースして、Update_Event_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private UpdateEventDataRequestModel AnalayzeUpdateEventDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            // A string[] holding a non-empty event ID and non-empty content is needed. Any other
            // array type or an empty value throws ArgumentException.
            if (!(argObj is string[]))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            var argArr = ((object[])argObj);
            var eventID = this.SafeGetArg<string>(argArr, 0);
            if (string.IsNullOrEmpty(eventID))
            {
                // イベント応答要求で指定するイベントIDが指定されていない
                throw new ArgumentException();
            }
            var content = this.SafeGetArg<string>(argArr, 1);
            if (string.IsNullOrEmpty(content))
            {
                // 応答情報が指定されていない
                throw new ArgumentException();
            }

            var requestModel = new UpdateEventDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.EventID = eventID;
            requestModel.Content = content;

            return requestModel;
        }

        /// <summary>
        /// Executeメソッドの「Delete_Event_Data」コマンド実行時の引数配列をパースして、Delete_Event_Data要求モデルを生成します。
        /// </summary>
        /// <param name="argObj"></param>
        /// <returns></returns>
        private DeleteEventDataRequestModel AnalayzeDeleteEventDataExecuteArg(object argObj)
        {
            if (argObj == null)
            {
                // 引数なし
                throw new ArgumentNullException();
            }

            if (!(argObj is string))
            {
                // 引数は1つでない
                throw new ArgumentException();
            }

            // The event ID comes as one plain string and must not be empty.
            var eventID = (string)argObj;
            if (string.IsNullOrEmpty(eventID))
            {
                // イベントIDが指定されていない
                throw new ArgumentException();
            }

            var requestModel = new DeleteEventDataRequestModel();
            this.SetBaseRequestPatam(requestModel);
            requestModel.EventID = eventID;
            return requestModel;
        }

        /// <summary>
        /// 共通付加情報をAPIリクエストモデルにセットする。
        /// </summary>
        /// <param name="model"></param>
        internal void SetBaseRequestPatam(BaseRequestModel model)
        {
            // Every parser calls this before setting its own fields, so each request carries the
            // settings of the last successful FinalConnect. The model receives the current values
            // of this controller's properties.
            model.BaseURL = this.BaseURL;
            model.APIVersion = this.APIVersion;
            model.TenantID = this.TenantID;
            model.AccessCode = this.AccessCode;
            model.Timeout = this.Timeout;
        }

        /// <summary>
        /// 指定した引数インデックスの値を取得時、エラーにならないようにする。
        /// </summary>
        /// <typeparam name="T">実行時引数型一覧の添字(変換先はこっちになる)</typeparam>
        /// <param name="arr">実行時引数型一覧</param>
        /// <param name="index">取得したい実行時引数のインデックス</param>
        /// <param name="defValue">取得したい実行時引数がない場合の返却初期値</param>
        /// <returns></returns>
        T SafeGetArg<T>(object[] arr, int index, T defValue = default(T))
        {
            // The lookup never throws for a short array. An index past the end, a null element and
            // an empty string all yield defValue, which is null for reference types and Nullable
            // types. For example, with {"p", ""}, index 1 and index 5 both return null.
            if (arr.Length > index)
            {
                var ret = arr[index];
                if (ret == null)
                {
                    return defValue;
                }
                else if (ret is string && string.IsNullOrEmpty((string)ret))
                {
                    return defValue;
                }
                else
                {
                    // The element is cast directly to T with no conversion. A boxed int fits int?,
                    // but a string or a boxed long in an int? slot throws InvalidCastException.
                    return (T)ret;
                }
            }
            else
            {
                return defValue;    // 取得したい実行時引数がない
            }
        }

        public CaoManagedProvController()
        {
            // The maps are static, so only the first controller created fills them, and later
            // instances reuse the same dictionaries.
            if (systemVariableMap == null)
            {
                systemVariableMap = new Dictionary<SystemVariableInfo, SystemVariableInfo>();
                this.InitializeSystemVariableMap();
            }

            if (userVariableMap == null)
            {
                userVariableMap = new Dictionary<UserVariableInfo, UserVariableInfo>();
                this.InitializeUserVariableMap();
            }
        }

        /// <summary>
        /// System 変数を指定し変数マップに追加
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        private void AddSystemVariable(ParentObjectType type, string name)
        {
            SystemVariableInfo sysVariableInfo = new SystemVariableInfo(type, name);
            // Assigning through the indexer replaces an entry with an equal key rather than
            // throwing as Dictionary.Add would. Adding the same variable twice is therefore
            // harmless.
            systemVariableMap[sysVariableInfo] = sysVariableInfo;
        }

        /// <summary>
        /// System 変数のみ指定
        /// </summary>
        private void InitializeSystemVariableMap()
        {
            // These six commands are exactly those CreateCommandVariable can build. The other
            // Execute commands do not appear as variables.
            string[] commands = {
                Constants.ExecuteCommand.RegistJson,
                Constants.ExecuteCommand.RegistCsv,
                Constants.ExecuteCommand.RegistTxt,
                Constants.ExecuteCommand.RegistBin,
                Constants.ExecuteCommand.ReferToLatestData,
                Constants.ExecuteCommand.RetrieveDataCount,
            };
            foreach (string command in commands)
            {
                // The "@" prefix matches the form CreateVariable strips. For example, a listed
                // "@X" passed back as a variable name becomes the command "X".
                AddSystemVariable(ParentObjectType.Controller, "@" + command);
            }
        }

        /// <summary>
        /// User 変数を指定し変数マップに追加
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        private void AddUserVariable(ParentObjectType type, string name)
        {
            UserVariableInfo userVariableInfo = new UserVariableInfo(type, name);
            // As with system variables, the indexer overwrites duplicates.
            // InitializeUserVariableMap currently adds nothing, so userVariableMap stays empty.
            userVariableMap[userVariableInfo] = userVariableInfo;
        }

        /// <summary>
        /// User 変数のみ指定
        /// </summary>
        private void InitializeUserVariableMap()
        {
            // プロバイダからTriggerイベントを発生しない場合は意味をなさない
        }

        // 以下はORiN プロバイダアセンブリ登録用のメソッドです。

        [ComRegisterFunction()]
        internal static void RegisterFunction(Type type)
        {
            // regasm calls this when the assembly is registered. It hands the type, the ProgId
            // string from the class attribute, and a display name to the base class helper that
            // registers a local server.
            CaoManagedProvControllerBase.RegasmRegisterLocalServer(type, "CaoProv.PELVITIA.IoTPlatform", "PELVITIA IoT Platform CAO Provider");
        }
        
        [ComUnregisterFunction()]
        internal static void UnregisterFunction(Type type)
        {
            // Registration is undone through the matching base class helper when the assembly is
            // unregistered.
            CaoManagedProvControllerBase.RegasmUnregisterLocalServer(type);
        }


        /// <summary>
        /// OpenRobot(CaObjBase::Open)メソッド実行時に呼出されます。
        /// プロバイダのオブジェクト生成処理を行う場合はこのメソッドをオーバーライドしてください。
        /// このメソッド内では、プロバイダの初期化ファイルの取得／読み込み、データベースへの接続等が可能です。
        /// またこのメソッドは、Connect プロパティに Close 以外が設定された時に実行されます。
        /// (OpenRobot メソッドではIDENTITY コントローラの接続は問合せ済みです)
        /// </summary>
        /// <param name="bstrName">CaoEngine.OpenRobot メソッド 接続名称 パラメータ</param>
        /// <param name="bstrOption">CaoEngine.OpenRobot メソッド 接続オプション ("")</param>
        protected override void FinalConnect(string bstrName, string bstrOption)
        {
            // Only the option string is used, and the connection name is ignored. If the option
            // string is invalid, ArgumentException propagates out of the connect call.
            this.AnalayzeOptionString(bstrOption);
        }

        /// <summary>
        /// CloseRobot(CaObjBase::Close)メソッド実行時に呼出されます。
        /// プロバイダのオブジェクト破棄処理を行う場合はこのメソッドをオーバーライドしてください。
        /// このメソッドは、Connect プロパティに Close が設定された時に実行されます。
        /// </summary>
        protected override void FinalDisconnect()
        {

        }

        /// <summary>
        /// マネージドオブジェクトの破棄処理を記述します。
        /// </summary>
        protected override void DisposeManagedObjects()
        {

        }

        /// <summary>
        /// 非マネージドオブジェクトの破棄処理を記述します。
        /// </summary>
        protected override void DisposeUnmanagedObjects()
        {
        }

        /// <summary>
        /// CaoEngine オブジェクトの Attribute プロパティを取得する
        /// </summary>
        public override int Attribute
        {
            // The controller reports no attribute flags.
            get
            {
                // CAOのAttribute値。
                return 0;
            }
        }

        /// <summary>
        /// Executeメソッドの処理を実装します。
        /// プロバイド機能としてCommandオブジェクトを持たず、Executeメソッドで制御を行う場合等で使用します。
        /// 
        /// Variableオブジェクトはプロバイダ御提供機能として必須であり、
        /// VariableオブジェクトのMethodプロパティで指定される制御コードは、
        /// CaoControllerのExecuteメソッドとなります。
        /// </summary>
        /// <param name="command"></param>
        /// <param name="data"></param>
        /// <returns>Executeメソッドの約束事に沿った返り値</returns>
        protected override object FinalExecute(string command, object data)
        {
            // A null, empty or whitespace-only command skips every branch and reaches the
            // NotImplementedException at the end. Each comparison ignores case, so any casing of a
            // constant matches.
            if (!String.IsNullOrWhiteSpace(command))
            {
                // 05 コントローラーオペレーション

                if (command.Equals(Constants.ExecuteCommand.Fetch, StringComparison.OrdinalIgnoreCase))
                {
                    // The parser runs before ExecuteManager is called, so an invalid argument
                    // throws without any request being made.
                    var reqModel = this.AnalayzeFetchExecuteArg(data);
                    var resModel = ExecuteManager.Fetch(reqModel);

                    // Fetch alone returns a three-element array, in this order: status code, the
                    // headers converted with ToString, and the response content.
                    return new object[] {
                        resModel.StatusCode,
                        resModel.Headers.ToString(),
                        resModel.Content
                    };
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistJson, StringComparison.OrdinalIgnoreCase))
                {
                    // Registration, update and delete commands other than Regist_Event_Data return
                    // null after ExecuteManager completes. Exceptions from the manager reach the
                    // caller unchanged.
                    var reqModel = this.AnalayzeRegistJsonExecuteArg(data);
                    ExecuteManager.RegistJson(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistCsv, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRegistCsvExecuteArg(data);
                    ExecuteManager.RegistCsv(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistTxt, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRegistTxtExecuteArg(data);
                    ExecuteManager.RegistTxt(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistBin, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRegistBinExecuteArg(data);
                    ExecuteManager.RegistBin(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.ReferToLatestData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeReferToLatestDataExecuteArg(data);
                    // Read commands return ExecuteManager's result as it is, with no wrapping
                    // here.
                    return ExecuteManager.ReferToLatestData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.ReferToPastData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeReferToPastDataExecuteArg(data);
                    return ExecuteManager.ReferToPastData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.RetrieveData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRetrieveDataExecuteArg(data);
                    return ExecuteManager.RetrieveData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.RetrieveDataCount, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRetrieveDataCountExecuteArg(data);
                    return ExecuteManager.RetrieveDataCount(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateJson, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateJsonExecuteArg(data);
                    ExecuteManager.UpdateJson(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateCsv, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateCsvExecuteArg(data);
                    ExecuteManager.UpdateCsv(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateTxt, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateTxtExecuteArg(data);
                    ExecuteManager.UpdateTxt(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateBin, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateBinExecuteArg(data);
                    ExecuteManager.UpdateBin(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.DeleteData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeDeleteDataExecuteArg(data);
                    ExecuteManager.DeleteData(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.ReferToMetadata, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeReferToMetadataExecuteArg(data);
                    return ExecuteManager.ReferToMetadata(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistMetadata, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRegistMetadataExecuteArg(data);
                    ExecuteManager.RegistMetadata(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateMetadata, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateMetadataExecuteArg(data);
                    ExecuteManager.UpdateMetadata(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.DeleteMetadata, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeDeleteMetadataExecuteArg(data);
                    ExecuteManager.DeleteMetadata(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistAccessCodeData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRegistAccessCodeDataExecuteArg(data);
                    ExecuteManager.RegistAccessCode(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.ReferToAccessCodeData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeReferToAccessCodeDataExecuteArg(data);
                    return ExecuteManager.ReferenceAccessCodeData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.DataCountAccessCodeData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeDataCountAccessCodeDataExecuteArg(data);
                    return ExecuteManager.ReferenceDataCountAccessCodeData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateAccessCodeData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateAccessCodeDataExecuteArg(data);
                    ExecuteManager.UpdateAccessCodeData(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.DeleteAccessCodeData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeDeleteAccessCodeDataExecuteArg(data);
                    ExecuteManager.DeleteAccessCode(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.RegistEventData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeRegistEventDataExecuteArg(data);
                    return ExecuteManager.RegistEventData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.ReferToEventData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeReferToEventDataExecuteArg(data);
                    return ExecuteManager.ReferenceEventData(reqModel);
                }
                else if (command.Equals(Constants.ExecuteCommand.UpdateEventData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeUpdateEventDataExecuteArg(data);
                    ExecuteManager.UpdateEventData(reqModel);
                    return null;
                }
                else if (command.Equals(Constants.ExecuteCommand.DeleteEventData, StringComparison.OrdinalIgnoreCase))
                {
                    var reqModel = this.AnalayzeDeleteEventDataExecuteArg(data);
                    ExecuteManager.DeleteEventData(reqModel);
                    return null;
                }
            }

            // Unknown command names and blank commands end here.
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// プロバイダのヘルプ情報を返します。
        /// ヘルプファイルを提供する場合には"ファイルパス(パラメータなし)"を
        /// 提供しない場合には"動詞+半角空白(パラメータなし)"を返すようにしてください。
        /// </summary>
        public override string Help
        {
            get
            {
                // An empty string is returned, so no help text or help file is offered.
                return "";
            }
        }

        /// <summary>
        /// 現在のロボットから取得可能なコマンドの一覧を返却します。
        /// </summary>
        /// <param name="bstrOption">"" 以外は ORiN 規定のエラーを返します。</param>
        /// <returns>取得可能コマンドの文字列（Variant型VT_VARIANT|VT_BYREF）</returns>
        public override object get_CommandNames(string bstrOption)
        {
            // Command names are not listed. Callers asking for them get NotImplementedException,
            // as do the extension, file, robot and task name queries below.
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// 現在のロボットから取得可能な拡張コマンドの一覧を返却します。
        /// </summary>
        /// <param name="bstrOption">"" 以外は ORiN 規定のエラーを返します。</param>
        /// <returns>取得可能拡張コマンドの文字列（Variant型VT_VARIANT|VT_BYREF）</returns>
        public override object get_ExtensionNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// 現在のロボットに指定した拡張子でダウンロード可能なパスの一覧を返却します。
        /// </summary>
        /// <param name="bstrOption">"" 以外は ORiN 規定のエラーを返します。</param>
        /// <returns>ダウンロード可能ファイルパスの文字列（Variant型VT_VARIANT|VT_BYREF）</returns>
        public override object get_FileNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// プロバイダのOpenメソッドに指定可能な文字列の一覧を返却します。
        /// </summary>
        /// <param name="bstrOption"></param>
        /// <returns>ロボット名の文字列（Variant型VT_VARIANT|VT_BYREF）</returns>
        public override object get_RobotNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// 現在のロボットから実行可能なタスク名の一覧を返却します。
        /// </summary>
        /// <param name="bstrOption">"" 以外は ORiN 規定のエラーを返します。</param>
        /// <returns>タスク名の文字列（Variant型VT_VARIANT|VT_BYREF）</returns>
        public override object get_TaskNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// プロバイダが提供している変数名一覧を返却します。 
        /// </summary>
        /// <param name="bstrOption">""以外はORiN規定のエラー</param>
        /// <returns>変数名一覧の文字列（Variant型VT_VARIANT|VT_BYREF）</returns>
        public override object get_VariableNames(string bstrOption)
        {
            // Only system variables are listed, and the user variable map is not consulted.
            List<string> retList = new List<string>();
            // この時点では接続中ロボット情報が不明なのでシステム変数のみ返す
            foreach (SystemVariableInfo info in systemVariableMap.Keys)
            {
                // Only variables whose parent object is the Controller are returned. Every entry
                // that InitializeSystemVariableMap adds has that parent, so all six "@" names
                // appear.
                if (info.ParentObject == ParentObjectType.Controller)
                {
                    retList.Add(info.Name);
                }
            }
            // The list is returned as a string[]. Its order follows the enumeration order of the
            // dictionary's keys.
            return retList.ToArray();
        }

        /// <summary>
        /// Commandオブジェクトの拡張を行う場合にこのメソッドをオーバーライドします。
        /// </summary>
        /// <param name="name">コマンド名称</param>
        /// <param name="option">CaoController.CreateCommand メソッド コマンド オプション 文字列</param>
        /// <returns>提供するコマンドオブジェクトのインスタンス</returns>
        protected override CaoManagedProvCommandBase CreateCommand(string name, string option)
        {
            // プロバイダがCommandを持たないのでデフォルトを返します。
            return new CaoManagedProvCommand();
        }

        /// <summary>
        /// Extensionオブジェクトの拡張を行う場合にこのメソッドをオーバーライドします。
        /// </summary>
        /// <param name="name">拡張コマンド名称</param>
        /// <param name="option">CaoController.CreateExtension メソッド 拡張コマンド オプション 文字列</param>
        /// <returns>提供する拡張コマンドオブジェクトのインスタンス</returns>
        protected override CaoManagedProvExtensionBase CreateExtension(string name, string option)
        {
            // プロバイダがExtensionを持たないのでデフォルトを返します。
            return new CaoManagedProvExtension();
        }

        /// <summary>
        /// Fileオブジェクトの拡張を行う場合にこのメソッドをオーバーライドします。
        /// </summary>
        /// <param name="name">ファイル転送名称</param>
        /// <param name="option">CaoController.CreateFile メソッド ファイル転送 オプション 文字列</param>
        /// <returns>提供するファイルオブジェクトのインスタンス</returns>
        protected override CaoManagedProvFileBase CreateFile(string name, string option)
        {
            // プロバイダがFileを持たないのでデフォルトを返します。
            return new CaoManagedProvFile();
        }

        /// <summary>
        /// Robotオブジェクトの拡張を行う場合にこのメソッドをオーバーライドします。
        /// </summary>
        /// <param name="name">ロボット名称</param>
        /// <param name="option">CreateRobotのオプション文字列</param>
        /// <returns>提供するロボットオブジェクトのインスタンス</returns>
        protected override CaoManagedProvRobotBase CreateRobot(string name, string option)
        {
            // プロバイダがRobotを持たないのでデフォルトを返します。
            return new CaoManagedProvRobot();
        }

        /// <summary>
        /// Taskオブジェクトの拡張を行う場合にこのメソッドをオーバーライドします。
        /// </summary>
        /// <param name="name">Task 名称</param>
        /// <param name="option">CaoController.CreateTask メソッド Task オプション 文字列</param>
        /// <returns>提供するTaskオブジェクトのインスタンス</returns>
        protected override CaoManagedProvTaskBase CreateTask(string name, string option)
        {
            // プロバイダがTaskを持たないのでデフォルトを返します。
            return new CaoManagedProvTask();
        }
    }
}
