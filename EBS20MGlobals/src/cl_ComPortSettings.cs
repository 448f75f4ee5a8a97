/*
 * Keeps an ordered list of serial port settings in an array that grows by one entry on each add
 * and is rebuilt on each remove, so positions shift after a removal. Each entry holds a fixed port
 * number plus a converter type, extra delay, baud rate and query and in-use flags. GetIndex turns
 * a port number into the array position that the short indexer expects. GetSelectedComPorts builds
 * a new collection that holds the same entry objects whose QueryThisPort is set, so changes made
 * through it reach this collection's entries. Enumeration works either through GetEnumerator,
 * which hands out the array's own enumerator, or through the class's own MoveNext, Current and
 * Reset cursor.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using EASYBUSCommands;
using EASYBUSFunctions;

namespace EBS20MGlobals
{
    public class cl_ComPortSettings : IEnumerator, IEnumerable
    {
        /// <summary>
        /// Set to an empty array by the constructor, grown by AddComPort and replaced by
        /// RemoveComPort, so its order is insertion order with removed entries closed up.
        /// </summary>
        private cl_ComPort[] priv_ComPorts;

        /// <summary>
        /// Settings for one port; the port number is fixed at construction while every other
        /// setting can be changed later.
        /// </summary>
        public class cl_ComPort
        {
            private short priv_i16_ComPortNumber;
            private Pegelwandler priv_pw_ConverterType;
            private double priv_dbl_AdditionalDelay;
            private short priv_i16_BaudRate;
            private bool priv_b_QueryThisPort;
            private bool priv_b_IsPortInUse;

            /// <summary>
            /// Defaults are an RS232 converter, no extra delay, 4800 baud and not queried; the
            /// in-use flag keeps its default of false.
            /// </summary>
            public cl_ComPort(short param_i16_ComPortNumber)
            {
                priv_i16_ComPortNumber = param_i16_ComPortNumber;
                priv_pw_ConverterType = Pegelwandler.RS232;
                priv_dbl_AdditionalDelay = 0.0d;
                priv_i16_BaudRate = 4800;
                priv_b_QueryThisPort = false;
            }

            /// <summary>
            /// Sets/Returns level transition to be used on this comm port.
            /// </summary>
            public Pegelwandler ConverterType
            {
                get { return priv_pw_ConverterType; }
                set { priv_pw_ConverterType = value; }
            }


            /// <summary>
            /// Sets/Returns additional delay to be used on this comm port in milliseconds.
            /// </summary>
            public double AdditionalDelay
            {
                get { return priv_dbl_AdditionalDelay; }
                set { priv_dbl_AdditionalDelay = value; }
            }


            /// <summary>
            /// Sets/Returns baud rate to be used on this comm port.
            /// </summary>
            public short BaudRate
            {
                get { return priv_i16_BaudRate; }
                set { priv_i16_BaudRate = value; }
            }


            /// <summary>
            /// Sets/Returns indicator whether comm port is to be queried or not.
            /// </summary>
            public bool QueryThisPort
            {
                get { return priv_b_QueryThisPort; }
                set { priv_b_QueryThisPort = value; }
            }

            /// <summary>
            /// Returns comm port number.
            /// </summary>
            public short ComPortNumber
            {
                get { return priv_i16_ComPortNumber; }
            }

            /// <summary>
            /// Returns the name of the comm port, eg. COM3.
            /// </summary>
            public string ComPortName
            {
                // For example, port number 3 gives "COM3"; the number is not checked, so 0 gives
                // "COM0".
                get { return "COM" + priv_i16_ComPortNumber.ToString(); }
            }

            /// <summary>
            /// Returns indicator if comm port can be initialized.
            /// </summary>
            public bool IsPortInUse
            {
                get { return priv_b_IsPortInUse; }
                set { priv_b_IsPortInUse = value; }
            }
        }

        /// <summary>
        /// This enumerator does not use or change Position, so a foreach loop and a manual MoveNext
        /// loop do not interfere.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return priv_ComPorts.GetEnumerator();
        }

        /// <summary>
        /// Cursor for the IEnumerator members; -1 means before the first entry.
        /// </summary>
        int Position = -1;
        /// <summary>
        /// With two ports, successive calls return true (Position 0), true (Position 1), then
        /// false, which also sets Position back to -1, so the next call starts from the first entry
        /// again.
        /// </summary>
        public bool MoveNext()
        {
            Position++;
            if (Position < priv_ComPorts.Length)
            {
                return true;
            }
            else
            {
                Position = -1;
                return false;
            }
        }

        public void Reset()
        {
            Position = -1;
        }

        public object Current
        {
            // Valid only after MoveNext has returned true; at Position -1 the array access throws.
            get { return priv_ComPorts[Position]; }
        }

        /// <summary>
        /// Returns the comm port at the specified internal index. Returns null in case the index is out of range.
        /// </summary>
        /// <param name="Index">Internal index of the comm port.</param>
        /// <returns></returns>
        public cl_ComPort this[short Index]
        {
            get
            {
                // Index is an array position, not a port number; for example, after adding ports 5
                // and then 3, this[1] is COM3. Use GetIndex to convert a port number.
                if (Index < priv_ComPorts.Length && Index >= 0)
                {
                    return priv_ComPorts[Index];
                }

                return null;
            }
        }

        public short Count
        {
            get
            {
                if (priv_ComPorts == null)
                {
                    return 0;
                }
                return (short)priv_ComPorts.Length;
            }
        }

        /// <summary>
        /// Returns internal index for a specified comm port number. Returns -1 in case port number is unknown.
        /// </summary>
        /// <param name="param_i16_ComPortNumber">Comm port number provided by user.</param>
        /// <returns></returns>
        public short GetIndex(short param_i16_ComPortNumber)
        {
            // Linear search in array order. Because both AddComPort overloads reject duplicates,
            // at most one entry can match.
            if (priv_ComPorts != null)
            {
                for (short index = 0; index < priv_ComPorts.Length; index++)
                {
                    if (priv_ComPorts[index].ComPortNumber == param_i16_ComPortNumber)
                    {
                        return index;
                    }
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Stores the passed object itself, so later changes to that object show up here. A port
        /// number already present returns the invalid-port error and leaves the array unchanged.
        /// </summary>
        public EASYBUSFunctions.ErrorReport.ProgrammErrors AddComPort(cl_ComPort param_cp_ComPort)
        {
            if (priv_ComPorts != null)
            {
                for (short index = 0; index < priv_ComPorts.Length; index++)
                {
                    if (priv_ComPorts[index].ComPortNumber == param_cp_ComPort.ComPortNumber)
                    {
                        return ErrorReport.ProgrammErrors.UngülitgeOderNichtUnterstütztePortnummer;
                    }
                }
                // Each add copies the whole array into one that is one entry longer, then puts the
                // new entry last.
                Array.Resize(ref priv_ComPorts, priv_ComPorts.Length + 1);
                priv_ComPorts[priv_ComPorts.Length - 1] = param_cp_ComPort;
                return ErrorReport.ProgrammErrors.NoError;
            }
            return ErrorReport.ProgrammErrors.NichtInitialisiert;
        }


        /// <summary>
        /// Same checks and growth as the other overload, but the new entry gets the constructor
        /// defaults.
        /// </summary>
        public EASYBUSFunctions.ErrorReport.ProgrammErrors AddComPort(short param_i16_ComPortNumber)
        {
            if (priv_ComPorts != null)
            {
                for (short index = 0; index < priv_ComPorts.Length; index++)
                {
                    if (priv_ComPorts[index].ComPortNumber == param_i16_ComPortNumber)
                    {
                        return ErrorReport.ProgrammErrors.UngülitgeOderNichtUnterstütztePortnummer;
                    }
                }
                Array.Resize(ref priv_ComPorts, priv_ComPorts.Length + 1);
                priv_ComPorts[priv_ComPorts.Length - 1] = new cl_ComPort(param_i16_ComPortNumber);
                return ErrorReport.ProgrammErrors.NoError;
            }
            return ErrorReport.ProgrammErrors.NichtInitialisiert;
        }

        /// <summary>
        /// Copies every entry whose number differs into a new array. Before it is dropped, the
        /// matching entry has both flags cleared, so any caller still holding it sees it as neither
        /// in use nor queried. Returns NoError even when no port matched.
        /// </summary>
        public EASYBUSFunctions.ErrorReport.ProgrammErrors RemoveComPort(short param_i16_ComPortNumber)
        {
            cl_ComPort[] temp_Array = new cl_ComPort[0];
            if (priv_ComPorts != null)
            {
                for (short index = 0; index < priv_ComPorts.Length; index++)
                {
                    if (priv_ComPorts[index].ComPortNumber == param_i16_ComPortNumber)
                    {
                        priv_ComPorts[index].IsPortInUse = false;
                        priv_ComPorts[index].QueryThisPort = false;
                    }
                    else
                    {
                        Array.Resize(ref temp_Array, temp_Array.Length + 1);
                        temp_Array[temp_Array.Length - 1] = priv_ComPorts[index];
                    }
                }
                // Later entries move down one position, so positions obtained from GetIndex before
                // the removal can now refer to a different port.
                priv_ComPorts = temp_Array;
                return ErrorReport.ProgrammErrors.NoError;
            }
            return ErrorReport.ProgrammErrors.NichtInitialisiert;
        }

        /// <summary>
        /// Entries keep their array order. They are shared rather than copied, because the object
        /// overload of AddComPort stores references.
        /// </summary>
        public cl_ComPortSettings GetSelectedComPorts()
        {
            cl_ComPortSettings cps_temp = new cl_ComPortSettings();
            for (short index = 0; index < priv_ComPorts.Length; index++)
            {
                if (priv_ComPorts[index].QueryThisPort)
                {
                    cps_temp.AddComPort(priv_ComPorts[index]);
                }
            }
            return cps_temp;
        }


        /// <summary>
        /// Starting with an empty array rather than null makes the add and remove methods take
        /// their working branch instead of returning NichtInitialisiert.
        /// </summary>
        public cl_ComPortSettings()
        {
            priv_ComPorts = new cl_ComPort[0];
        }
    }
}
