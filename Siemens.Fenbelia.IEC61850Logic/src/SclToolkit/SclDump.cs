/*
 * Deletes SCL elements from their parents, either a whole list or one container, and reports
 * success as a bool. Each element's IdNamePath is read before DeleteChild runs, and every deletion
 * or failure is traced through the shared switch.
 */
using System.Collections;
using System.Resources;
using System.Runtime.CompilerServices;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SclCheck;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Summary of SclDump.
	/// </summary>
	public class SclDump
	{
		static EVDAVIO.TraceSwitch s_TraceSwitch = new EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_UpdaterIEDs", "All traces concerning the Merging");
		protected SclDump() { }

		#region static methods
		/// <summary>
		/// Removes all invalid SclElements from there parent.
		/// </summary>
		/// <param name="invalidSclElements"></param>
		/// <returns></returns>
		public static bool EliminateSclElements(ArrayList invalidSclElements)
		{
			// A null list counts as failure, while an empty list returns true.
			if (null == invalidSclElements)
			{
				return false;
			}

			// The foreach casts each item to Scl, so an item of another type throws.
			foreach (Scl invalid in invalidSclElements)
			{
				// Null entries and parentless elements are skipped, not counted as failures.
				if (null == invalid || null == invalid.Parent)
				{
					continue;
				}

				string invalidTxt = invalid.IdNamePath;

				if (invalid.Parent.DeleteChild(invalid) != SclErrorNet.Ok)
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error deleting invalid SclElement: " + invalidTxt,
						"EliminateSclElements");
					// Stops at the first failed delete, and earlier deletions stay done. With
					// three items where the second fails, the first is gone and the third is
					// untouched.
					return false;
				}

                Trace.WriteLineIf(s_TraceSwitch.TraceError, "Invalid Element was deleted: " + invalidTxt,
                    "MergeDataSet");
			}

			return true;
		}
		/// <summary>
		/// Removes an invalid SclContainer from its parent.
		/// </summary>
		/// <param name="invalidElement"></param>
		/// <returns></returns>
		public static bool EliminateSclContainer(SclContainer invalidElement)
		{
			if (null == invalidElement)
			{
				return false;
			}
			// Unlike the list version, a container with no parent is a failure here.
			if (invalidElement.Parent == null)
			{
				return false;
			}
			string invalidTxt = invalidElement.IdNamePath;

			if (invalidElement.Parent.DeleteChild(invalidElement) != SclErrorNet.Ok)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error deleting invalid SclElement: " + invalidTxt,
					"EliminateSclElements");
				return false;
			}

			Trace.WriteLineIf(s_TraceSwitch.TraceError, "Invalid Element was deleted: " + invalidTxt,
				"MergeDataSet");
			return true;
		}

		#endregion
	}
}
