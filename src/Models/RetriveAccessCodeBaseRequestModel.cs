namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// アクセスコードデータ関連 基底リクエスト
    /// </summary>
    public class RetriveAccessCodeBaseRequestModel : BaseRequestModel
    {
        /// <summary>
        /// アクセスコード
        /// </summary>
        public string TargetAccessCode { get; set; }

        /// <summary>
        /// 検索条件
        /// </summary>
        public string Filter { get; set; }
    }
}
