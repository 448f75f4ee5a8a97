/*
 * Holds one stored measurement tied to a module index and a recording index, both fixed by the
 * constructor, while the time, value, status, error code and read flag are public fields that any
 * caller can overwrite.
 */
using System;
using EASYBUSFunctions;

namespace EBS20MGlobals
{
    public class cl_MeasuredValues
    {
        private Int64 priv_i64_ModulIndex;
        public Int64 ModulIndex
        {
            get { return priv_i64_ModulIndex; }
        }

        private Int64 priv_i64_AufzeichnungsIndex;
        public Int64 AufzeichnungsIndex
        {
            get { return priv_i64_AufzeichnungsIndex; }
        }


        public cl_MeasuredValues(Int64 param_i64_ModulIndex, Int64 param_i64_AufzeichungsIndex)
        {
            priv_i64_ModulIndex = param_i64_ModulIndex;
            priv_i64_AufzeichnungsIndex = param_i64_AufzeichungsIndex;
        }

        public DateTime Time;
        public Double FloatValue;
        public Int32 SystemStatus;
        public Int32 ErrorCode;
        public Boolean AlreadyReadIn;
    }
}
