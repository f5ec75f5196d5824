namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// EventData編集リクエスト
    /// </summary>
    public class UpdateEventDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// イベントID
        /// </summary>
        public string EventID { get; set; }

        /// <summary>
        /// 更新データ
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public string ContentType { get { return Constants.ContentType.JSON; } }
    }
}
