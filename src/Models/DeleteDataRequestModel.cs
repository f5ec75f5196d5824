namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// データ削除リクエスト
    /// </summary>
    public class DeleteDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// リソースパス
        /// </summary>
        public string ResourcePath { get; set; }

        /// <summary>
        /// 検索条件
        /// </summary>
        public string Filter { get; set; }
    }
}
