using System;
using System.Linq;

using EASYBUSCommands;
using EASYBUSFunctions;

namespace EBS20MGlobals
{
    /// <summary>
    /// Class for measuring values read from an EASYBUS module.
    /// </summary>
    public class cl_Measurment
    {
        private Int64 priv_i64_SerialNumber;
        /// <summary>
        /// Serial number of the module.
        /// </summary>
        public Int64 SerialNumber
        {
            get { return priv_i64_SerialNumber; }
        }

        private Int16 priv_i16_Address;
        /// <summary>
        /// Address of the module.
        /// </summary>
        public Int16 Address
        {
            get { return priv_i16_Address; }
        }

        private UInt16 priv_u16_StatusCode;
        /// <summary>
        /// Status code of the module.
        /// </summary>
        public UInt16 StatusCode
        {
            get { return priv_u16_StatusCode; }
        }

        private Double priv_dbl_FloatValue;
        /// <summary>
        /// Floating point return value of the module (e.g. g of a scale).
        /// </summary>
        public Double FloatValue
        {
            get { return priv_dbl_FloatValue; }
        }

        private Int32 priv_i32_IntegerValue;
        /// <summary>
        /// Integer return value of the module.
        /// </summary>
        public Int32 IntegerValue
        {
            get { return priv_i32_IntegerValue; }
        }

        private Int16 priv_i16_ErrorCode;
        /// <summary>
        /// Module specific and internal error code of the module.
        /// </summary>
        public Int16 ErrorCode
        {
            get { return priv_i16_ErrorCode; }
        }

        private DateTime priv_DT_QueryTime;
        /// <summary>
        /// System time stamp of communication with the module.
        /// </summary>
        public DateTime QueryTime
        {
            get { return priv_DT_QueryTime; }
        }

        private Int16 priv_i16_ComPort;

        private Int64 priv_i64_AufzeichnungsNummer;
        public Int64 AufzeichnungsNummer
        {
            get { return priv_i64_AufzeichnungsNummer; }
        }

        private Int64 priv_i64_ModulIndexInDataBase;
        public Int64 ModulIndexInDataBase
        {
            get { return priv_i64_ModulIndexInDataBase; }
            
        }


        private BusType priv_BusType;
        public BusType BusType
        {
            get { return priv_BusType; }
        }


        /// <summary>
        /// Constructor of class.
        /// </summary>
        /// <param name="param_i64_SerialNumber">Serial number if the module.</param>
        /// <param name="param_i16_Address">Address of the module.</param>
        /// <param name="param_i16_ComPort">Comm port the module is connected to.</param>
        public cl_Measurment(Int64 param_i64_SerialNumber, Int16 param_i16_Address, Int16 param_i16_ComPort)
        {
            priv_i64_SerialNumber = param_i64_SerialNumber;
            priv_i16_Address = param_i16_Address;
            priv_i16_ComPort = param_i16_ComPort;
        }

        /// <summary>
        /// Constructor of class.
        /// </summary>
        /// <param name="param_i64_SerialNumber">Serial number if the module.</param>
        /// <param name="param_i16_Address">Address of the module.</param>
        /// <param name="param_i16_ComPort">Comm port the module is connected to.</param>
        /// <param name="param_BusType">Bus protocol (=commands) the module uses.</param>
        public cl_Measurment(Int64 param_i64_SerialNumber, Int16 param_i16_Address, Int16 param_i16_ComPort, BusType param_BusType)
        {
            priv_BusType = param_BusType;
            priv_i64_SerialNumber = param_i64_SerialNumber;
            priv_i16_Address = param_i16_Address;
            priv_i16_ComPort = param_i16_ComPort;
        }


        /// <summary>
        /// Constructor of class.
        /// </summary>
        /// <param name="param_i64_SerialNumber">Serial number if the module.</param>
        /// <param name="param_i64_ModulIndexInDataBase">Relative index this module has respectibley will have in the data base.</param>
        /// <param name="param_i64_AufzeichnungsNummer">Relative index this module has respectibley will have in the data base.</param>
        /// <param name="param_i16_Address">Address of the module.</param>
        /// <param name="param_i16_ComPort">Comm port the module is connected to.</param>
        /// <param name="param_i16_ErrorCode">Module specific and internal error code of the module.</param>
        /// <param name="param_i32_IntegerValue">Integer return value of the module.</param>
        /// <param name="param_dbl_FloatValue">Floating point return value of the module (e.g. g of a scale).</param>
        /// <param name="param_u16_StatusCode">Status code of the module.</param>
        /// <param name="param_dt_QueryTime">System time stamp of communication with the module.</param>
        public cl_Measurment(Int64 param_i64_SerialNumber, Int64 param_i64_ModulIndexInDataBase, Int64 param_i64_AufzeichnungsNummer, Int16 param_i16_Address, Int16 param_i16_ComPort,
                              Int16 param_i16_ErrorCode, Int32 param_i32_IntegerValue, double param_dbl_FloatValue,
                              UInt16 param_u16_StatusCode, DateTime param_dt_QueryTime, BusType param_BusType)
        {
            priv_i64_SerialNumber = param_i64_SerialNumber;
            priv_i16_Address = param_i16_Address;
            priv_i16_ComPort = param_i16_ComPort;

            priv_i16_ErrorCode = param_i16_ErrorCode;
            priv_i32_IntegerValue = param_i32_IntegerValue;
            priv_dbl_FloatValue = param_dbl_FloatValue;
            priv_u16_StatusCode = param_u16_StatusCode;

            priv_DT_QueryTime = param_dt_QueryTime;

            priv_i64_ModulIndexInDataBase = param_i64_ModulIndexInDataBase;
            priv_i64_AufzeichnungsNummer = param_i64_AufzeichnungsNummer;

            priv_BusType = param_BusType;
        }


        /// <summary>
        /// Sets measuring result.
        /// </summary>
        /// <param name="param_i16_ErrorCode">Module specific and internal error code of the module.</param>
        /// <param name="param_i32_IntegerValue">Integer return value of the module.</param>
        /// <param name="param_dbl_FloatValue">Floating point return value of the module (e.g. g of a scale).</param>
        /// <param name="param_u16_StatusCode">Status code of the module.</param>
        /// <param name="param_dt_QueryTime">System time stamp of communication with the module.</param>
        public void StoreMeasuringResult(Int16 param_i16_ErrorCode, Int32 param_i32_IntegerValue, double param_dbl_FloatValue,
                                         UInt16 param_u16_StatusCode, DateTime param_dt_QueryTime)
        {
            priv_i16_ErrorCode = param_i16_ErrorCode;
            priv_i32_IntegerValue = param_i32_IntegerValue;
            priv_dbl_FloatValue = param_dbl_FloatValue;
            priv_u16_StatusCode = param_u16_StatusCode;
            priv_DT_QueryTime = param_dt_QueryTime;
        }

    }
}
