namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// 過去データ取得リクエストモデル
    /// </summary>
    public class ReferToPastDataRequestModel : ReferToLatestDataRequestModel
    {
       /// <summary>
        /// 取得データのタイムスタンプ
        /// </summary>
        public string Date { get; set; }
    }
}
