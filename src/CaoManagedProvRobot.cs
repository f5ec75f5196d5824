/*
 * Supplies the robot object of the provider, and its variable members are the ones that do the
 * work. Variable listing reads the same static CaoManagedProvController.systemVariableMap as the
 * extension class but keeps only Robot-tagged entries. A name therefore appears under the robot or
 * the extension according to its ParentObject tag. CreateVariable returns a new
 * CaoManagedProvVariable per call. The class holds no state, so its constructor and both dispose
 * hooks have empty bodies.
 */
namespace CaoProv.PELVITIA.IoTPlatform
{
    using ORiN2.ManagedCaoProvBase;
    using System.Collections.Generic;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(false) keeps this type out of the COM type library, unlike the message class,
    /// which is exposed with a fixed Guid and no generated class interface.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvRobot : CaoManagedProvRobotBase
    {
        public CaoManagedProvRobot()
        {
        }

        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        protected override void DisposeManagedObjects()
        {
        }

        protected override void DisposeUnmanagedObjects()
        {
        }

        public override void Accelerate(int lAxis, float fAccel, float fDecel)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override int Attribute
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override void Change(string bstrName)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Chuck(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Drive(int lNo, float fMov, string bstrOpt)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void GoHome()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Halt(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override string Help
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override void Hold(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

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

        public override void Move(int lComp, object vntPose, string bstrOpt)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Rotate(object vntRotSuf, float fDeg, object vntPivot, string bstrOpt)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Speed(int lAxis, float fSpeed)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Unchuck(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Unhold(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Builds a fresh list on every call, so callers can change the returned array without
        /// touching the map. An empty map, or one with no Robot entries, gives an empty array.
        /// </summary>
        public override object get_VariableNames(string bstrOption)
        {
            List<string> names = new List<string>();
            foreach (SystemVariableInfo variableInfo in CaoManagedProvController.systemVariableMap.Keys)
            {
                // Only Robot-tagged keys pass. For keys tagged Robot, Extension, Robot, the result
                // holds two names in the map's enumeration order.
                if (variableInfo.ParentObject == ParentObjectType.Robot)
                {
                    // Names are added as found, so duplicates across keys are kept.
                    names.Add(variableInfo.Name);
                }
            }
            return names.ToArray();
        }

        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            // The requested name and option are not passed on, and each call returns a new,
            // separate variable instance.
            return new CaoManagedProvVariable();
        }
    }
}
