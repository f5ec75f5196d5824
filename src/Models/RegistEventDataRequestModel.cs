namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// EventData登録リクエスト
    /// </summary>
    public class RegistEventDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// 登録データ
        /// </summary>
        public string Content { get; set; }


        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public string ContentType { get { return Constants.ContentType.JSON; } }
    }
}
