/*
 * Registers text data. Its model needs no extra options, and setting Value forwards the text
 * through ExecuteManager.RegistTxt.
 */
using System;
using CaoProv.PELVITIA.IoTPlatform.Models;
using ORiN2.CAO.Provider.Utility;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// $RegistTXTの実装
    /// </summary>
    public class RegistTxtVariable : BaseRegistDataVariable
    {
        #region プロパティ

        public RegistTxtRequestModel RequestModel { get; private set; }

        /// <summary>
        /// HTTPリクエストモデルを作成します。
        /// </summary>
        protected override RegistDataBaseRequestModel CreateRequestModelFromOptionString(OptionStringParser parser)
        {
            var requestModel = new RegistTxtRequestModel();
            // The model is kept so the Value setter can reuse it; setting Value before this runs
            // finds RequestModel null.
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
                // Null becomes an empty string and is rejected, while other values are sent in
                // their text form.
                var content = Convert.ToString(value);
                if (string.IsNullOrEmpty(content)) throw new InvalidOperationException();
                RequestModel.Content = content;
                Manager.ExecuteManager.RegistTxt(RequestModel);
            }
        }

        #endregion
    }
}
