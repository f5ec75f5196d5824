/*
 * Defines the provider's command object as a subclass of CaoManagedProvCommandBase, overriding its
 * lifecycle hooks, its properties and Execute. FinalInitialize, DisposeManagedObjects and
 * DisposeUnmanagedObjects have empty bodies because the class declares no fields of its own to set
 * up or release. The class is marked Serializable and is kept out of COM type exposure through
 * ComVisible(false).
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.CAO.Provider;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// CommandObjectの実装
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CaoManagedProvCommand : CaoManagedProvCommandBase
    {
        #region コンストラクタ・デストラクタ

        /// <summary>
        /// オブジェクト生成時の初期化を行います。（オブジェクト生成時に、一度だけ実行されます）
        /// </summary>
        /// <param name="bstrName">変数名を指定します。
        /// </param>
        /// <param name="bstrOption">オブジェクトオプションを指定します。
        /// </param>
        /// <param name="parent">親となるオブジェクトの参照を指定します。</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        /// <summary>
        /// 管理対象のメモリオブジェクトを解放するのに必要なコードを解放します。
        /// </summary>
        protected override void DisposeManagedObjects()
        {
        }

        /// <summary>
        /// 管理リソースを解放するコードを実装します。
        /// </summary>
        protected override void DisposeUnmanagedObjects()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 属性を表わす値を取得します。
        /// </summary>
        public override int Attribute
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// コマンドをキャンセルします。
        /// </summary>
        public override void Cancel()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }


        /// <summary>
        /// オブジェクトオプションを取得し、バグレポート等で使用する固有文字列を返します。
        /// </summary>
        public override string Help
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// 変数の識別子として使用できる一意のIDを取得または設定します。 
        /// </summary>
        public override object ID
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
            set { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// パラメータを格納するオブジェクトを返します。
        /// </summary>
        public override object Parameters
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
        /// Commandオブジェクトのステータスを表わす値を返します。 
        /// </summary>
        public override int State
        {
            get
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Commandオブジェクトのタイムアウト値を表わす値を取得または設定します。
        /// </summary>
        public override int Timeout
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

        #endregion

        #region メソッド

        /// <summary>
        /// コマンドを実行します。
        /// </summary>
        /// <param name="lOption">コマンドを実行する際のオプション(実行方法)を指定します。</param>
        /// <returns>コマンドの実行結果をオブジェクト型で返します。</returns>
        public override object Execute(int lOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion
    }
}
