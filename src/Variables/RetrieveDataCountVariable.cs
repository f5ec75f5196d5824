/*
 * Reads a data count. FinalInitialize builds the request from the option string, and each read of
 * Value sends it through ExecuteManager.RetrieveDataCount and returns the result.
 */
using System;
using CaoProv.PELVITIA.IoTPlatform.Models;
using CaoProv.PELVITIA.IoTPlatform.Manager;
using ORiN2.CAO.Provider.Utility;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.PELVITIA.IoTPlatform.Variables
{
    /// <summary>
    /// $RetrieveDataCountの実装
    /// </summary>
    public class RetrieveDataCountVariable : CaoManagedProvVariable
    {
        #region プロパティ

        public RetrieveDataCountRequestModel RequestModel { get; private set; }

        #endregion

        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            base.FinalInitialize(bstrName, bstrOption, parent);

            // The parent must be a CaoManagedProvController, or the cast on the next line throws
            // InvalidCastException.
            var requestModel = new RetrieveDataCountRequestModel();
            ((CaoManagedProvController)parent).SetBaseRequestPatam(requestModel);
            var parser = new OptionStringParser(bstrOption);
            var resourcePath = parser[Constants.OptionKey.ResourcePath];
            // ResourcePath is required; without it ArgumentException is thrown and RequestModel
            // stays null.
            if (string.IsNullOrEmpty(resourcePath)) throw new ArgumentException();
            requestModel.ResourcePath = resourcePath;
            if (parser.ContainsKey(Constants.OptionKey.Filter))
            {
                var filter = parser[Constants.OptionKey.Filter];
                // An empty Filter counts as no filter.
                if (!string.IsNullOrEmpty(filter)) requestModel.Filter = filter;
            }
            
            RequestModel = requestModel;
        }

        public override object Value
        {
            get
            {
                // The count is queried afresh on every read, and nothing is cached.
                return ExecuteManager.RetrieveDataCount(RequestModel);
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
