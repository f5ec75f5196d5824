/*
 * Carries a binary update request whose ContentType is worked out rather than stored: a gz
 * compression setting takes precedence over MimeType, and the payload travels as raw bytes in
 * Content.
 */
using System;

namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// バイナリ更新リクエスト情報
    /// </summary>
    public class UpdateBinRequestModel : UpdateDataBaseRequestModel
    {
        /// <summary>
        /// データ登録時のコンテントタイプ
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// 送信データ内容の圧縮形式
        /// </summary>
        public string Compression { get; set; }

        /// <summary>
        /// Content付加情報（本メソッド独自）
        /// </summary>
        public override string ContentType
        {
            get 
            {
                if (!string.IsNullOrEmpty(Compression))
                {
                    // Compression is lowered before comparing, so "GZ" or "gz" gives
                    // Constants.ContentType.GZ, while any other value such as "zip" falls through
                    // to MimeType.
                    if (Compression.ToLower() == "gz")
                    {
                        return Constants.ContentType.GZ;
                    }
                }
                return MimeType;
            }
        }

        /// <summary>
        /// バイナリ情報
        /// </summary>
        public byte[] Content { get; set; }
    }
}
