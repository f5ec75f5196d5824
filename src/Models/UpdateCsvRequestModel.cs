namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// CSV更新リクエスト情報
    /// </summary>
    public class UpdateCsvRequestModel : UpdateDataBaseRequestModel
    {
        /// <summary>
        /// 本体付属情報スキップ数
        /// </summary>
        public int? BodySkip { get; set; }

        /// <summary>
        /// 数値変換
        /// </summary>
        public bool? NumConv { get; set; }

        /// <summary>
        /// Fixed to the CSV type, whatever the BodySkip and NumConv settings are.
        /// </summary>
        public override string ContentType
        {
            get { return Constants.ContentType.CSV; }
        }

        /// <summary>
        /// CSVデータ
        /// </summary>
        public string Content { get; set; }
    }
}
