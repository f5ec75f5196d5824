namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// ファイル更新の基底クラス
    /// </summary>
    public abstract class UpdateDataBaseRequestModel : BaseRequestModel
    {
        /// <summary>
        /// コンテントタイプ
        /// </summary>
        abstract public string ContentType { get; }

        /// <summary>
        /// リソースパス
        /// </summary>
        public string ResourcePath { get; set; }

        /// <summary>
        /// データ内容を格納するサブパス(yyyy/MM/dd形式)
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// データの移動先のサブパス（yyyy/MM/dd形式）
        /// </summary>
        public string NewDate { get; set; }
    }
}
