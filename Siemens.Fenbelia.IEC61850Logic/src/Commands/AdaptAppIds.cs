using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Text.RegularExpressions;

using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[Serializable]
	public class AdaptAppIds : CompositeCommand
	{
		private static TraceSwitch s_traceSwitch
			= new TraceSwitch("FENBELIA_IEC61850Logic_AdaptAppIds",
			                  "All Traces from Command AdaptAppIds");

		private bool m_GOOSEDevicesMustBeUpdated;
		private Hashtable m_previousUpdateFlags;

		public AdaptAppIds()
		{
			m_GOOSEDevicesMustBeUpdated = false;
			m_previousUpdateFlags = null;
			NameStringId = "Commands.AdaptAppIds";
			m_IsUndoable = true;
		}

		public int NumberOfAppIdsToBeChanged
		{
			// The completion-marker command is always queued last, so it is subtracted; this is -1
			// until Initialize has succeeded.
			get { return m_commands.Count - 1; }
		}

		public bool GOOSEDevicesMustBeUpdated
		{
			get { return m_GOOSEDevicesMustBeUpdated; }
		}

		public override bool Initialize()
		{
			if ((SclObjectFinder.ScdScl == null)
			 || (SclObjectFinder.ScdScl.Communication == null))
			{
				return false;
			}
		
			Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Checking Communication Section for AppIds that were converted wrongly by IEC2MAP");
			
			// Computed once before the loop, since the answer decides for every connected access
			// point whether AppIds are rewritten or devices are flagged.
			bool anotherGOOSEDeviceFound = StationContains3rdPartyGOOSEDevice();

			foreach (SclSubNetwork subnetwork in SclObjectFinder.ScdScl.Communication.SubNetworks)
			{
				foreach (SclConnectedAP connAP in subnetwork.ConnectedAPs)
				{
					//process connAP if it has a GSE with wrong AppId (converted by IEC2MAP)
					SclP wrongAppId;
					string appIdCorrect;
					if (IsPublishingGOOSEWithWrongAppId(connAP, out wrongAppId, out appIdCorrect))
					{
						Trace.WriteLineIf(s_traceSwitch.TraceInfo, "IED " + connAP.iedName +
																   " publishes AppId: " + wrongAppId.Content +
																   " that was converted to " + appIdCorrect +
																   " by IEC2MAP.dll");
						// With any GOOSE-capable non-Siemens device present, no AppId is rewritten
						// and every device gets flagged for update instead; the clear drops
						// commands already queued, and the break only leaves the inner loop.
						if (anotherGOOSEDeviceFound) //is there a GOOSE capable 3rd party device in the station?:
						{
							m_GOOSEDevicesMustBeUpdated = true;
							m_commands.Clear();
							break;
						}
						else
						{
							ChangeNetworkPs changeBroadCastPs = new ChangeNetworkPs();
							if (!changeBroadCastPs.Initialize(wrongAppId.Parent, appIdCorrect, "APPID"))
							{
								Trace.WriteLineIf(s_traceSwitch.TraceError,
								                  "Could not initialize ChangeNetworkPs Command for Adapting AppId");
								return false;
							}
				
							EnqueueCommand(changeBroadCastPs);
						}
					}
				}
			}

			//Mark document as converted regardless the project has wrong AppIds or not
			AddFilledPrivate appIdAdaptationCompleted = new AddFilledPrivate();
			if (!appIdAdaptationCompleted.Initialize(SclObjectFinder.ScdScl.Communication,
			   "Siemens-AppId-Correction", bool.TrueString.ToLower(), true))

			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not initialize AddFilledPrivate Command",
				                  "AppId Adaption");
				return false;
			}
			EnqueueCommand(appIdAdaptationCompleted);
			
			return true;
		}

		public override bool Execute()
		{
			bool isExecuted = base.Execute();

			if (isExecuted && m_GOOSEDevicesMustBeUpdated)
			{
				// Flags are captured only when they are about to be overwritten, so Undo restores
				// them only after such an Execute.
				m_previousUpdateFlags = ProjectFileManager.Instance.GetAllIEDNeedUpdateFlags();
				SetAllUpdateFlags();
			}
			return isExecuted;
		}

		public override bool Undo() {
			bool isUndone = base.Undo();
				
			if (m_previousUpdateFlags != null)
			{
				// Restores the flags saved by Execute; they are left as they are when Execute did
				// not set them.
				ProjectFileManager.Instance.SetAllIEDNeedUpdateFlags(m_previousUpdateFlags);
			}
			return isUndone;
		}

		/// <summary>
		/// Determines if a connAP should be processed.
		/// (If it has a GSE with wrong AppId, converted by IEC2MAP.
		/// </summary>
		/// <param name="connAP"></param>
		/// <param name="appId"></param>
		/// <param name="convertedAppId"></param>
		/// <returns>true if a wrong AppId is found</returns>
		private static bool IsPublishingGOOSEWithWrongAppId(SclConnectedAP connAP, out SclP appId, out string convertedAppId)
		{
			appId = null;
			convertedAppId = string.Empty;

			// Only the first GSE with a mismatching AppId is reported; one correction command is
			// queued per connected access point.
			foreach (SclGSE gse in connAP.GSEs)
			{
				if (HasWrongAppId(gse, out appId, out convertedAppId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if there is a P-Element after IEC2MAP made the conversion (result is not the same)
		/// </summary>
		/// <param name="gse"></param>
		/// <param name="appId"></param>
		/// <param name="convertedAppId"></param>
		/// <returns>appId and AppId as it would be calculated by IEC2MAP</returns>
		private static bool HasWrongAppId(SclGSE gse, out SclP appId, out string convertedAppId)
		{
			appId = null;
			convertedAppId = string.Empty;
			if (gse.Address == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceWarning,
				                  "GSE without Address Section found: " + gse.NameId, "SCL Error");
				return false;
			}

			foreach (SclP p in gse.Address.Ps)
			{
				if (p.type == "APPID")
				{
					appId = p;
					convertedAppId = ReproduceIEC2MapAppIdConversionError(p.Content);
					// A value that already matches its own reformatting, such as "0010" giving
					// "000A", is flagged; a value whose reproduction is unchanged is left alone.
					if (convertedAppId != p.Content)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Determines if there is an IED in the station entity, which is GOOSE-Capable, but
		/// does not belong to the Siemens manufacturer.
		/// </summary>
		/// <returns>True if such an IED is found, otherwise false</returns>
		private static bool StationContains3rdPartyGOOSEDevice()
		{
			if ((SclObjectFinder.ScdScl == null)
			 || (SclObjectFinder.ScdScl.Communication == null))
			{
				return false;
			}

			foreach (SclSubNetwork subnetwork in SclObjectFinder.ScdScl.Communication.SubNetworks)
			{
				foreach (SclConnectedAP connAP in subnetwork.ConnectedAPs)
				{
					if (Is3rdPartyGooseDevice(connAP))
					{
						return true;
					}
				}
			}
			return false;
		}

		private static bool Is3rdPartyGooseDevice(SclConnectedAP connAP)
		{
			if (connAP == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceWarning, "ConnectedAP is null", "SysKon Error");
				return false;
			}
			
			SclIED ied = null;
			if (connAP.RefAccessPoint == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceWarning, "GSE without valid RefAccessPoint found: " + connAP.IdName, "SCL Error");
				return false;
			}
			
			ied = connAP.RefAccessPoint.get_Parent(SclClassIdNet.IED) as SclIED;

			if (ied == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceWarning,"Unable to retrieve IED for connAP: " + connAP.IdName, "SCL Error");
				return false;
			}

			if (IEDTools.IsSiemensDevice(ied))
			{
				return false;
			}

			// A device counts if it is GOOSE-capable in either direction the flag selects.
			if ((IEDTools.IsGooseCapable(ied, true) || IEDTools.IsGooseCapable(ied, false)) )
			{
				Trace.WriteLineIf(s_traceSwitch.TraceInfo,"GOOSE Capable 3rd Party Device Found","AppId Check");
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Calculates the AppId as it would be done by IEC2MAP if IEC2MAP tries to convert
		/// a wrong GSE AppId.
		/// </summary>
		/// <param name="appId"></param>
		/// <returns></returns>
		private static string ReproduceIEC2MapAppIdConversionError(string appId)
		{
			// Only the leading digits are kept, read as decimal and written as four hex digits,
			// e.g. "1000" gives "03E8" and "12AB" gives "000C".
			string convertedAppId = appId;
			//Attention: This is the way IEC2MAP cuts the AppId at the first non-number-char:
			Match nonDigit = Regex.Match(appId, @"\D", RegexOptions.Compiled);
			if ((nonDigit != null) && (nonDigit.Success))
			{
				convertedAppId = appId.Substring(0, nonDigit.Index);
			}

			//attention: conversion like this is done by IEC2MAP (the number is parsed as decimal and formatted as hex)
			int intValue = 0;
			try
			{
				intValue = Int32.Parse(convertedAppId, NumberStyles.Integer);
			}
			catch
			{
			}

			// X4 pads to at least four uppercase hex digits, and larger values come out longer.
			string correctAppid = intValue.ToString("X4");
			return (correctAppid);
		}

		/// <summary>
		/// Set Update Flag for all IEDs in the ProjectFile.
		/// </summary>
		private static void SetAllUpdateFlags()
		{
			Hashtable allIedFlags = ProjectFileManager.Instance.GetAllIEDNeedUpdateFlags();
			StringCollection iedNames = new StringCollection();
			foreach (string iedName in allIedFlags.Keys)
			{
				iedNames.Add(iedName);
			}

			// Keys are copied first because assigning through the indexer while enumerating the
			// Hashtable's keys would invalidate the enumerator.
			foreach (string iedName in iedNames)
			{
				allIedFlags[iedName] = true;
			}
			
			ProjectFileManager.Instance.SetAllIEDNeedUpdateFlags(allIedFlags);
		}
	}
}
