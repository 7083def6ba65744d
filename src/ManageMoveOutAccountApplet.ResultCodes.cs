using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{	/// <summary>
	/// A Manage Move Out applet.</summary>
	public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
	{
        /// <summary>
        /// Used to pass messages and return values for coding errors raised by this component.
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// The component is null when it expected a value.
            /// </summary>
            public static long NULLComponent = 0;

            /// <summary>
            /// The Applet-side object (applet, grid, etc.) failed an operation (load, save, whatever).
            /// </summary>
            public static long FAILEDOperation = 1;

            /// <summary>
            /// The grid state is null or unknown when it should have had a valid value instead.
            /// </summary>
            public static long NULLGridState = 2;

            /// <summary>
            /// An Applet load operation (or Grid load operation, etc.) failed.
            /// </summary>
            public static long FAILEDLoad = 3;

            /// <summary>
            /// No data was found when at least some was expected.
            /// </summary>
            public static long NODATAFound = 4;

            /// <summary>
            /// A validation operation failed (required information missing, invalid code, etc.).
            /// </summary>
            public static long FAILEDValidation = 5;

            /// <summary>
            /// A particular file was required by the Applet and could not be found or read.
            /// </summary>
            public static long UNABLEToReadResourceFile = 6;

            /// <summary>
            /// A particular control was required by the Applet and could not be found.
            /// </summary>
            public static long NOTFOUNDControl = 7;

            /// <summary>
            /// An unknown exception was encountered.
            /// </summary>
            public static long UNHANDLEException = 8;
        }
	}
}
