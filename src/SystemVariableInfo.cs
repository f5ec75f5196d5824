/*
 * Identifies a system variable by parent kind and name, comparing names without regard to case.
 * Equals, GetHashCode and CompareTo all upper-case Name, so (Task,"abc") and (Task,"ABC") are
 * equal, hash alike and compare as 0. CompareTo orders first by the numeric ParentObjectType
 * value, then by the upper-cased name. Name must not be null, since each of these members calls
 * ToUpper on it.
 */
using System;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// システム変数情報
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SystemVariableInfo : IComparable<SystemVariableInfo>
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
        
        public SystemVariableInfo(ParentObjectType parent, string name)
        {
            _parentObject = parent;
            _name = name;
        }

        public override bool Equals(object obj)
        {
            var test = obj as SystemVariableInfo;
            if (test == null) return false;
            return (ParentObject == test.ParentObject) && (Name.ToUpper() == test.Name.ToUpper());
        }

        public override int GetHashCode()
        {
            // The hash comes from the formatted text, for example "Task\tABC", so keys that are
            // equal always hash alike.
            return string.Format("{0}\t{1}", ParentObject, Name.ToUpper()).GetHashCode();
        }

        public int CompareTo(SystemVariableInfo other)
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
