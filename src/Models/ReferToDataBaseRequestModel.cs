namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// データ取得リクエスト基底クラス
    /// </summary>
    public class ReferToDataBaseRequestModel : BaseRequestModel
    {
        /// <summary>
        /// リソースパス
        /// </summary>
        public string ResourcePath { get; set; }

        /// <summary>
        /// 拡張子
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// 返却する属性名
        /// </summary>
        public string Select { get; set; }
    }
}
