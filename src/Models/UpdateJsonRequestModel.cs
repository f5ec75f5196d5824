/*
 * Holds a JSON update request whose ContentType is fixed to Constants.ContentType.JSON and cannot
 * be set, with the JSON text carried as a string in Content.
 */
namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// JSON更新リクエスト情報
    /// </summary>
    public class UpdateJsonRequestModel : UpdateDataBaseRequestModel
    {
        public override string ContentType
        {
            get { return Constants.ContentType.JSON; }
        }

        /// <summary>
        /// JSONデータ
        /// </summary>
        public string Content { get; set; }
    }
}
