using System;

namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// データ登録リクエスト基底クラス
    /// </summary>
    public abstract class RegistDataBaseRequestModel : BaseRequestModel
    {
        /// <summary>
        /// リソースパス
        /// </summary>
        public string ResourcePath { get; set; }

        /// <summary>
        /// データ登録時のタイムスタンプ
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// データを保存するか否か
        /// </summary>
        public bool? Retain { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public abstract string ContentType { get; }
    }

    /// <summary>
    /// JSONデータ登録リクエストモデル
    /// </summary>
    public class RegistJsonRequestModel : RegistDataBaseRequestModel
    {
        /// <summary>
        /// リストタイプのJSON一括登録を行うか否か
        /// </summary>
        public string BulkInsert { get; set; }

        /// <summary>
        /// リクエストコンテンツ
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public override string ContentType
        {
            get { return Constants.ContentType.JSON; }
        }
    }

    /// <summary>
    /// CSVデータ登録リクエストモデル
    /// </summary>
    public class RegistCsvRequestModel : RegistDataBaseRequestModel
    {
        /// <summary>
        /// ボディの取得開始行
        /// </summary>
        public int? BodySkip { get; set; }

        /// <summary>
        /// 数値自動変換
        /// </summary>
        public bool? NumConv { get; set; }

        /// <summary>
        /// リクエストコンテンツ
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public override string ContentType
        {
            get { return Constants.ContentType.CSV; }
        }
    }

    /// <summary>
    /// TXTデータ登録リクエストモデル
    /// </summary>
    public class RegistTxtRequestModel : RegistDataBaseRequestModel
    {
        /// <summary>
        /// リクエストコンテンツ
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// </summary>
        public override string ContentType
        {
            get { return Constants.ContentType.TXT; }
        }
    }

    /// <summary>
    /// バイナリデータ登録リクエストモデル
    /// </summary>
    public class RegistBinRequestModel : RegistDataBaseRequestModel
    {
        /// <summary>
        /// 圧縮形式
        /// 圧縮を行った場合は"gz"。
        /// 圧縮を行わない場合は指定しない。
        /// ※指定したファイル種別の圧縮処理を行い、そのファイルをBINで登録する形になる。
        /// X343_20140101_000000_0.csv.gz
        /// </summary>
        public string Compression { get; set; }

        /// <summary>
        /// 外部媒体メディアタイプ
        /// 圧縮有無に関わらず、登録する外部媒体のメディアタイプを指定する
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// コンテントタイプ
        /// Compressionが有効になっているかどうか
        /// </summary>
        public override string ContentType
        {
            get
            {
                // Only a Compression value of "gz", in any case, switches the type to gzip. Any
                // other value falls through to MimeType.
                if (!string.IsNullOrEmpty(Compression))
                {
                    if (Compression.ToLower() == "gz") return Constants.ContentType.GZ;
                }
                // Without gz compression, the content type is exactly the configured MimeType.
                return MimeType;
            }
        }

        /// <summary>
        /// バイナリ
        /// </summary>
        public byte[] Content { get; set; }
    }
}
