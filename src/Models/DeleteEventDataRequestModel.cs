namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// EventData削除リクエスト
    /// </summary>
    public class DeleteEventDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// イベントID
        /// </summary>
        public string EventID { get; set; }
    }
}
