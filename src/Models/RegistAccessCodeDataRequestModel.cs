namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// AccessCodeデータ登録リクエスト
    /// </summary>
    public class RegistAccessCodeDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// アクセスコード
        /// </summary>
        public string TargetAccessCode { get; set; }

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
