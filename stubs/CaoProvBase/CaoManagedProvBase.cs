// Stand-in for the CAO engine's managed provider base library (a Windows COM host that no
// registry serves). It declares only the members that the provider's classes override or call,
// plus the engine's own entry points (Connect, Execute, AddVariable; Name and Parent) so that a
// host program or a test can drive the provider as the engine would. No provider logic lives here.
using System;

namespace ORiN2.ManagedCaoProvBase
{
    /// <summary>
    /// Every CAO object of the provider: its name, its parent and its initialization.
    /// </summary>
    public abstract class CaoManagedProvBase
    {
        public string Name { get; internal set; }

        public CaoManagedProvBase Parent { get; internal set; }

        /// <summary>
        /// The engine's initialization of a new object: name and parent first, then FinalInitialize.
        /// </summary>
        internal void Initialize(string name, string option, CaoManagedProvBase parent)
        {
            this.Name = name;
            this.Parent = parent;
            this.FinalInitialize(name, option, parent);
        }

        protected virtual void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        protected abstract void DisposeManagedObjects();

        protected abstract void DisposeUnmanagedObjects();
    }

    public abstract class CaoManagedProvControllerBase : CaoManagedProvBase
    {
        #region The engine's entry points

        public void Connect(string name, string option)
        {
            this.Name = name;
            this.FinalConnect(name, option);
        }

        public object Execute(string command, object param)
        {
            return this.FinalExecute(command, param);
        }

        public CaoManagedProvVariableBase AddVariable(string name, string option)
        {
            CaoManagedProvVariableBase variable = this.CreateVariable(name, option);
            variable.Initialize(name, option, this);
            return variable;
        }

        #endregion

        #region Registration

        public static void RegasmRegisterLocalServer(Type type, string progId, string description)
        {
            ProviderRegistry.Register(progId, type.AssemblyQualifiedName, description);
        }

        public static void RegasmUnregisterLocalServer(Type type)
        {
            ProviderRegistry.Unregister(type.AssemblyQualifiedName);
        }

        #endregion

        protected abstract void FinalConnect(string bstrName, string bstrOption);
        protected abstract void FinalDisconnect();
        protected abstract object FinalExecute(string command, object data);
        protected abstract CaoManagedProvVariableBase CreateVariable(string bstrName, string bstrOption);
        protected abstract CaoManagedProvCommandBase CreateCommand(string name, string option);
        protected abstract CaoManagedProvExtensionBase CreateExtension(string name, string option);
        protected abstract CaoManagedProvFileBase CreateFile(string name, string option);
        protected abstract CaoManagedProvRobotBase CreateRobot(string name, string option);
        protected abstract CaoManagedProvTaskBase CreateTask(string name, string option);
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract object get_CommandNames(string bstrOption);
        public abstract object get_ExtensionNames(string bstrOption);
        public abstract object get_FileNames(string bstrOption);
        public abstract object get_RobotNames(string bstrOption);
        public abstract object get_TaskNames(string bstrOption);
        public abstract object get_VariableNames(string bstrOption);
    }

    public abstract class CaoManagedProvVariableBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract int Microsecond { get; }
        public abstract object Value { get; set; }
    }

    public abstract class CaoManagedProvCommandBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract object ID { get; set; }
        public abstract object Parameters { get; set; }
        public abstract int State { get; }
        public abstract int Timeout { get; set; }
        public abstract void Cancel();
        public abstract object Execute(int lOption);
    }

    public abstract class CaoManagedProvExtensionBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract object ID { get; set; }
        protected abstract object FinalExecute(string bstrCommand, object vntParam);
        public abstract object get_VariableNames(string bstrOption);
        protected abstract CaoManagedProvVariableBase CreateVariable(string name, string option);
    }

    public abstract class CaoManagedProvFileBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract object ID { get; set; }
        public abstract object DateCreated { get; }
        public abstract object DateLastAccessed { get; }
        public abstract object DateLastModified { get; }
        public abstract string Path { get; }
        public abstract int Size { get; }
        public abstract string Type { get; }
        public abstract object Value { get; set; }
        public abstract void Copy(string bstrName, string bstrOption);
        public abstract void Delete(string bstrOption);
        public abstract void Move(string bstrName, string bstrOption);
        public abstract string Run(string bstrOption);
        protected abstract object FinalExecute(string bstrCommand, object vntParam);
        public abstract object get_FileNames(string bstrOption);
        public abstract object get_VariableNames(string bstrOption);
        protected abstract CaoManagedProvFileBase CreateFile(string name, string option);
        protected abstract CaoManagedProvVariableBase CreateVariable(string name, string option);
    }

    public abstract class CaoManagedProvRobotBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract object ID { get; set; }
        public abstract void Accelerate(int lAxis, float fAccel, float fDecel);
        public abstract void Change(string bstrName);
        public abstract void Chuck(string bstrOption);
        public abstract void Drive(int lNo, float fMov, string bstrOpt);
        public abstract void GoHome();
        public abstract void Halt(string bstrOption);
        public abstract void Hold(string bstrOption);
        public abstract void Move(int lComp, object vntPose, string bstrOpt);
        public abstract void Rotate(object vntRotSuf, float fDeg, object vntPivot, string bstrOpt);
        public abstract void Speed(int lAxis, float fSpeed);
        public abstract void Unchuck(string bstrOption);
        public abstract void Unhold(string bstrOption);
        protected abstract object FinalExecute(string bstrCommand, object vntParam);
        public abstract object get_VariableNames(string bstrOption);
        protected abstract CaoManagedProvVariableBase CreateVariable(string name, string option);
    }

    public abstract class CaoManagedProvTaskBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }
        public abstract string Help { get; }
        public abstract object ID { get; set; }
        public abstract string FileName { get; }
        public abstract void Delete(string bstrOption);
        public abstract void Start(int lMode, string bstrOption);
        public abstract void Stop(int lMode, string bstrOption);
        protected abstract object FinalExecute(string bstrCommand, object vntParam);
        public abstract object get_VariableNames(string bstrOption);
        protected abstract CaoManagedProvVariableBase CreateVariable(string name, string option);
    }

    public abstract class CaoManagedProvMessageBase : CaoManagedProvBase
    {
        public abstract object DateTime { get; }
        public abstract string Description { get; }
        public abstract string Destination { get; }
        public abstract int Number { get; }
        public abstract string Source { get; }
        public abstract object Value { get; }
        public abstract void Clear();
        public abstract void Reply(object vntData);
    }

    public static class ManagedCaoProvUtility
    {
        /// <summary>
        /// A decimal goes to COM as a currency; any other value goes as it is.
        /// </summary>
        public static object ConvertDecimalToCy(object value)
        {
            if (value is decimal)
            {
                return new System.Runtime.InteropServices.CurrencyWrapper((decimal)value);
            }
            return value;
        }
    }
}
