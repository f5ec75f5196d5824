/*
 * Registers JSON text. The option string may carry BulkInsert, and setting Value stores the text
 * in the model built from the option string and passes that model to ExecuteManager.RegistJson.
 */
using System;
using CaoProv.PELVITIA.IoTPlatform.Models;
using ORiN2.CAO.Provider.Utility;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// $RegistJSONの実装
    /// </summary>
    public class RegistJsonVariable : BaseRegistDataVariable
    {
        #region プロパティ

        public RegistJsonRequestModel RequestModel { get; private set; }

        /// <summary>
        /// HTTPリクエストモデルを作成します。 
        /// </summary>
        protected override RegistDataBaseRequestModel CreateRequestModelFromOptionString(OptionStringParser parser)
        {
            var requestModel = new RegistJsonRequestModel();
            if (parser.ContainsKey(Constants.OptionKey.BulkInsert))
            {
                var bulk = parser[Constants.OptionKey.BulkInsert];
                // An empty BulkInsert value is treated as absent and leaves the property null.
                if (!string.IsNullOrEmpty(bulk)) requestModel.BulkInsert = bulk;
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
                // Convert.ToString turns null into an empty string and a number such as 5 into
                // "5". Null is therefore rejected by the check below, while non-string values are
                // sent as their text.
                var content = Convert.ToString(value);
                if (string.IsNullOrEmpty(content)) throw new InvalidOperationException();

                RequestModel.Content = content;
                Manager.ExecuteManager.RegistJson(RequestModel);
            }
        }

        #endregion
    }
}
