/*
 * Supplies the extension object of the provider, and its variable members are the ones that do the
 * work. get_VariableNames walks the keys of the static CaoManagedProvController.systemVariableMap,
 * which it shares with the robot class, and keeps only entries tagged as belonging to an
 * extension. The variable list therefore follows whatever that controller registered.
 * CreateVariable hands back a fresh CaoManagedProvVariable for each request. The class holds no
 * fields of its own, so both dispose hooks have nothing to release.
 */
using ORiN2.ManagedCaoProvBase;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// エクステンションのプロバイダクラスです
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvExtension : CaoManagedProvExtensionBase
    {
        #region Constructor

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public CaoManagedProvExtension()
        {
        }
        #endregion Constructor

        #region Protected method

        /// <summary>
        /// プロトタイプが定義したメソッドです。
        /// </summary>
        /// <param name="bstrName">コントローラ名。</param>
        /// <param name="bstrOption">オプション。</param>
        /// <param name="parent">親コントローラプロバイダクラスのインスタンス。</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Disposeメソッド内でオブジェクトを破棄するためのデリゲートメソッドです。
        /// </summary>
        /// <remarks>
        /// マネージドオブジェクトを破棄するための実装を記述します。
        /// </remarks>
        protected override void DisposeManagedObjects()
        {
        }

        /// <summary>
        /// Disposeメソッド内でオブジェクトを破棄するためのデリゲートメソッドです。
        /// </summary>
        /// <remarks>
        /// アンマネージド リソースの破棄とNULLの設定を実装します。
        /// 非アンマネージド リソースが参照しているマネージド オブジェクトの明示的なリリース(=NULLを設定)も行います。
        /// </remarks>
        protected override void DisposeUnmanagedObjects()
        {
        }

        #endregion Protected method

        #region Public property

        /// <summary>
        /// プロトタイプが定義したプロパティです。
        /// </summary>
        public override Int32 Attribute
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }
        #endregion Public property

        #region Public method

        /// <summary>
        /// プロトタイプで定義したメソッドです。
        /// </summary>
        /// <param name="bstrCommand">コマンド。</param>
        /// <param name="vntParam">パラメータ。</param>
        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// プロトタイプが定義したプロパティです。
        /// </summary>
        public override string Help
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// プロトタイプが定義したプロパティです。
        /// </summary>
        public override object ID
        {
            get
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
            set
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// プロトタイプが定義したメソッドです。
        /// </summary>
        /// <param name="bstrOption">オプション。</param>
        /// <returns>変数名。</returns>
        public override object get_VariableNames(string bstrOption)
        {
            // Collects matching names in the map's key enumeration order. If no key is tagged for
            // the extension, the list stays empty and an empty array is returned rather than null.
            List<string> names = new List<string>();
            // Reads the shared static map directly, so keys registered for every parent type are
            // visited here and filtered below. Only the keys are used, never the mapped values.
            foreach (SystemVariableInfo variableInfo in CaoManagedProvController.systemVariableMap.Keys)
            {
                // Entries whose ParentObject is Robot or any other type are skipped. For example,
                // keys tagged Extension, Robot, Extension yield a two-name array.
                if (variableInfo.ParentObject == ParentObjectType.Extension)
                {
                    // There is no duplicate check, so two Extension-tagged keys with the same Name
                    // put that name in the result twice.
                    names.Add(variableInfo.Name);
                }
            }
            // A string array is returned through the object return type, so callers must cast it
            // to read the names.
            return names.ToArray(); 
        }

        /// <summary>
        /// 変数のインスタンスを作成します。
        /// </summary>
        /// <param name="name">変数名。</param>
        /// <param name="option">オプション。</param>
        /// <returns>変数のインスタンス。</returns>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            // Neither name nor option reaches the new variable, so each call yields a separate
            // instance with no link to the requested name.
            return new CaoManagedProvVariable();
        }

        #endregion Public method
    }
}
