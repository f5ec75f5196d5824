/*
 * Registers CSV text. Creation parses the CSV-specific bodySkip and numConv options into a
 * RegistCsvRequestModel, which the base class then completes with the shared request settings and
 * the common registration options. Each write to Value puts the text into that same model and
 * sends it through ExecuteManager.RegistCsv, so successive writes reuse and overwrite one model.
 */
using System;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO.Provider.Utility;
using CaoProv.PELVITIA.IoTPlatform.Manager;
using CaoProv.PELVITIA.IoTPlatform.Models;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// CSV登録リクエスト情報
    /// </summary>
    public class RegistCsvVariable : BaseRegistDataVariable
    {
        /// <summary>
        /// Assigned inside CreateRequestModelFromOptionString, so it already refers to the model
        /// before the base class fills in the remaining fields on that same object.
        /// </summary>
        public RegistCsvRequestModel RequestModel { get; private set; }

        /// <summary>
        /// CSV登録リクエスト情報の作成に必要な情報をOptionStringから読み出す
        /// </summary>
        /// <param name="parser">OptionStringのパーサ</param>
        /// <returns>作成したCSV登録リクエスト情報</returns>
        protected override RegistDataBaseRequestModel CreateRequestModelFromOptionString(OptionStringParser parser)
        {
            RegistCsvRequestModel model = new RegistCsvRequestModel();

            //※bodySkipは省略可能な処理
            if (parser.ContainsKey(Constants.OptionKey.BodySkip))
            {
                string bodySkipValue = parser[Constants.OptionKey.BodySkip];
                int bodySkip;
                // bodySkip has to be a positive integer: "3" is accepted, while "0", "-1", "abc"
                // or an empty value throw ArgumentException.
                if (string.IsNullOrEmpty(bodySkipValue) || !(int.TryParse(bodySkipValue, out bodySkip)) || bodySkip <= 0 )
                {
                    throw new ArgumentException();
                }
                model.BodySkip = bodySkip;
            }

            //※numConvは省略可能な処理
            if (parser.ContainsKey(Constants.OptionKey.NumConv))
            {
                string numConvValue = parser[Constants.OptionKey.NumConv];
                bool numConv;
                // numConv follows the same bool.TryParse rule as retain, so "TRUE" works and "1"
                // throws.
                if (string.IsNullOrEmpty(numConvValue) || !(bool.TryParse(numConvValue, out numConv)))
                {
                    throw new ArgumentException();
                }
                model.NumConv = numConv;
            }

            //リクエスト情報の作成時に設定（オプション解析時に必要に部分）
            this.RequestModel = model;

            return model;
        }

        #region CaoManagedProvObject(CaoBase)プロパティのオーバーライド

        /// <summary>
        /// (0):値
        /// </summary>
        public override object Value
        {
            set
            {
                // Convert.ToString turns a null value into an empty string, so both null and ""
                // throw InvalidOperationException before anything is sent, and the model keeps its
                // previous Content.
                string message = Convert.ToString(value);
                if (string.IsNullOrEmpty(message))
                {
                    throw new InvalidOperationException();
                }
                RequestModel.Content = message;
                ExecuteManager.RegistCsv(RequestModel);
            }
            get { throw new NotImplementedException();}
        }

        #endregion
    }
}
