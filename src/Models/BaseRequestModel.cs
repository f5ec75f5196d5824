namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// SDK リクエスト情報のベース
    /// </summary>
    public class BaseRequestModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseRequestModel()
        {
            // Every request starts with the shared default timeout and API version, so a caller
            // only overrides what differs. Timeout is in milliseconds.
            Timeout = Constants.DefaultValue.Timeout;
            APIVersion = Constants.DefaultValue.APIVersion;
        }

        /// <summary>
        /// タイムアウト（単位はミリ秒）
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// アクセスURL
        /// </summary>
        public string BaseURL { get; set; }

        /// <summary>
        /// APIバージョン
        /// </summary>
        public string APIVersion { get; set; }

        /// <summary>
        /// テナントID
        /// </summary>
        public string TenantID { get; set; }

        /// <summary>
        /// アクセスコード
        /// </summary>
        public string AccessCode { get; set; }
    }
}
