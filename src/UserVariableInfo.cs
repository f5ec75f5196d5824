/*
 * Keys a user variable by parent kind and name under the same rules as SystemVariableInfo. Equals,
 * GetHashCode and CompareTo upper-case Name, so names differing only in case form one key, and
 * ordering runs by ParentObjectType value before name. For example, (Controller,"z") sorts before
 * (Task,"a") because Controller is 0 and Task is 1. A null Name makes these members throw.
 */
using System;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// ユーザ変数情報
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UserVariableInfo : IComparable<UserVariableInfo>
    {
        #region 変数宣言

        /// <summary>
        /// 変数名
        /// </summary>
        private string _name;

        /// <summary>
        /// 親オブジェクト
        /// </summary>
        private ParentObjectType _parentObject;

        #endregion

        /// <summary>
        /// 親オブジェクト
        /// </summary>
        public ParentObjectType ParentObject
        {
            get { return _parentObject; }
        }

        /// <summary>
        /// 変数名
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        public UserVariableInfo(ParentObjectType parent, string name)
        {
            _parentObject = parent;
            _name = name;
        }

        public override bool Equals(object obj)
        {
            var test = obj as UserVariableInfo;
            if (test == null) return false;
            return (ParentObject == test.ParentObject) && (Name.ToUpper() == test.Name.ToUpper());
        }

        public override int GetHashCode()
        {
            return string.Format("{0}\t{1}", ParentObject, Name.ToUpper()).GetHashCode();
        }

        /// <summary>
        /// A null other throws here rather than sorting first.
        /// </summary>
        public int CompareTo(UserVariableInfo other)
        {
            int ret = this.ParentObject.CompareTo(other.ParentObject);
            if (ret == 0)
            {
                ret = this.Name.ToUpper().CompareTo(other.Name.ToUpper());
            }
            return ret;
        }
    }
}
