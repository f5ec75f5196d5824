/*
 * Collects the constants the provider shares: HTTP method names that RestManager passes to
 * HttpWebRequest.Method, query parameter names, defaults, MIME types, extensions, option keys read
 * through OptionStringParser, and command names. Every member is static readonly rather than
 * const, so values are read at run time and cannot serve as switch case labels.
 * DefaultValue.Timeout is 30 * 1000 = 30000, which in the millisecond unit of
 * HttpWebRequest.Timeout is 30 seconds. Several field names differ from their values, for example
 * OptionKey.Command holds "Type" and OptionKey.BodySkip holds "Skip", so lookups must match the
 * value.
 */
namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// 定数
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// HTTPメソッド
        /// </summary>
        public static class RESTMethod
        {
            /// <summary>
            /// GET
            /// </summary>
            public static readonly string Get = "GET";

            /// <summary>
            /// PUT
            /// </summary>
            public static readonly string Put = "PUT";

            /// <summary>
            /// POST
            /// </summary>
            public static readonly string Post = "POST";

            /// <summary>
            /// DELETE
            /// </summary>
            public static readonly string Delete = "DELETE";
        }

        /// <summary>
        /// クエリキー名
        /// </summary>
        public static class QueryKeyName
        {
            /// <summary>
            /// 日付
            /// </summary>
            public static readonly string Date = "$date";

            /// <summary>
            /// 保持
            /// </summary>
            public static readonly string Retain = "$retain";

            /// <summary>
            /// 一括登録
            /// </summary>
            public static readonly string Bulk = "$bulk";

            /// <summary>
            /// 文字コード
            /// </summary>
            public static readonly string Charset = "$charset";

            /// <summary>
            /// 取得行開始
            /// </summary>
            public static readonly string Skip = "$skip";

            /// <summary>
            /// 数値自動変換
            /// </summary>
            public static readonly string NumConv = "$numconv";

            /// <summary>
            /// 返却属性名
            /// </summary>
            public static readonly string Select = "$select";

            /// <summary>
            /// 条件指定
            /// </summary>
            public static readonly string Filter = "$filter";

            /// <summary>
            /// 取得行数
            /// </summary>
            public static readonly string Top = "$top";

            /// <summary>
            ///date削除日付
            /// </summary>
            public static readonly string NewDate = "$newdate";

        }

        /// <summary>
        /// デフォルト値
        /// </summary>
        public static class DefaultValue
        {
            /// <summary>
            /// タイムアウト(ミリ秒)
            /// </summary>
            public static readonly int Timeout = 30 * 1000;

            /// <summary>
            /// プラットフォームAPIバージョン
            /// </summary>
            public static readonly string APIVersion = "v1";

            /// <summary>
            /// 文字コード
            /// </summary>
            public static readonly string Charset = "UTF-8";
        }

        /// <summary>
        /// MIMEタイプ
        /// </summary>
        public static class ContentType
        {
            /// <summary>
            /// application/json
            /// </summary>
            public static readonly string JSON = "application/json; charset=UTF-8";

            /// <summary>
            /// text/csv
            /// </summary>
            public static readonly string CSV = "text/csv; charset=UTF-8";

            /// <summary>
            /// TXT
            /// </summary>
            public static readonly string TXT = "text/csv; charset=UTF-8";

            /// <summary>
            /// application/gzip
            /// </summary>
            public static readonly string GZ = "application/gzip";
        }

        /// <summary>
        /// 拡張子
        /// </summary>
        public static class Extension
        { 
            /// <summary>
            /// CSV
            /// </summary>
            public static readonly string CSV = "csv";

            /// <summary>
            /// TXT
            /// </summary>
            public static readonly string TXT = "txt";
            
            /// <summary>
            /// バイナリ
            /// </summary>
            public static readonly string BIN = "bin";
        }

        /// <summary>
        /// オプションキー
        /// </summary>
        public static class OptionKey
        {
            /// <summary>
            /// 基底URL
            /// </summary>
            public static readonly string BaseURL = "BaseURL";

            /// <summary>
            /// バージョン
            /// </summary>
            public static readonly string APIVersion = "APIVersion";

            /// <summary>
            /// テナントID
            /// </summary>
            public static readonly string TenantID = "TenantID";

            /// <summary>
            /// アクセスコード
            /// </summary>
            public static readonly string AccessCode = "AccessCode";

            /// <summary>
            /// タイムアウト
            /// </summary>
            public static readonly string Timeout = "Timeout";

            /// <summary>
            /// コマンド
            /// </summary>
            public static readonly string Command = "Type";

            /// <summary>
            /// リソースパス
            /// </summary>
            public static readonly string ResourcePath = "ResourcePath";

            /// <summary>
            /// 日付
            /// </summary>
            public static readonly string Date = "Date";

            /// <summary>
            /// 保存
            /// </summary>
            public static readonly string Retain = "Retain";

            /// <summary>
            /// 一括実行
            /// </summary>
            public static readonly string BulkInsert = "BulkInsert";

            /// <summary>
            /// 取得行開始
            /// </summary>
            public static readonly string BodySkip = "Skip";

            /// <summary>
            /// 数値自動変換
            /// </summary>
            public static readonly string NumConv = "NumConv";
            
            /// <summary>
            /// 圧縮
            /// </summary>
            public static readonly string Compression = "Compression";
            
            /// <summary>
            /// メディアタイプ
            /// </summary>
            public static readonly string MimeType = "MimeType";
            
            /// <summary>
            /// 拡張子
            /// </summary>
            public static readonly string Extension = "Extension";

            /// <summary>
            /// 返却属性名
            /// </summary>
            public static readonly string Select = "Select";

            /// <summary>
            /// 条件
            /// </summary>
            public static readonly string Filter = "Filter";
        }

        /// <summary>
        /// 機能オブジェクトコマンド
        /// </summary>
        public static class ExecuteCommand
        {
            /// <summary>
            /// RESTリクエスト
            /// </summary>
            public static readonly string Fetch = "REST";

            /// <summary>
            /// The registration commands differ only by a format suffix. That suffix is upper case
            /// in the values ("RegistJSON", "RegistCSV") while the field names use Json and Csv, so
            /// compare against the value text.
            /// </summary>
            public static readonly string RegistJson = "RegistJSON";
            public static readonly string RegistCsv = "RegistCSV";
            public static readonly string RegistTxt = "RegistTXT";
            public static readonly string RegistBin = "RegistBIN";
            /// <summary>
            /// Field name and value differ here: ReferToLatestData holds "ReferenceLatestData", and
            /// the next field likewise holds "ReferencePastData". Match on the value, not the field
            /// name.
            /// </summary>
            public static readonly string ReferToLatestData = "ReferenceLatestData";
            public static readonly string ReferToPastData = "ReferencePastData";
            /// <summary>
            /// RetrieveData and RetrieveDataCount do not share a prefix in their values, because
            /// the count command's value is just "DataCount".
            /// </summary>
            public static readonly string RetrieveData = "RetrieveData";
            public static readonly string RetrieveDataCount = "DataCount";
            /// <summary>
            /// The update commands follow the same upper-case format suffix pattern as the
            /// registration commands above.
            /// </summary>
            public static readonly string UpdateJson = "UpdateJSON";
            public static readonly string UpdateCsv = "UpdateCSV";
            public static readonly string UpdateTxt = "UpdateTXT";
            public static readonly string UpdateBin = "UpdateBIN";
            /// <summary>
            /// One delete command covers data. Metadata has its own four commands below, whose
            /// values are Regist, Reference, Update and Delete each followed by Metadata.
            /// </summary>
            public static readonly string DeleteData = "DeleteData";
            public static readonly string RegistMetadata = "RegistMetadata";
            public static readonly string ReferToMetadata = "ReferenceMetadata";
            public static readonly string UpdateMetadata = "UpdateMetadata";
            public static readonly string DeleteMetadata = "DeleteMetadata";

            //accesscodeData
            public static readonly string RegistAccessCodeData = "RegistAccessCodeData";
            /// <summary>
            /// As with the data commands, the ReferTo field carries a Reference prefix in its
            /// value.
            /// </summary>
            public static readonly string ReferToAccessCodeData = "ReferenceAccessCodeData";
                        /// <summary>
                        /// This field name starts with DataCount while its siblings start with a
                        /// verb. Its value repeats the field name exactly, unlike
                        /// RetrieveDataCount, whose value is only "DataCount".
                        /// </summary>
                        public static readonly string DataCountAccessCodeData  = "DataCountAccessCodeData";
            public static readonly string UpdateAccessCodeData = "UpdateAccessCodeData";
            public static readonly string DeleteAccessCodeData = "DeleteAccessCodeData";

            //EventData
            public static readonly string RegistEventData = "RegistEventData";
            /// <summary>
            /// The event data group has no count command, only register, reference, update and
            /// delete.
            /// </summary>
            public static readonly string ReferToEventData  ="ReferenceEventData";
            public static readonly string UpdateEventData = "UpdateEventData";
            public static readonly string DeleteEventData = "DeleteEventData";
        }
    }
}
