/*
 * Implements a CAO variable object whose name decides its kind: a name starting with "@" is
 * handled as a system variable, and any other name as a user variable. Both kinds are identified
 * by a key built from the parent object's type and the variable's name, and that key must be
 * present in the static maps on CaoManagedProvController (systemVariableMap or userVariableMap)
 * that all variables share. FinalInitialize checks system names when the object is created, while
 * user names are checked only when Value is read or written. Value routes each read or write to
 * one of four private handlers, each of which first does that map lookup and then switches on the
 * parent type.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.PELVITIA.IoTPlatform
{
	/// <summary>
	/// The class is serializable and hidden from COM; the variable classes under Variables derive
	/// from it and reach FinalInitialize through their base calls.
	/// </summary>
	[Serializable()]
	[ComVisible(false)]
	public class CaoManagedProvVariable : CaoManagedProvVariableBase
	{
		#region CaoManagedProvObject(CaoBase)メソッドのオーバーライド
		/// <summary>
		/// オブジェクトの初期実行
		/// </summary>
		/// <param name="bstrName">オブジェクト名</param>
		/// <param name="bstrOption">オプション文字列</param>
		/// <param name="parent">親オブジェクト</param>
		protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
		{
            // Only names beginning with "@" are checked here; for example "@VAR" under a Robot
            // parent becomes the key (Robot, "@VAR") and must already be in systemVariableMap,
            // while a name such as "X" passes creation with no lookup at all.
            if (Name.StartsWith("@"))
            {//システム変数の場合
                // GetObjectType throws InvalidOperationException for a parent of any other class,
                // so a system variable under an unexpected parent fails at creation.
                SystemVariableInfo key = new SystemVariableInfo(GetObjectType(), Name);
                if (!CaoManagedProvController.systemVariableMap.ContainsKey(key))
                {
                    // An unregistered system name stops creation with NotImplementedException, the
                    // same exception type GetSystemVariableInfo raises on later access.
                    throw new NotImplementedException("The method or operation is not implemented."); //存在しない変数名
                }
            }
		}

		/// <summary>
		/// Dispose時の処理（マネージオブジェクトの破棄）
		/// </summary>
		protected override void DisposeManagedObjects()
		{
		}

		/// <summary>
		/// Dispose時の処理（アンマネージオブジェクトの破棄]）
		/// </summary>
		protected override void DisposeUnmanagedObjects()
		{
		}

        #endregion

        #region CaoManagedProvObject(CaoBase)プロパティのオーバーライド
        /// <summary>
        /// プロパティ(255)：属性
        /// 「0」固定
        /// </summary>
        public override int Attribute 
        {
            // Reading Attribute gives 0 for every variable, whatever its name or parent.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// プロパティ(6)：ヘルプ情報
        /// 編集不可 : CAO_ERR_PROP_NOT_AVAILABLE
        /// </summary>
        public override string Help
        {
            // Reading Help never fails; it gives an empty string for every variable.
            get 
            {
                return "";
            }
        }

        /// <summary>
        /// プロパティ(6)：マイクロ秒を含む日時
        /// 編集不可 : CAO_ERR_PROP_NOT_AVAILABLE
        /// </summary>
        public override int Microsecond
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// プロパティ(0)：値
        /// </summary>
        public override object Value
        {
            // Writes use the same "@" prefix test as reads, so a given name is handled as the same
            // kind in both directions, and the written value is passed on unchanged.
            set 
			{
                if (Name.StartsWith("@"))
                {//システム変数の場合
                    PutSystemVariableValue(value);
                }
                else
                {//ユーザ変数の場合
                    PutUserVariableValue(value);
                }
			}
            // Reads choose the system or user handler by the prefix test and collect the handler's
            // result in value.
            get 
			{
                object value = null;
                if (Name.StartsWith("@"))
                {//システム変数の場合
                    value = GetSystemVariableValue();
                }
                else
                {//ユーザ変数の場合
                    value = GetUserVariableValue();
                }
                // Whatever the handler returns goes through
                // ManagedCaoProvUtility.ConvertDecimalToCy before it leaves the property.
                return ManagedCaoProvUtility.ConvertDecimalToCy(value);
            }
        }
        #endregion

        #region CaoManagedProvVariable メソッド
        /// <summary>
        /// オブジェクトに対応するタイプを取得
        /// </summary>
        /// <returns></returns>
        private ParentObjectType GetObjectType()
        {
            // Maps the parent's runtime class to ParentObjectType by testing Controller, Task,
            // Robot, Extension and File in that order; the first test that matches decides the
            // result.
            if (Parent is CaoManagedProvController)
            {
                return ParentObjectType.Controller;
            }
            else if (Parent is CaoManagedProvTask)
            {
                return ParentObjectType.Task;
            }
            else if (Parent is CaoManagedProvRobot)
            {
                return ParentObjectType.Robot;
            }
            else if (Parent is CaoManagedProvExtension)
            {
                return ParentObjectType.Extension;
            }
            else if (Parent is CaoManagedProvFile)
            {
                return ParentObjectType.File;
            }
            else
            {
                // Any other parent, including a null Parent since an is test on null is false,
                // ends in InvalidOperationException; both key builders below rely on this.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// 有効なシステム変数名であることを確認
        /// </summary>
        /// <returns></returns>
        private SystemVariableInfo GetSystemVariableInfo()
        {
            // The key pairs the parent type with Name as given, so the same name under a Task and
            // under a Robot are separate entries in the map.
            SystemVariableInfo key = new SystemVariableInfo(GetObjectType(), Name);
            if (!CaoManagedProvController.systemVariableMap.ContainsKey(key))
            {
                // A name not registered for this parent type throws here, so every system read or
                // write stops before reaching its switch.
                throw new NotImplementedException(); //管理していない変数名
            }
            return key;
        }

        /// <summary>
        /// 有効なユーザ変数名であることを確認
        /// </summary>
        /// <returns></returns>
        private UserVariableInfo GetUserVariableInfo()
        {
            // Same check as GetSystemVariableInfo but against userVariableMap with a
            // UserVariableInfo key; this is the first place a user variable name is validated at
            // all.
            UserVariableInfo key = new UserVariableInfo(GetObjectType(), Name);
            if (!CaoManagedProvController.userVariableMap.ContainsKey(key))
            {
                throw new NotImplementedException(); //管理していない変数名
            }
            return key;
        }

        /// <summary>
        /// システム変数の値を取得
        /// </summary>
        /// <returns></returns>
        private object GetSystemVariableValue()
        {
            // Validation runs first, so an unregistered name throws from GetSystemVariableInfo
            // before the parent-type switch is reached.
            SystemVariableInfo key = GetSystemVariableInfo();

            string name = key.Name.ToUpper();
            bool throwNotImplemented = false;
            object value = null; //戻り値の型によっては適当な値を返すように

            // The switch decides by the key's parent type; every listed case and the default set
            // throwNotImplemented, so once the switch finishes the call ends in
            // NotImplementedException instead of returning value.
            switch (key.ParentObject) {
                case ParentObjectType.Controller:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    throwNotImplemented = true;
                    break;

                // ここから unsupported
                default:
                    throwNotImplemented = true;
                    break;
            }

            if(throwNotImplemented){
                throw new NotImplementedException();
            }
            return value;
        }

        /// <summary>
        /// ユーザ変数の値を取得
        /// </summary>
        /// <returns></returns>
        private object GetUserVariableValue()
        {
            // User reads follow the same pattern: GetUserVariableInfo validates the name against
            // userVariableMap, then the parent-type switch sets the flag that is checked
            // afterwards.
            UserVariableInfo key = GetUserVariableInfo();

            string name = key.Name.ToUpper();
            bool throwNotImplemented = false;
            object value = null; //戻り値の型によっては適当な値を返すように

            // As in GetSystemVariableValue, every case and the default set the flag, so a
            // registered user name also ends in NotImplementedException.
            switch (key.ParentObject)
            {
                case ParentObjectType.Controller:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    throwNotImplemented = true;
                    break;

                // ここから unsupported
                default:
                    throwNotImplemented = true;
                    break;
            }

            if (throwNotImplemented)
            {
                throw new NotImplementedException();
            }
            return value;
        }

        /// <summary>
        /// システム変数の値を設定
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private void PutSystemVariableValue(object value)
        {
            // The name is validated before value is looked at, so an unregistered name fails even
            // when value is null; no branch of the switch reads value.
            SystemVariableInfo key = GetSystemVariableInfo();

            string name = key.Name.ToUpper();
            bool throwNotImplemented = false;

            // Every case and the default set the flag, so a write that passes validation still
            // ends in NotImplementedException below.
            switch (key.ParentObject)
            {
                case ParentObjectType.Controller:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    throwNotImplemented = true;
                    break;
                
                // ここから unsupported
                default:
                    throwNotImplemented = true;
                    break;
            }

            if (throwNotImplemented)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// ユーザ変数の値を設定
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private void PutUserVariableValue(object value)
        {
            // User writes validate against userVariableMap first, then follow the same flag
            // pattern as PutSystemVariableValue, with value unread in every branch.
            UserVariableInfo key = GetUserVariableInfo();

            string name = key.Name.ToUpper();
            bool throwNotImplemented = false;

            switch (key.ParentObject)
            {
                case ParentObjectType.Controller:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Extension:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.File:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Robot:
                    throwNotImplemented = true;
                    break;
                case ParentObjectType.Task:
                    throwNotImplemented = true;
                    break;

                // ここから unsupported
                default:
                    throwNotImplemented = true;
                    break;
            }

            if (throwNotImplemented)
            {
                throw new NotImplementedException();
            }
        }
        #endregion
    }
}
