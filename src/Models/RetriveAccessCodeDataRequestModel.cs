namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// アクセスコードデータ取得リクエスト
    /// </summary>
    public class RetriveAccessCodeDataRequestModel : RetriveAccessCodeBaseRequestModel
    {
        /// <summary>
        /// 取得行数
        /// </summary>
        public int? Top { get; set; }

        /// <summary>
        /// 取得行開始
        /// </summary>
        public int? Skip { get; set; }
    }
}
