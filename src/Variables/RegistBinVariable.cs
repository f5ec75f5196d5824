/*
 * Registers binary data. The option string supplies the media type and an optional compression,
 * and assigning a byte array to Value sends it through ExecuteManager.RegistBin.
 */
using System;
using CaoProv.PELVITIA.IoTPlatform.Models;
using ORiN2.CAO.Provider.Utility;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// $RegistBINの実装
    /// </summary>
    public class RegistBinVariable : BaseRegistDataVariable
    {
        #region プロパティ

        public RegistBinRequestModel RequestModel { get; private set; }

        /// <summary>
        /// HTTPリクエストモデルを作成します。
        /// </summary>
        protected override RegistDataBaseRequestModel CreateRequestModelFromOptionString(OptionStringParser parser)
        {
            var requestModel = new RegistBinRequestModel();
            var mimeType = parser[Constants.OptionKey.MimeType];
            // MimeType is required, and an absent or empty value stops model creation with
            // ArgumentException.
            if (string.IsNullOrEmpty(mimeType)) throw new ArgumentException();
            requestModel.MimeType = mimeType;
            if (parser.ContainsKey(Constants.OptionKey.Compression))
            {
                var compression = parser[Constants.OptionKey.Compression];
                // An empty Compression is left unset. Only "gz", in any case, switches ContentType
                // to application/gzip; otherwise MimeType is used, so Compression "zip" with
                // image/png still sends image/png.
                if (!string.IsNullOrEmpty(compression)) requestModel.Compression = compression;
            }
            RequestModel = requestModel;
            return requestModel;
        }

        public override object Value
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                if (value == null) throw new InvalidOperationException();
                // Values other than byte[] fail this cast, and an empty array is rejected on the
                // next line.
                var content = (byte[])value;
                if (content.Length == 0) throw new InvalidOperationException();

                RequestModel.Content = content;
                Manager.ExecuteManager.RegistBin(RequestModel);
            }
        }

        #endregion
    }
}
