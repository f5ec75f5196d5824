/*
 * Implements the provider's file object on top of CaoManagedProvFileBase. Its working logic lists
 * variable names and creates child objects. get_VariableNames reads the keys of
 * CaoManagedProvController.systemVariableMap, a static map reached through the class name, and
 * keeps those whose ParentObject is File. The factory overrides CreateFile and CreateVariable
 * return fresh CaoManagedProvFile and CaoManagedProvVariable instances. Both dispose hooks are
 * empty because the class declares no fields to release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO.Provider;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// FileObjectの実装
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CaoManagedProvFile : CaoManagedProvFileBase
    {
        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CaoManagedProvFile(): base()
        {
        }

        /// <summary>
        /// オブジェクト生成時の初期化を行います。（オブジェクト生成時に、一度だけ実行されます）
        /// </summary>
        /// <param name="bstrName">変数名を指定します。
        /// （例） "$FILE(機能オブジェクト,”IO.txt”)" に対する name は "IO.txt"</param>
        /// <param name="bstrOption">オブジェクトオプションを指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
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
        /// ファイルをコピーします。
        /// </summary>
        /// <param name="bstrName">コピー先の名前を指定します。</param>
        /// <param name="bstrOption">コピーする際のオプションを指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        public override void Copy(string bstrName, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// ファイルが作成された日時を表わす値を取得します。
        /// </summary>
        public override object DateCreated
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// ファイルに最後にアクセスした日時を表わす値を取得します。
        /// </summary>
        public override object DateLastAccessed
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// ファイルが最後に変更された日時を表わす値を取得します。
        /// </summary>
        public override object DateLastModified
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Fileオブジェクトを削除します。
        /// </summary>
        /// <param name="bstrOption">指定したオブジェクトを削除する際の条件を指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        public override void Delete(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// 初期化された拡張子のオブジェクトにある機能を実行するメソッドです(オーバーライドして使用する)。 
        /// </summary>
        /// <param name="bstrCommand">コマンド文字列を指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        /// <param name="vntParam">コマンドに必要な引数を指定してください。必要としないときは省略しても構いません。
        /// また、VT_ARRAYが指定される場合はVT_VARIANT型のみ可です。</param>
        /// <returns>成功時にコマンド文字列に対する戻り値を返してください。失敗時はnullを返してください。</returns>
        protected override object FinalExecute(string bstrCommand, object vntParam)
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
        /// ファイルを移動します。
        /// </summary>
        /// <param name="bstrName">移動先の名前を指定します。</param>
        /// <param name="bstrOption">移動するオブジェクト属性を指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        public override void Move(string bstrName, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Fileの絶対パスを表わす値を取得します。
        /// </summary>
        public override string Path
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// 指定されたコマンドを実行します。
        /// </summary>
        /// <param name="bstrOption">実行するコマンド情報及びオプション情報を指定してください。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        /// <returns>コマンド実行の結果を文字列で返します。</returns>
        public override string Run(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// 現在のファイルサイズを表わす値を取得します。
        /// </summary>
        public override int Size
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// 現在の型を表す値を取得します。
        /// </summary>
        public override string Type
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// オブジェクトの内容を取得または設定します。
        /// </summary>
        public override object Value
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
        /// 指定された名前のオブジェクトからなる配列を返します。
        /// </summary>
        /// <param name="bstrOption">オブジェクトオプションを指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        /// <returns>指定された条件を満たすすべてのオブジェクトのコレクションを返します。</returns>
        public override object get_FileNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// 指定された名前の変数オブジェクトからなる配列を返します。Variables会話変数名称一覧の配列を取得出来ます。
        /// </summary>
        /// <param name="bstrOption">変数オブジェクトオプションを指定します。
        /// （<a href="../../../../003.FileObjectOption.htm">FileObjectで使用するオブジェクトオプション一覧に戻る</a>）</param>
        /// <returns>指定された条件を満たすすべての変数オブジェクトのコレクションを返します。</returns>
        public override object get_VariableNames(string bstrOption)
        {
            // A new list is built on every call, so the returned array is a snapshot that the
            // caller may change without touching the shared map. The bstrOption argument is not
            // consulted.
            List<string> list = new List<string>();
            // Names follow the key order of systemVariableMap. When no key has a File parent, the
            // result is an empty array, not null.
            foreach(SystemVariableInfo target in CaoManagedProvController.systemVariableMap.Keys){
                // Only the parent kind filters here, so names registered for Controller, Task,
                // Robot or Extension are skipped. SystemVariableInfo equality ignores case, so if
                // the map relies on it, it cannot hold two File keys that differ only in case.
                if(target.ParentObject == ParentObjectType.File){
                    list.Add(target.Name);
                }
            }
            // The result is a string[] boxed as object. For example, keys (File,"A"), (Task,"B"),
            // (File,"C") enumerated in that order yield ["A","C"].
            return list.ToArray();
        }

        /// <summary>
        /// CaoManagedProvFileBaseクラスを継承し、CaoManagedProvBaseの継承クラスオブジェクトを新規作成し返します。
        /// </summary>
        /// <param name="name">変数名を指定します。</param>
        /// <param name="option">オブジェクトオプションを指定します。</param>
        /// <returns>オブジェクトを返します。</returns>
        protected override CaoManagedProvFileBase CreateFile(string name, string option)
        {
            // The name and option arguments are ignored, so every request yields a plain new
            // CaoManagedProvFile whatever the name.
            return new CaoManagedProvFile();
        }

        /// <summary>
        /// CaoManagedProvVariableBaseクラスを継承し、CaoManagedProvVariableBaseの継承クラスオブジェクトを新規作成し返します。
        /// </summary>
        /// <param name="name">変数名を指定します。</param>
        /// <param name="option">オブジェクトオプションを指定します。</param>
        /// <returns>オブジェクトを返します。</returns>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            // This also ignores name and option and always returns a base CaoManagedProvVariable,
            // never one of the specialised subclasses such as RegistJsonVariable.
            return new CaoManagedProvVariable();
        }

        #endregion
    }
}
