/*
 * Implements the provider's task object on CaoManagedProvTaskBase. Its working logic lists
 * variable names and creates variables. get_VariableNames scans the keys of the static
 * CaoManagedProvController.systemVariableMap and returns the names of entries whose ParentObject
 * is Task. CreateVariable supplies plain CaoManagedProvVariable instances. Both dispose hooks are
 * empty because the class declares no fields of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO.Provider;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// TaskObjectの実装
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CaoManagedProvTask : CaoManagedProvTaskBase
    {
        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CaoManagedProvTask() : base()
        {

        }

        /// <summary>
        /// オブジェクト生成時の初期化を行います。（オブジェクト生成時に、一度だけ実行されます）
        /// </summary>
        /// <param name="bstrName">変数名を指定します。
        /// （例） "$TASK(機能オブジェクト,”DemoTask１”)" に対する name は "DemoTask１"</param>
        /// <param name="bstrOption">オブジェクトオプションを指定します。
        /// （<a href="../../../../../000/000.OverViewProv/002.ObjectOption.htm">ObjectOptionクラス</a>）</param>
        /// <param name="parent">親となるオブジェクトの参照を指定します。</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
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
        /// TaskオブジェクトをDELETEします。<br/>
        /// RESTの仕様では定められていないので、使用しない方がよいかもしれません。
        /// </summary>
        /// <param name="bstrOption">Provider オプション文字列を指定します。
        /// オプションを指定しない場合は、空文字列を指定します。</param>
        public override void Delete(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Providerの拡張機能を呼び出します。
        /// オーバーライドして使用します。
        /// </summary>
        /// <param name="bstrCommand">コマンド情報を指定します。</param>
        /// <param name="vntParam">コマンドに必要な引数を指定してください。
        /// 必要としないときは、null か省略しても構いません。
        /// VT_ARRAYが指定される場合は、VT_VARIANT型のみ可です。</param>
        /// <returns>成功時：コマンド文字列に対する戻り値。失敗時：null。</returns>
        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// タスクが関連づけられているファイル名を表わす値を取得します。
        /// </summary>
        public override string FileName
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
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
        /// タスクを実行します。
        /// </summary>
        /// <param name="lMode">RUN、または DEBUG を指定します。
        /// <list type="table">
        /// <item>MODE_RUN_START（通常実行）、</item>
        /// <item>MODE_RUN_STEP_INTO（１行実行し、内部に処理が移行します）、</item>
        /// <item>MODE_RUN_STEP_OVER（１行実行し、内部に処理が移行しません）、</item>
        /// <item>MODE_RUN_STEP_OUT（取り合えず現在の処理まで実行し、コールされた関数から抜けます）、</item>
        /// <item>MODE_RUN_XXX（実行再開）</item>
        /// </list>
        /// </param>
        /// <param name="bstrOption">Provider オプション文字列を指定します。
        /// オプションを指定しない場合は、空文字列を指定します。</param>
        public override void Start(int lMode, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// タスクを中断します。
        /// </summary>
        /// <param name="lMode">RUN、または DEBUG を指定します。
        /// <list type="table">
        /// <item>MODE_RUN_START（通常実行）</item>
        /// <item>MODE_RUN_XXX（実行再開）</item>
        /// </list>
        /// </param>
        /// <param name="bstrOption">Provider オプション文字列を指定します。
        /// オプションを指定しない場合は、空文字列を指定します。</param>
        public override void Stop(int lMode, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion

        #region メソッド


        /// <summary>
        /// 指定された名前の変数オブジェクトからなる配列を返します。Variables会話変数名称一覧の配列を取得出来ます。
        /// </summary>
        /// <param name="bstrOption">変数オブジェクトオプションを指定します。</param>
        /// <returns>指定された条件を満たすすべての変数オブジェクトのコレクションを返します。</returns>
        public override object get_VariableNames(string bstrOption)
        {
            // The list is built fresh on every call, so callers get an independent array.
            // bstrOption has no effect on the result.
            List<string> list = new List<string>();
            // Names come out in the enumeration order of the map's keys. An empty array, not null,
            // is returned when no key belongs to Task.
            foreach (SystemVariableInfo target in CaoManagedProvController.systemVariableMap.Keys)
            {
                // This is the same filter as the file object's listing but uses
                // ParentObjectType.Task. For keys (Task,"X") and (File,"Y") it returns ["X"], and
                // a name registered under both parents shows up in each parent's list.
                if (target.ParentObject == ParentObjectType.Task)
                {
                    list.Add(target.Name);
                }
            }
            // The string[] is returned boxed as object to fit the base signature.
            return list.ToArray();
        }

        /// <summary>
        /// CaoManagedProvVariableBaseクラスを継承し、CaoManagedProvVariableBaseの継承クラスオブジェクトを新規作成し返します。
        /// </summary>
        /// <param name="name">変数名を指定します。</param>
        /// <param name="option">オブジェクトオプションを指定します。</param>
        /// <returns>オブジェクトを返します。</returns>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            // The name and option arguments are ignored, and every call returns a new base
            // CaoManagedProvVariable.
            return new CaoManagedProvVariable();
        }

        #endregion
    }
}
