using System;

namespace VelmeTro.General
{
    /// <summary>
    /// Summary description for DataTypes.
    /// </summary>
    public class DataTypes
	{
        /// <summary>
        /// Confirm Status
        /// </summary>
        public enum BOOL
        {
            /// <summary>
            /// False
            /// </summary>
            False = 0x00,
            /// <summary>
            /// True
            /// </summary>
            True = 0x01
        } 

		// BUTTON
		/// <summary>
		/// Size of the Alrinor Button Control
		/// </summary>
		public enum ButtonSize
		{
            /// <summary>
            /// Small 30x30
            /// </summary>
            Small = 0x00,
            /// <summary>
            /// Standard 130x20
            /// </summary>
            Standard = 0x01,
            /// <summary>
            /// Large 130x30
            /// </summary>
            Large = 0x02
		}

		// CBAddressPanel
		/// <summary>
		/// Create the combobox as a host for CBObjectives
		/// </summary>
		public enum HostType
		{
            /// <summary>
            /// Nothing
            /// </summary>
            None			=	0x00,
            /// <summary>
            /// Managed Host
            /// </summary>
            ManagedHost		=	0x01,
            /// <summary>
            /// Unmanaged Host
            /// </summary>
            UnmanagedHost	=	0x02
		}

        /// <summary>
        /// Convert the own defined data type to the .NET bool.
        /// </summary>
        /// <param name="val">A own defined DataType.BOOL.</param>
        /// <returns>A .NET defined bool type.</returns>
        public static bool ConvertBOOL(BOOL val)
        {
            // Any value other than True or False, which an enum cast can produce, converts to
            // false.
            bool bValue = false;

            if (val == BOOL.True)
                bValue = true;

            if (val == BOOL.False)
                bValue = false;

            return bValue;
        }

        /// <summary>
        /// Convert the .Net bool to the own defined data type.
        /// </summary>
        /// <param name="val">A .NET defined bool type.</param>
        /// <returns>A own defined DataType.BOOL.</returns>
        public static BOOL ConvertBOOL(bool val)
        {
            // true maps to BOOL.True and false maps to BOOL.False. The second check never changes
            // the result.
            BOOL bValue = BOOL.False;

            if (val == true)
                bValue = BOOL.True;

            if (val == false)
                bValue = BOOL.False;

            return bValue;
        }
	}
}
