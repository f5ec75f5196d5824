namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// リソース登録リクエスト情報
    /// </summary>
    public class RegistMetadataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// リソースパス
        /// </summary>
        public string ResourcePath { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public string ContentType
        {
            // The content type is fixed to JSON and has no setter. The update model inherits this,
            // so both metadata requests always send JSON.
            get { return Constants.ContentType.JSON; }
        }

        /// <summary>
        /// JSON データ
        /// </summary>
        public string Content { get; set; }
    }
}
