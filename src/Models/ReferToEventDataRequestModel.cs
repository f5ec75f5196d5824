namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// イベント参照リクエスト情報
    /// </summary>
    public class ReferToEventDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// イベントID
        /// </summary>
        public string EventID { get; set; }

        /// <summary>
        /// フィルタ値
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// データ件数
        /// </summary>
        public int? Top { get; set; }

        /// <summary>
        /// スキップ件数
        /// </summary>
        public int? Skip { get; set; }
    }
}
