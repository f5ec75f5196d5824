namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// メタデータ取得リクエストモデル
    /// </summary>
    public class ReferToMetadataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// 対象リソースパス
        /// </summary>
        public string ResourcePath { get; set; }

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
