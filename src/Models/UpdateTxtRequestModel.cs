/*
 * Holds a text update request whose ContentType is fixed to Constants.ContentType.TXT and cannot
 * be set, with the text carried as a string in Content.
 */
namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// テキスト更新リクエスト情報
    /// </summary>
    public class UpdateTxtRequestModel : UpdateDataBaseRequestModel
    {
        public override string ContentType
        {
            get { return Constants.ContentType.TXT; }
        }

        /// <summary>
        /// テキストデータ
        /// </summary>
        public string Content { get; set; }
    }
}
