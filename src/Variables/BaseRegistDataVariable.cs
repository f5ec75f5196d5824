/*
 * Builds a registration request from the option string when the variable is created.
 * FinalInitialize first runs the base validation, then asks the subclass for a model through
 * CreateRequestModelFromOptionString, lets the parent controller fill the shared request settings
 * with SetBaseRequestPatam, and finally applies the resource path, date and retain options common
 * to every registration request. This class keeps no reference to the model, so a subclass has to
 * hold on to it if it needs it later.
 */
using System;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO.Provider.Utility;
using CaoProv.PELVITIA.IoTPlatform.Models;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// 登録系リクエスト情報作成の基底クラス
    /// </summary>
    public abstract class BaseRegistDataVariable : CaoManagedProvVariable
    {
        /// <summary>
        /// 登録系リクエスト情報の作成に必要な情報をOptionStringから読み出す
        /// </summary>
        /// <param name="parser">OptionStringのパーサ</param>
        /// <returns>作成した登録系リクエスト情報</returns>
        protected abstract RegistDataBaseRequestModel CreateRequestModelFromOptionString(OptionStringParser parser);

        /// <summary>
        /// 登録系リクエスト情報の設定（基底クラス）
        /// </summary>
        /// <param name="parser">OptionString情報のパーサ</param>
        /// <param name="model">設定対象の登録系リクエスト情報</param>
        private void SetBaseRegistParam(OptionStringParser parser, RegistDataBaseRequestModel model)
        {
            // ResourcePath is required: a null or empty value throws ArgumentException and the
            // variable is not created.
            string value = parser[Constants.OptionKey.ResourcePath];
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException();
            }
            model.ResourcePath = value;

            //※dateは省略可能な処理
            if (parser.ContainsKey(Constants.OptionKey.Date))
            {
                string dateValue = parser[Constants.OptionKey.Date];
                if (!string.IsNullOrEmpty(dateValue))
                {
                    model.Date = dateValue;
                }
            }

            //※retainは省略可能な処理
            if (parser.ContainsKey(Constants.OptionKey.Retain))
            {
                string retainValue = parser[Constants.OptionKey.Retain];
                bool retain;
                // retain has to parse with bool.TryParse, so "true" or "False" are accepted while
                // "1", "yes" or an empty value given with the key throw ArgumentException.
                if (string.IsNullOrEmpty(retainValue) || !(bool.TryParse(retainValue, out retain)))
                {
                    throw new ArgumentException();
                }
                model.Retain = retain;
            }
        }

        #region CaoManagedProvObject(CaoBase)メソッドのオーバーライド
        /// <summary>
        /// オブジェクトの初期実行
        /// </summary>
        /// <param name="bstrName">オブジェクト名</param>
        /// <param name="bstrOption">オプション文字列</param>
        /// <param name="parent">親オブジェクト</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            // Calling the base first means names starting with "@" are validated before any option
            // is parsed.
            base.FinalInitialize(bstrName, bstrOption, parent);

            // The parent is cast to CaoManagedProvController, so this variable can only be created
            // directly under a controller.
            OptionStringParser parser = new OptionStringParser(bstrOption);
            //継承先ごとに異なる情報
            RegistDataBaseRequestModel model = CreateRequestModelFromOptionString(parser);
            //どの登録系リクエスト情報でも必要な情報
            ((CaoManagedProvController)parent).SetBaseRequestPatam(model);
            SetBaseRegistParam(parser, model);
        }
        #endregion
    }
}
