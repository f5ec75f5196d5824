/*
 * Holds one message as six values: number, value, timestamp, description, source and destination.
 * Every constructor chains to the six-argument one, which stores its arguments in private fields.
 * The shorter overloads fill the missing text fields with string.Empty, and the two-argument
 * overload also stamps the current local time. The fields are assigned only in the constructor,
 * and the getters return them unchanged, so a message keeps the values it was built with for its
 * whole life. Clear has an empty body and leaves every field as it was.
 */
namespace CaoProv.PELVITIA.IoTPlatform
{
    using ORiN2.ManagedCaoProvBase;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// メッセージのプロバイダクラスです
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("742DD8C2-721D-45ED-9D76-BE52925CC383")]
    public class CaoManagedProvMessage : CaoManagedProvMessageBase
    {

        #region Constructor
        /// <summary>
        /// Exposed unchanged through Number. Any int is accepted, including zero and negatives.
        /// </summary>
        private int _number;
        /// <summary>
        /// Payload of any type, including null, stored as given and returned by Value.
        /// </summary>
        private object _value;
        /// <summary>
        /// Kept as System.DateTime but exposed through the DateTime property as object, so readers
        /// receive a boxed value they must unbox.
        /// </summary>
        private DateTime _datetime;
        /// <summary>
        /// Description, source and destination default to string.Empty in the shorter constructors.
        /// The six-argument constructor, however, passes null straight through when a caller
        /// supplies it.
        /// </summary>
        private string _description;
        private string _source;
        private string _destination;

        /// <summary>
        /// 指定されたメッセージ番号、メッセージ値を含むインスタンスを初期化します。 
        /// </summary>
        /// <param name="number">メッセージ番号。</param>
        /// <param name="value">メッセージ値。</param>
        public CaoManagedProvMessage(int number, object value)
            : this(number, value, System.DateTime.Now, string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// 指定されたメッセージ番号、メッセージ値、日時を含むインスタンスを初期化します。 
        /// </summary>
        /// <param name="number">メッセージ番号。</param>
        /// <param name="value">メッセージ値。</param>
        /// <param name="datetime">日時。</param>
        public CaoManagedProvMessage(int number, object value, DateTime datetime)
            : this(number, value, datetime, string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// 指定されたメッセージ番号、メッセージ値、日時、メッセージ説明を含むインスタンスを初期化します。 
        /// </summary>
        /// <param name="number">メッセージ番号。</param>
        /// <param name="value">メッセージ値。</param>
        /// <param name="datetime">日時。</param>
        /// <param name="description">メッセージ説明。</param>
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description)
            : this(number, value, datetime, description, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// 指定されたメッセージ番号、メッセージ値、日時、メッセージ説明、メッセージ送信者を含むインスタンスを初期化します。 
        /// </summary>
        /// <param name="number">メッセージ番号。</param>
        /// <param name="value">メッセージ値。</param>
        /// <param name="datetime">日時。</param>
        /// <param name="description">メッセージ説明。</param>
        /// <param name="source">メッセージ送信者。</param>
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description, string source)
            : this (number, value, datetime, description, source, string.Empty)
        {
        }

        /// <summary>
        /// 指定されたメッセージ番号、メッセージ値、日時、メッセージ説明、メッセージ送信者、メッセージ受信者を含むインスタンスを初期化します。 
        /// </summary>
        /// <param name="number">メッセージ番号。</param>
        /// <param name="value">メッセージ値。</param>
        /// <param name="datetime">日時。</param>
        /// <param name="description">メッセージ説明。</param>
        /// <param name="source">メッセージ送信者。</param>
        /// <param name="destination">メッセージ受信者。</param>
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description, string source, string destination)
        {
            // No argument is checked. For example, new CaoManagedProvMessage(5, null) gives Number
            // 5, Value null, DateTime the moment of construction, and three empty strings.
            _number = number;
            _value = value;
            _datetime = datetime;
            _description = description;
            _source = source;
            _destination = destination;
        }

        #endregion Constructor

        #region Protected method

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

        #region Public method

        public override void Clear()
        {
        }

        public override void Reply(object vntData)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        #endregion Public method

        #region Public property

        /// <summary>
        /// Returns object rather than DateTime. Inside this class, the simple name DateTime in an
        /// expression binds to this property, which is why the two-argument constructor writes
        /// System.DateTime.Now in full.
        /// </summary>
        public override Object DateTime
        {
            get 
            {
                return _datetime; 
            }
        }

        public override string Description
        {
            get
            {
                return _description;
            }
        }

        public override string Destination
        {
            get
            {
                return _destination;
            }
        }

        public override int Number
        {
            get 
            {
                return _number;
            }
        }

        public override string Source
        {
            get 
            {
                return _source;
            }
        }

        /// <summary>
        /// For a reference-type payload this is the same object that was passed in, so later
        /// changes made to that object elsewhere are visible here.
        /// </summary>
        public override Object Value
        {
            get 
            {
                return _value;
            }
        }
        #endregion Public property
    }
}
