namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// AccessCodeデータ編集リクエスト
    /// </summary>
    public class UpdateAccessCodeDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// アクセスコード
        /// </summary>
        public string TargetAccessCode { get; set; }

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
