/*
 * A plain record with public fields for one module's address, ID number, index, name, error code,
 * flag and COM port number.
 */
using System;

namespace EASYBUSFunctions
{
    public class cl_ModuleFound
    {
        public Int16 Address;
        public Int32 IDNumber;
        public Int16 ModuleIndex;
        public String ModuleName;
        public Int16 Error;
        public Boolean IsModule;
        public Int16 ComPortNumber;

        /// <summary>
        /// Address, ModuleIndex and ComPortNumber start at -1, IsModule at false and ModuleName at
        /// null, so an unfilled instance can be told apart.
        /// </summary>
        public cl_ModuleFound()
        {
            Address = -1;
            IDNumber = 0;
            ModuleIndex = -1;
            ModuleName = null;
            Error = 0;
            IsModule = false;
            ComPortNumber = -1;
        }
    }
}
