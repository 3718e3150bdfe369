/*
 * Holds the test's one delayed-start parameter and lets an editor list, show, validate and set it
 * by index, where 0 is the only index. Values travel as XML through the shared serializer, and
 * UpdateFromDbEntity reads an entity's Parameters into a temporary object and copies its content
 * into this one.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Single
{
    public class TestParams : TestParamsBase, IParamsProvider
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

        public bool DelayedStart;

        /// <summary>
        /// ParamsCount is this array's length, so 0 is the only valid index, and ParamName throws
        /// for any other.
        /// </summary>
        private string[] paramNames = new[] { "Delayed start" };

        public TestParams()
        {
        }

        public TestParams(bool initialize)
        {
            if (initialize) InitializeAll();
        }

        /// <summary>
        /// Only links the entity, name and test; DelayedStart stays false until UpdateFromDbEntity
        /// or UpdateParam sets it.
        /// </summary>
        public TestParams(
            ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            DelayedStart = false;
        }

        public override string ParamName(int i)
        {
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override string ToString(int i)
        {
            if (i == 0)
            {
                return DelayedStart ? Strings.yes : Strings.no;
            }
            return string.Empty;
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            if (i == 0)
            {
                // Any text other than exactly Strings.yes sets false, and it is ValidateParam that
                // rejects other text. Every branch returns None.
                DelayedStart = str.Equals(Strings.yes);
                return CfgUpdateFlags.None;
            }
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            if (i == 0)
            {
                if (str.Equals(Strings.yes) || str.Equals(Strings.no))
                {
                    return true;
                }
            }
            else
            {
                // A non-zero index returns here, before ParamName can be reached with an index it
                // would throw on.
                message = "Invalid index";
                return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TestParams prms)
        {
            // Only DelayedStart is copied, and the entity, component name and test are left alone,
            // so a Clone carries no entity link.
            prms.DelayedStart = DelayedStart;
        }

        public IParamsProvider Clone()
        {
            var prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }

            try
            {
                var xo = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;

                // Reached only when deserializing succeeds. A null or malformed Parameters string
                // throws, the exception is swallowed, and both the entity link and DelayedStart
                // stay as they were.
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;

                // it is ok to Deserialize to "this" but then we loose the reference to the ORM entity
                if (xo != null) xo.CopyContentTo(this);
            }
            catch
            {
                // ignored
            }
        }
    }
}
