namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// AccessCode割り当てデータ削除リクエスト
    /// </summary>
    public class DeleteAccessCodeDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// アクセスコード
        /// </summary>
        public string TargetAccessCode { get; set; }

    }
}
