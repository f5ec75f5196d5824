using System.Net;

namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// RESTレスポンスモデル
    /// </summary>
    public class FetchResponseModel
    {
        /// <summary>
        /// HTTPステータスコード
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// HTTPヘッダ
        /// </summary>
        public WebHeaderCollection Headers { get; set; }

        /// <summary>
        /// レスポンス本文
        /// </summary>
        public string Content { get; set; }
    }
}
