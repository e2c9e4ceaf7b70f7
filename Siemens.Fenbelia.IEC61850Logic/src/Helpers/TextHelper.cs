/*
 * Builds slash-separated path strings and display texts for SCL objects by walking up each
 * object's parent chain to the IED, access point, logical device and LN, or by splitting internal
 * address strings into parts. The GetGarlalinText overloads join the desc attributes found on that
 * chain and put " - " in place of empty ones; the SclContainer overload picks the overload by the
 * object's SCL class. Texts for DA groups come from one XML file per language code. The language
 * code is taken from the IED that contains the object, and each loaded file is cached in a static
 * hashtable shared by all calls.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
    /// <summary>
    /// Fachklasse zur Ermittlung von GARLALIN Texten und Erzeugung der
    /// internen sowie der GUIseitig verwendetetn Referenzen
    /// </summary>
    public abstract partial class TextHelper
    {
        /// <summary>
        /// Maps a language code string to its loaded SclSipText. An entry is added only after a
        /// successful load, so a file that fails to load is tried again on every request.
        /// </summary>
        private static Hashtable m_sclSipTextInstances = new Hashtable();

        /// <summary>
        /// Separator zwischen den Bestandteilen einer IntAdr. Fenbelia intern als* char nutzbar
        /// </summary>
        public const string IntAdrSeparator = "/";
        /// <summary>
        /// Separator zwischen den Bestandteilen einer IntAdr. In FENBELIA verwendete GUI Notation.
        /// </summary>
        public const string GUISeparator = "/";
        /// <summary>
        /// GUI-Wert, der anstelle eines leeren GARLALIN Textes verwendet wird.
        /// </summary>
        public const string GUIEmptySiprotexText = " - ";
        /// <summary>
        /// HMI : Wert in SCL für true (Allgemein verwendeter Wert im SCL-Schema)
        /// </summary>
        public const string iecTrueString = "true";
        /// <summary>
        /// HMI : Wert in SCL für false (Allgemein verwendeter Wert im SCL-Schema)
        /// </summary>
        public const string iecFalseString = "false";
        /// <summary>
        /// The three constants below form the text file name in GetSclSipTextInstance, e.g. code
        /// "en-En" gives "sip4_tda_en-en.xml" in the Geratyps folder.
        /// </summary>
        private const string SipTextFileBaseName = "sip4_tda_";
        private const string SipTextFileExtension = ".xml";
        private const string DefaultLanguageCode = "en-En";


		/// <param name="destObj">An AllocObject that references a FCDA with an internal address set, typically something like a Logicselektivitaez.Richt.Rueckw Lhks</param>
		/// <returns>The internal address of the given object, typically something like "PgEM1/HM1/ST/Op/ID2"</returns>
		/// <remarks>Only works for objects below a logical device, returns an empty string otherwise</remarks>
        public static string CreateIntAdr(AllocObject destObj)
        {
            // The cast on the logical device below depends on this check; an LN whose parent is
            // not an LDevice gives an empty string.
            if(destObj == null || destObj.LNBase == null || destObj.DO == null || !destObj.LNBase.Parent.IsClass(SclClassIdNet.LDevice))
            {
                return string.Empty;
            }

            // IntAdr's ToString sets the final format; the parts are the LDevice inst, the LN Id,
            // the FC and the DO and DA names.
            IntAdr internalAddress = new IntAdr();
            ///aus den Daten eine Adresse zusammenbauen
            SclLNBase parentLn = destObj.LNBase;
            internalAddress.LDevice = ((SclLDevice)parentLn.Parent).inst;
            internalAddress.LN = parentLn.Id;
            internalAddress.FC = destObj.FcName;
            internalAddress.DO = destObj.DoName;
            internalAddress.DA = destObj.DaName;

            return internalAddress.ToString();
        }

		/// <summary>
		/// Format innerhalb des AP
		/// </summary>
        public static string CreateObjectPath(SclLNBase lnBase, SclContainer obj, string DAGroupName)
        {
            string objectPath = CreateObjectPath(lnBase, obj);
            // The group name is appended only when it is neither empty nor null, e.g.
            // "IED1/AP1/LD1/LN1/Obj" plus "Grp" gives "IED1/AP1/LD1/LN1/Obj/Grp".
            if(DAGroupName != string.Empty && DAGroupName != null)
            {
                objectPath += TextHelper.GUISeparator + DAGroupName;
            }
            return objectPath;
        }
        
		/// <summary>
		/// Format innerhalb des AP: IED/AP/LDevice/LN/Objekt, wie bei ExtRefs und Privates
		/// </summary>
        public static string CreateObjectPath(SclLNBase lnBase, SclContainer obj)
        {
            if (lnBase == null || obj == null)
            {
                return string.Empty;
            }

            SclAccessPoint ap = AccessPointTools.GetParentAccessPoint(lnBase);
            SclLDevice lDevice = lnBase.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
            // Both an enclosing access point and an enclosing logical device are needed; without
            // either, no partial path is returned.
            if (ap == null || lDevice == null)
            {
                return string.Empty;
            }

            // Result is IEDname/APname/LDevice inst/LN Id/object name, and the access point's
            // parent is cast to SclIED.
            return ((SclIED)ap.Parent).name + GUISeparator + ap.name + GUISeparator +
                   lDevice.inst + GUISeparator + lnBase.Id + GUISeparator + obj.get_Value(SclNameIdNet.name);
        }

        /// <summary>
        /// Format innerhalb Topologie
        /// </summary>
        public static string CreateObjectPath(SclFCDA fcda)
        {
            if(fcda == null)
	        {
                return string.Empty;
	        }

			SclAccessPoint ap = AccessPointTools.GetParentAccessPoint(fcda);
			if (ap == null)
			{
				return string.Empty;
			}

            StringBuilder sb = new StringBuilder();
            // The LN part has no separators inside it: prefix "", lnClass "XCBR" and lnInst "1"
            // give "XCBR1".
            string objectPath = ((SclIED)ap.Parent).name + GUISeparator + ap.name + GUISeparator +
                                fcda.ldInst + GUISeparator + fcda.prefix + fcda.lnClass + fcda.lnInst;

            sb.Append(objectPath);

            // DO and DA names are added only when not empty, so an FCDA that names only an LN ends
            // at the LN part.
            if(fcda.doName != string.Empty)
	        {
                sb.Append(GUISeparator + fcda.doName);
	        }
            if(fcda.daName != string.Empty)
            {
                sb.Append(GUISeparator + fcda.daName);
            }
            return sb.ToString();
        }

		/// <summary>
		/// Format innerhalb Topologie
		/// </summary>
        public static string CreateObjectPath(SclExtRef extRef)
        {
            if (extRef == null)
            {
                return string.Empty;
            }

            SclAccessPoint ap = AccessPointTools.GetParentAccessPoint(extRef);
            if (ap == null)
            {
                return string.Empty;
            }

			string objectPath = ((SclIED)ap.Parent).name + GUISeparator + ap.name;
			// The LDevice, LN and DO parts come from the ExtRef's intAddr string; the helper
			// returns them with a leading separator so they join directly onto IED/AP.
			objectPath += GetObjectPathInfosFromIntAdr(extRef.intAddr);
			return objectPath;
        }

        public static string CreateObjectPath(SclPrivate priv)
        {
            if (priv == null)
            {
                return string.Empty;
            }

            SclAccessPoint ap = AccessPointTools.GetParentAccessPoint(priv);
            if (ap == null)
            {
                return string.Empty;
            }
            // Element 1 of the parsed Private is used as the internal address, the same role
            // intAddr has in the ExtRef overload above.
            string[] extRefInfos = PrivateTools.Parse(priv, 2);
			string objectPath = ((SclIED)ap.Parent).name + GUISeparator + ap.name;
			objectPath += GetObjectPathInfosFromIntAdr(extRefInfos[1]);
			return objectPath;
        }

		private static string GetObjectPathInfosFromIntAdr(string intAdr)
		{
			if (intAdr == string.Empty)
			{
				return string.Empty;
			}

			// Keeps parts 0, 1 and 3 and drops part 2, e.g. "PgEM1/HM1/ST/Op/ID2" gives
			// "/PgEM1/HM1/Op". An address with fewer than four parts gives an empty string, so the
			// caller's path stays at IED/AP.
			string[] intAdrParts = intAdr.Split(GUISeparator.ToCharArray());
			if (intAdrParts.Length >= 4)
			{
				string objectPath = GUISeparator + intAdrParts[0] + GUISeparator + intAdrParts[1] + GUISeparator + intAdrParts[3];
				return objectPath;
			}
			return string.Empty;
		}

        /// <summary>
        /// Erzeugung der GUI Source-Bezeichnung an sich nur AP,LDev und LN rekursiv
        /// </summary>
        public static string CreateGuiSourceName(SclLNBase lnBase, SclDO Do, string daGroupName)
        {
            if(lnBase == null || Do == null)
            {
                return string.Empty;
            }

            // The access point is found through get_Parent, whereas CreateObjectPath uses
            // AccessPointTools for the same step.
            SclAccessPoint accessPoint = lnBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            if (accessPoint == null)
            {
                return string.Empty;
            }

            StringBuilder objectPath = new StringBuilder();
            // The first segment is the access point's norm text from AccessPointTools, not the IED
            // or AP name used in CreateObjectPath.
            objectPath.Append(AccessPointTools.GetNormText(accessPoint));

            SclLDevice lDevice =  lnBase.get_Parent( SclClassIdNet.LDevice ) as SclLDevice;
            // A missing LDevice returns an empty string and drops the access point text already
            // appended.
            if(lDevice == null)
            {
                return string.Empty;
            }
            // An LDevice with an empty inst shows as "LDevice" here; the DA group is appended with
            // its prefix up to the first underscore removed.
            AppendWithSeparator (ref objectPath, GetLDeviceName( lDevice ) ) ;
            AppendWithSeparator(ref objectPath, lnBase.Id);
            AppendWithSeparator(ref objectPath, Do.name);
            objectPath.Append(GetGuiDaGroupNameWithSeparator(daGroupName));
            return objectPath.ToString();
        }

        public static string RemoveDaFromTextRef(string textRef)
        {
            if(textRef == string.Empty)
            {
                return string.Empty;
            }

            string[] textParts = textRef.Split(IntAdrSeparator.ToCharArray());
            // Only a six-part reference, the IED/AP/LDevice/LN/DO/DA layout that TextRef.ToString
            // produces, loses its last part: "I/A/L/N/D/X" gives "I/A/L/N/D". Any other part count
            // is returned unchanged.
            if(textParts.Length == 6)
            {
                return textRef.Substring(0, textRef.LastIndexOf(IntAdrSeparator));
            }
            return textRef;
        }

        public static string RemoveAPFromTextRef(string textRef)
        {
            if (textRef == string.Empty)
            {
                return string.Empty;
            }
            ArrayList removeAPinfo = new ArrayList(textRef.Split(IntAdrSeparator.ToCharArray()));
            if (removeAPinfo.Count >= 2)
            {
                // Part 1 is the access point: "I/A/L/N" gives "I/L/N". A reference with a single
                // part is returned as it is.
                removeAPinfo.RemoveAt(1);
            }
            return string.Join(IntAdrSeparator, (string[])removeAPinfo.ToArray(typeof(string)));
        }

        internal static string GetGarlalinText(SclExtRef extRef)
        {
            if(extRef == null)
            {
                return string.Empty;
            }

            return GetDestinationGarlalinText(extRef);
        }

        internal static string GetGarlalinText(SclPrivate priv)
        {
            if(priv == null)
            {
                return string.Empty;
            }
            return GetDestinationGarlalinText(priv);
        }

        /// <summary>
        /// SclPrivate und SclExtRef haben ein intAddr, dieses muss in den Text zerlegt werden
        /// </summary>
        internal static string GetDestinationGarlalinText(SclContainer dest)
        {
            if(dest == null)
            {
                return string.Empty;
            }

            // When the container has no usable internal address, the text is built from the LN
            // that contains the container; otherwise the address is resolved against the device
            // model.
            IntAdr intAdr = new IntAdr(dest);
            if(intAdr.IsEmpty)
            {
                return TextHelper.GetDestinationTextForLn( dest );
            }

            return TextHelper.GetDestinationTextForIntAdr(intAdr, dest);
        }

        private static string GetDestinationTextForLn( SclContainer dest )
        {
            // Without an enclosing LN there is no text at all, even if an access point exists.
            SclLNBase refLn = dest.get_Parent( SclClassIdNet.LNBase ) as SclLNBase;
            if(refLn == null)
            {
                return string.Empty;
            }

            StringBuilder sipText = new StringBuilder();

            SclAccessPoint refAccessPoint = dest.get_Parent( SclClassIdNet.AccessPoint ) as SclAccessPoint;
            AppendWithSeparator(ref sipText, refAccessPoint!= null ? AccessPointTools.GetGarlalinText(refAccessPoint) : GUIEmptySiprotexText );

            SclLDevice refLDevice = dest.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
            // The LDevice segment is left out completely when there is no enclosing LDevice, so
            // the result has two segments instead of three.
            if (refLDevice != null)
            {
                AppendWithSeparator(ref sipText, refLDevice.desc != string.Empty ? refLDevice.desc : GUIEmptySiprotexText);
            }
            AppendWithSeparator(ref sipText, refLn.desc!= string.Empty ? refLn.desc : GUIEmptySiprotexText);

            return sipText.ToString();
        }

        private static string GetDestinationTextForIntAdr(IntAdr intAdr, SclContainer dest)
        {
            StringBuilder sb = new StringBuilder();

            SclAccessPoint accessPoint = dest.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            AppendWithSeparator(ref sb, accessPoint != null ? AccessPointTools.GetGarlalinText(accessPoint) : GUIEmptySiprotexText );

            SclLNBase refLn = null;
            SclServer topLevelServer = dest.get_Parent(SclClassIdNet.Server) as SclServer;
            // Without an enclosing Server, the LN is looked up by name directly on the access
            // point. With a Server, the LN is looked up inside the LDevice named by the address.
            if(topLevelServer == null)
            {
                refLn = accessPoint.get_LN(intAdr.LN);
                if(refLn == null)
                {
                    // Any failed lookup returns the text built so far, so a caller may receive
                    // only the access point segment, or access point plus LDevice.
                    return sb.ToString();
                }
            }
            else
            {
                SclLDevice refLDevice = topLevelServer.get_LDevice(intAdr.LDevice);
                if (refLDevice == null)
                {
                    return sb.ToString();
                }
                AppendWithSeparator(ref sb, refLDevice.desc != string.Empty ? refLDevice.desc : GUIEmptySiprotexText);

                refLn = refLDevice.get_LN(intAdr.LN);
            }
            if(refLn == null)
            {
                return sb.ToString();
            }
            bool isLnDescEmpty = refLn.desc == string.Empty;
            AppendWithSeparator(ref sb, isLnDescEmpty? GUIEmptySiprotexText : refLn.desc);


            // aus der referenzierten Quelle den Source ins GUI schreiben
            SclDOI sourceObjectInst = refLn.get_DOI(intAdr.DO);
            // The DOI's own description wins. Only when there is no DOI, or its desc is empty, is
            // the DO of the LN's type searched by the same name.
            if(sourceObjectInst != null && sourceObjectInst.desc != string.Empty)
            {
                AppendWithSeparator(ref sb, sourceObjectInst.desc);
            }
            else
            {
                // Die Instanzdaten haben keine Sipro Texte mehr, dann muss der Typ nach den Namen abgesucht werden
                SclDO sourceObject = null;
                if (refLn.RefLNodeType != null)
                {
                    sourceObject = refLn.RefLNodeType.get_DO(intAdr.DO);
                }
                // isDescEmpty is true when a description exists, so the condition selects desc
                // when it is present and " - " when it is not.
                bool isDescEmpty = sourceObject != null && sourceObject.desc != string.Empty;
                AppendWithSeparator(ref sb, isDescEmpty? sourceObject.desc : TextHelper.GUIEmptySiprotexText);
            }

            return sb.ToString();
        }

		internal static string GetGarlalinText(SclFCDA fcda)
        {
            if(fcda == null)
            {
                return string.Empty;
            }

			// The FCDA is first resolved to the source object it points at, and the text describes
			// that source, not the FCDA itself.
			AllocObject allocObject = SclObjectFinder.GetSourceAllocObject(fcda);

            if (allocObject == null)
            {
                return string.Empty;
            }

            SclLNBase lnBase = allocObject.LNBase;
            if (lnBase == null)
            {
                return string.Empty;
            }

            SclIED iedContainingFCDA = lnBase.get_Parent( SclClassIdNet.IED) as SclIED;
            // No text is produced for FCDAs whose source IED fails the IEDTools device check.
            if (!IEDTools.IsSiemensDevice(iedContainingFCDA))
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            SclAccessPoint accessPoint = lnBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            AppendWithSeparator(ref sb, accessPoint != null ? AccessPointTools.GetGarlalinText(accessPoint) : GUIEmptySiprotexText);

            // This cast requires the source LN to sit directly under an LDevice; any other parent
            // type throws an InvalidCastException.
            string lDescTmp = ((SclLDevice)(lnBase.Parent)).desc;
            AppendWithSeparator(ref sb, lDescTmp != string.Empty ? lDescTmp : GUIEmptySiprotexText);

            // As in the DO branch above, isDescEmpty is true when the LN has a description.
            bool isDescEmpty = lnBase.desc != string.Empty;
            AppendWithSeparator(ref sb, isDescEmpty ? lnBase.desc : GUIEmptySiprotexText);

            string rawsipro = string.Empty;

            if (allocObject.DO != null)
            {
				SclDOI sourceObjectInst = lnBase.get_DOI(allocObject.DO.name);
                // If a DOI exists, its desc is used even when empty, and the type's DO desc is
                // consulted only when there is no DOI. An empty result becomes " - " below.
                rawsipro = sourceObjectInst == null ? allocObject.DO.desc : sourceObjectInst.desc;
            }

            AppendWithSeparator(ref sb, rawsipro == string.Empty ? TextHelper.GUIEmptySiprotexText : rawsipro);

            return sb.ToString();
        }

        internal static string GetGarlalinTextWithDAGroupName(SclFCDA fcda)
        {
            string intsipText = GetGarlalinText(fcda);
            string daGroupName = DataSetTools.GetDAGroupForFCDA( fcda );
            // The DA group text starts with a separator only when it is not empty, so the
            // concatenation never ends in a bare "/".
            string daGroupSipText = GetGarlalinTextForDaGroupWithSeparator(daGroupName, fcda);

            return intsipText + daGroupSipText;
        }

        internal static string GetGarlalinText( SclContainer sipTextObject )
        {
            if(sipTextObject == null)
            {
                return string.Empty;
            }

            if(sipTextObject.IsClass(SclClassIdNet.Private))
            {
                SclPrivate sclPrivateObject = (SclPrivate)sipTextObject;
                // Private elements count only when their type is exactly
                // "Siemens-Application-IntAdr"; all others give an empty string, as do classes
                // other than Private, ExtRef and FCDA.
                if(sclPrivateObject.type != "Siemens-Application-IntAdr")
                {
                    return string.Empty;
                }
               return GetGarlalinText((SclPrivate)sipTextObject);
            }
            else if( sipTextObject.IsClass( SclClassIdNet.ExtRef ))
            {
                return GetGarlalinText((SclExtRef)sipTextObject);
            }
            else if(sipTextObject.IsClass( SclClassIdNet.FCDA ))
            {
                return GetGarlalinText((SclFCDA)sipTextObject);
            }
            return string.Empty;
        }

        /// <summary>
        /// Fügt einen Separator ein
        /// </summary>
        internal static void AppendWithSeparator(ref StringBuilder builder, string text)
        {
            // The separator goes only between entries: appending "A" to an empty builder gives
            // "A", and then appending "B" gives "A/B".
            if (builder.Length > 0)
            {
                builder.Append( TextHelper.GUISeparator );
            }
            builder.Append(text);
        }

        /// <summary>
        /// Verwandelt einen String in einen int
        /// </summary>
        public static int GetSafeIntFromString(string intString)
        {
            int safeInt = 0;
            try
            {
                // Non-numeric and out-of-range input are traced and return 0, so a stored "0" and
                // bad input cannot be told apart. Only these two exception types are caught.
                safeInt = int.Parse(intString);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(ex.Message, "TextHelper.GetSafeIntFromString()");
            }
            catch (OverflowException ex2)
            {
                Trace.WriteLine(ex2.Message, "TextHelper.GetSafeIntFromString()");
            }
            return safeInt;
        }

        public static string GetGuiDaGroupName(string daGroupName)
        {
            if(daGroupName == null || daGroupName == string.Empty)
            {
                return string.Empty;
            }
            // Returns the text after the first underscore: "Grp_Alarm" gives "Alarm" and "A_B_C"
            // gives "B_C". A name without an underscore gets IndexOf -1, so the whole name is
            // returned.
            return daGroupName.Substring(daGroupName.IndexOf('_') + 1);
        }

        /// <param name="containerInSameICD">ICD-Container, in der auch die Afo ist, falls es sich um eine künstlich erzeugt AFO handelt.</param>
        public static string GetGarlalinTextForDaGroup(string daGroupName, SclContainer containerInSameICD)
        {
            string languageCode = GetLanguageCode(containerInSameICD);

            // If the language file can't be loaded, the plain GUI group name is used instead of a
            // translated text.
            SclSipText sipTextInstance = GetSclSipTextInstance(languageCode);
            if(sipTextInstance == null)
            {
                return GetGuiDaGroupName(daGroupName);
            }
            SclValueIdNet valueId = SclLinkInfos.GetValueId( daGroupName );
            // The group name is mapped to a value id, and the language text for that id is
            // returned. That text may be empty, and the WithSeparator variant then adds nothing.
            string returnValue = sipTextInstance.GetDAGroupSipText(valueId);

            return returnValue;
        }
        /// <summary>
        /// GetGarlalinTextForDaGroup mit Separator
        /// </summary>
        public static string GetGarlalinTextForDaGroupWithSeparator(string daGroupName, SclContainer containerInSameICD)
        {
            string returnValue = GetGarlalinTextForDaGroup( daGroupName, containerInSameICD );
            return returnValue == string.Empty ? string.Empty : GUISeparator + returnValue;
        }

        public static string GetGuiDaGroupNameWithSeparator(string daGroupName)
        {
            string returnValue = GetGuiDaGroupName(daGroupName);
            return returnValue == string.Empty ? string.Empty : GUISeparator + returnValue;
        }

        public static string GetLDeviceName(SclLDevice lDevice)
        {
            if(lDevice == null)
            {
                return string.Empty;
            }
            // An empty inst is shown as the fixed word "LDevice" so that the path segment is never
            // blank.
            return lDevice.inst == string.Empty ? "LDevice" : lDevice.inst;
        }

        private static string GetLanguageCode(SclContainer containerInIED)
        {
            string languageCode = DefaultLanguageCode;
            if (containerInIED == null)
            {
                return languageCode;
            }
            // The default code is used when there is no container, no enclosing IED, or the IED's
            // ICD language string is empty.
            SclIED iedContainingDaGroup = containerInIED.get_Parent(SclClassIdNet.IED) as SclIED;
            if(iedContainingDaGroup == null)
            {
                return languageCode;
            }
            string icdLanguageCode = IEDTools.GetICDLanguageString(iedContainingDaGroup);
            if(icdLanguageCode != string.Empty)
            {
                return icdLanguageCode;
            }

            return languageCode;
        }

        private static SclSipText GetSclSipTextInstance(string languageCode)
        {
            // An empty or null code falls back to the default before the cache lookup, so these
            // inputs share the default entry.
            if(languageCode == null || languageCode == string.Empty)
            {
                languageCode = DefaultLanguageCode;
            }
            if(m_sclSipTextInstances.ContainsKey(languageCode))
            {
                return m_sclSipTextInstances[languageCode] as SclSipText;
            }

            // The file name uses the lower-cased code but the cache key keeps the original case,
            // so "en-En" and "EN-EN" get separate entries that load the same file.
            string sipTxtFileName = FenbeliaRegReader.Instance.GeratypsPath + "\\" + SipTextFileBaseName + languageCode.ToLower() + SipTextFileExtension;
            SclSipText sipText = new SclSipText();
            if (!sipText.LoadXMLFile(sipTxtFileName))
            {
                // A failed load returns null without caching; callers treat null as "no
                // translation" and fall back to the raw name.
                return null;
            }

            // Hashtable.Add would throw if the key were already present; the ContainsKey check
            // above prevents this for a single caller.
            m_sclSipTextInstances.Add(languageCode, sipText);
            return sipText;
        }

        /// <summary>
        /// Erzeuge die Kurzbezeichnung für einen ReportControl, die bei Konfiguration angezeigt wird.
        /// z.B.: Ein01/LLN0.RP.URCB
        /// Ein01/LLN0.BR.URCB
        /// Ein01/LLN0.BR.URCB04
        /// </summary>
        public static string CreateReportControlReference(SclReportControl repControl, bool buffered)
        {
            if (repControl == null)
            {
                return string.Empty;
            }
            StringBuilder reportControlReference = new StringBuilder(); 
            //Ein01/ 
            SclIED iedContainingRepControl = repControl.get_Parent(SclClassIdNet.IED) as SclIED;
            if(iedContainingRepControl == null)
            {
                return string.Empty;
            }
            // The IED name is written directly before the LDevice inst with no separator between
            // them.
            reportControlReference.Append(iedContainingRepControl.name);

            //"LN0"
            SclLDevice lDevContainingRepControl = repControl.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
            if (lDevContainingRepControl == null)
            {
                // Without an enclosing LDevice only the IED name is returned, and without a direct
                // LN parent the result ends after the "/".
                return reportControlReference.ToString();
            }
            reportControlReference.Append(lDevContainingRepControl.inst);
            reportControlReference.Append('/');

            //Ein01/LN0
            SclLNBase lnContainingRepControl = repControl.Parent as SclLNBase;
            if (lnContainingRepControl == null)
            {
                return reportControlReference.ToString();
            }
            // Worked example: IED "Ein01", inst "LD0", LN "LLN0", name "URCB" and buffered true
            // give "Ein01LD0/LLN0$BR$URCB". With buffered false the middle part is "RP".
            reportControlReference.Append(lnContainingRepControl.NameId);

            //Ein01/LN0.
            reportControlReference.Append('$');
            
            //Ein01/LN0.BR  oder Ein01/LN0.RP
            if (buffered)
            {
                reportControlReference.Append("BR");
                reportControlReference.Append('$');
            }
            else
            {
                reportControlReference.Append("RP");
                reportControlReference.Append('$');
            }
            reportControlReference.Append(repControl.name);
            return reportControlReference.ToString();
        }

    }
}
