using System.Collections.Specialized;

namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// CallWebAPI用リクエスト情報
    /// </summary>
    public class FetchRequestModel : BaseRequestModel
    {
        /// <summary>
        /// メソッド(GETのみ)
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 追加パス
        /// </summary>
        public string AdditionalPath { get; set; }

        /// <summary>
        /// 検索オプション(キー値ペアのリスト形式,同一キー対応)
        /// </summary>
        public NameValueCollection Query { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// 送付バイナリ情報
        /// </summary>
        public byte[] Content { get; set; }
    }
}
