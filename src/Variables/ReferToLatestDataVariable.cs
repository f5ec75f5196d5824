/*
 * Prepares a latest-data lookup when the variable is created and performs it on every read of
 * Value. FinalInitialize builds a ReferToLatestDataRequestModel, lets the parent controller fill
 * its shared settings, then reads the required resource path and the optional extension and select
 * options from the option string. The model is stored in RequestModel only after every check has
 * passed, and reading Value hands it to ExecuteManager.ReferToLatestData and returns that result.
 */
using System;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO.Provider.Utility;
using CaoProv.PELVITIA.IoTPlatform.Models;
using CaoProv.PELVITIA.IoTPlatform.Manager;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// 最新データ参照リクエスト情報作成クラス
    /// </summary>
    public class ReferToLatestDataVariable : CaoManagedProvVariable
    {
        /// <summary>
        /// リクエスト情報
        /// </summary>
        public ReferToLatestDataRequestModel RequestModel { get; private set; }

        #region CaoManagedProvObject(CaoBase)メソッドのオーバーライド
        /// <summary>
        /// オブジェクトの初期実行
        /// </summary>
        /// <param name="bstrName">オブジェクト名</param>
        /// <param name="bstrOption">オプション文字列</param>
        /// <param name="parent">親オブジェクト</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            // The base call runs first, so a name starting with "@" is checked against
            // systemVariableMap before any request is built.
            base.FinalInitialize(bstrName, bstrOption, parent);

            ReferToLatestDataRequestModel model = new ReferToLatestDataRequestModel();
            ((CaoManagedProvController)parent).SetBaseRequestPatam(model);

            OptionStringParser parser = new OptionStringParser(bstrOption);
            string value = parser[Constants.OptionKey.ResourcePath];
            // A null or empty resource path throws ArgumentException; because RequestModel is
            // assigned last, a failed creation leaves no partly filled model on this object.
            if(string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException();
                }
            model.ResourcePath = value;

            //※extensionは省略可能な処理
            if (parser.ContainsKey(Constants.OptionKey.Extension))
            {
                string extensionValue = parser[Constants.OptionKey.Extension];
                // Unlike retain in the registration variables, an empty extension or select value
                // is skipped rather than rejected.
                if (!string.IsNullOrEmpty(extensionValue))
                {
                    model.Extension = extensionValue;
                }
            }

            //※selectは省略可能な処理
            if (parser.ContainsKey(Constants.OptionKey.Select))
            {
                string selectValue = parser[Constants.OptionKey.Select];
                if (!string.IsNullOrEmpty(selectValue))
                {
                    model.Select = selectValue;
                }
            }

            //リクエスト情報の作成時に設定（オプション解析時に必要に部分）
            RequestModel = model;
        }
        #endregion

        #region CaoManagedProvObject(CaoBase)プロパティのオーバーライド

        /// <summary>
        /// (0):値
        /// </summary>
        public override object Value
        {
            // Each read makes a fresh call with the same model, and this property keeps no result
            // between reads.
            get { return ExecuteManager.ReferToLatestData(RequestModel); }
            set { throw new NotImplementedException(); }
        }

        #endregion
    }
}
