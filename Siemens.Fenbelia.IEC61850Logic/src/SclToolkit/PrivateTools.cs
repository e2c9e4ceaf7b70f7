using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
    /// <summary>
    /// A class for working with private parts of SCL objects
    /// </summary>
    public class PrivateTools
    {
        #region public consts
        /// <summary>
        /// The separator for the private content. Ex. "1|1|200","audio file|r|37482"
        /// </summary>
        public const string PrivateContentSeparator = "|";
        /// <summary>
        /// The type of a private for Application In adresses
        /// </summary>
        public const string SiemensApplicationIntAdr = "Siemens-Application-IntAdr";
        /// <summary>
        /// The type of a private for LN dependenciies
        /// </summary>
        public const string SiemensLNDependency = "Siemens-LN-Dependency";
        /// <summary>
        /// The type of a private for GOOSE ExtRefs
        /// </summary>
        public const string SiemensExtRefApplication = "Siemens-ExtRef-Application";
        /// <summary>
        /// The type of a private for DA groups
        /// </summary>
        public const string SiemensDAGroups = "Siemens-DA-Groups";
        /// <summary>
        /// The type of a private for a GSE Control Block
        /// </summary>
        public const string SiemensApplicationGSEControl = "Siemens-Application-GSEControl";
        /// <summary>
        /// The type of a private for a Report Control Block
        /// </summary>
        public const string SiemensApplicationReportControl = "Siemens-Application-ReportControl";
        /// <summary>
        /// The type of a private for a SubNetwork
        /// </summary>
        public const string SiemensApplication = "Siemens-Application";
        /// <summary>
        /// The type of a private for an App-Id-Range
        /// </summary>
        public const string SiemensAppIdRange = "Siemens-AppId-Range";
        /// <summary>
        /// The type of a private for an App-Id-Correction
        /// </summary>
        public const string SiemensAppIdCorrection = "Siemens-AppId-Correction";
        /// <summary>
        /// The type of a private for a SubNetwork description
        /// </summary>
        public const string SiemensSubnetworkDescription = "Siemens-Subnetwork-Description";
        /// <summary>
        /// The type of a private for the StandardGateway
        /// </summary>
        public const string SiemensStandardGateway = "Siemens-Standard-Gateway";
        /// <summary>
        /// The type of a private for the Default Subnet Mask
        /// </summary>
        public const string SiemensDefaultSubnetMask = "Siemens-Default-Subnet-Mask";
        /// <summary>
        /// The type of a private for the Start Address For Automatic Addressing
        /// </summary>
        public const string StartAddressForAutoAddressing = "Siemens-Start-Address";
        /// <summary>
        /// The type of a private for an IED
        /// </summary>
        public const string SiemensIedId = "Siemens-IED-Id";
        /// <summary>
        /// The type of a private for an S7 Manager Name
        /// </summary>
        public const string SiemensS7ManagerName = "Siemens-s7ManagerName";
        /// <summary>
        /// The type of a private for a DOIRef
        /// </summary>
        public const string SiemensDOIDir = "Siemens-Dir";
        /// <summary>
        /// Transmit DIRection for DOIRefs
        /// </summary>
        public const string SiemensDOIDirTx = "Tx";
        /// <summary>
        /// Receive DIRection for DOIRefs
        /// </summary>
        public const string SiemensDOIDirRx = "Rx";
        /// <summary>
        /// If DOIRef DIRection is equal to Tx then CommunicationModule identifies the inter-relay communication patnters.
        /// </summary>
        public const string SiemensIEDCommunication = "Siemens-IED-Communication";
        /// <summary>
        /// The substation device name
        /// </summary>
        public const string SiemensIEDSubstation = "Siemens-IED-Substation";
        /// <summary>
        /// The type of private for DataSetModified
        /// </summary>
        public const string SiemensDataSetModified = "Siemens-DataSetModified";
        /// <summary>
        /// The type of private for ICDLanguage
        /// </summary>
        public const string SiemensICDLanguage = "Siemens-ICD-Language";
        /// <summary>
        /// The type of private for StoragePercentageMemoryForBuffer of SiemensBRCB
        /// </summary>
        public const string SiemensBRCBStoragePercentageMemoryForBuffer = "Siemens-BRCB-StoragePercentageMemoryForBuffer";
        /// <summary>
        /// The type of private for TimeZoneBias
        /// </summary>
        public const string SiemensTimezoneBias           = "Siemens-TimezoneBias";
        /// <summary>
        /// The type of private for DaylightTimeBias
        /// </summary>
        public const string SiemensDaylightTimeBias       = "Siemens-DaylightTimeBias";
        /// <summary>
        /// The type of private for DaylightTimeTransition
        /// </summary>
        public const string SiemensDaylightTimeTransition = "Siemens-DaylightTimeTransition";
        /// <summary>
        /// The type of private for StandardTimeTransition
        /// </summary>
        public const string SiemensStandardTimeTransition = "Siemens-StandardTimeTransition";
        /// <summary>
        /// The count of numbers in the time transitions private
        /// </summary>
        public const int TimeTransistionPropCount = 4;
        /// <summary>
        /// The Monthindex in the transition privates
        /// </summary>
        public const int TimeTransitionMonthIndex = 0;
        /// <summary>
        /// The Weekindex in the transition privates
        /// </summary>
        public const int TimeTransitionWeekIndex = 1;
        /// <summary>
        /// The Weekdayindex in the transition privates
        /// </summary>
        public const int TimeTransitionWeekdayIndex = 2;
        /// <summary>
        /// The Timeindex in the transition privates
        /// </summary>
        public const int TimeTransitionTimeIndex = 3;
        /// <summary>
        /// The type of a private for the ControlBlockStorage
        /// </summary>
        public const string SiemensControlBlockStorage = "Siemens-ControlBlockStorage";
        /// <summary>
        /// The type of a private for the PredefinedControlBlock
        /// </summary>
        public const string SiemensPredefinedControlBlock = "Siemens-PredefinedControlBlock";
        /// <summary>
        /// The type of a private for the SNTP Settings
        /// </summary>
        public const string SiemensSNTP = "Siemens-SNTP";
        /// <summary>
        /// Count of Properties of SubApplication-Private
        /// </summary>
        public const int PrivateSubApplicationPropCount = 5;
        /// <summary>
        /// Count of Properties of SubReportApplication-Private
        /// </summary>
        public const int PrivateSubReportApplicationPropCount = 4;
        /// <summary>
        /// Count of Properties of ApplicationGSEControl-Private
        /// </summary>
        public const int ApplicationGseControlPropCount = 2;
        /// <summary>
        /// Count of Properties of ApplicationReportControl-Private
        /// </summary>
        public const int ApplicationReportControlPropCount = 4;
        /// <summary>
        /// Count of Properties of Application-IntAdr Private
        /// </summary>
        public const int PrivateApplicationInAdrPropCount = 4;
        /// <summary>
        /// The number of properties of an ExtRef-Application private
        /// </summary>
        public const int ExtRefApplicationPropCount = 4;
        #endregion

        #region public methods
        /// <summary>
        /// Splits the private content into the containing parts.
        /// </summary>
        /// <param name="content">The private content</param>
        /// <returns>The string[] with the single elements</returns>
        public static string[] Split(string content)
        {
            // Splitting is done on '|' only. An empty string gives one empty element, and adjacent
            // separators give empty elements.
            return content.Split(PrivateContentSeparator.ToCharArray());
        }

        /// <summary>
        /// Parses the content of the given <see cref="SclPrivate"/> into an appropriate array.
        /// </summary>
        /// <param name="priv">The private to parse</param>
        /// <param name="count">The count of properties in this private</param>
        /// <returns>The properties of the private</returns>
        public static string[] Parse(SclPrivate priv, int count)
        {
            // Padding with empty strings guarantees at least count elements, so callers can index
            // up to count-1. Longer content is kept as it is, not cut short.
            ArrayList retVal = new ArrayList(Split(priv.Content));
            if (retVal.Count < count)
            {
                while (retVal.Count < count) retVal.Add(string.Empty);
                Siemens.EVDAVIO.Trace.WriteLine("Beim Parsen eines Private-Elements vom Typ '"
                    + priv.type + "' wurden weniger Substrings zurückgegeben als erwartet. Es wurden Dummy-Strings erzeugt.");
            }
            return (string[])retVal.ToArray(typeof(string));
        }

        /// <summary>
        /// Parses the given string into an appropriate array.<para/>
        /// In contrast to <see cref="Parse"/>, this function may only be called on parts of private elements. For private
        /// elements use only parse because parse supports error handling.
        /// </summary>
        /// <param name="content">The content to parse</param>
        /// <param name="count">The count of properties in this private</param>
        /// <returns>The properties of the private</returns>
        public static string[] ParseContent(string content, int count)
        {
            // Same padding as Parse, but for a bare content string, so only a generic trace
            // message can be written.
            ArrayList retVal = new ArrayList(Split(content));
            if (retVal.Count < count)
            {
                while (retVal.Count < count) retVal.Add(string.Empty);
                Siemens.EVDAVIO.Trace.WriteLine("Beim Parsen eines Private-Contents wurden weniger Substrings zurückgegeben als erwartet. Es wurden Dummy-Strings erzeugt.");
            }
            return (string[])retVal.ToArray(typeof(string));
        }

        /// <summary>
        /// Composes all given properties into a private content string
        /// </summary>
        /// <param name="fields">The properties</param>
        /// <returns>The composed string</returns>
        public static string ComposeContent(params string[] fields)
        {
            // Every field is written with a trailing separator, and the last one is removed
            // afterwards. For example "1", "1", "200" gives "1|1|200".
            System.Text.StringBuilder sb = new StringBuilder();
            foreach (string s in fields)
            {
                sb.Append(s + PrivateContentSeparator);
            }
            sb.Remove(sb.Length - PrivateContentSeparator.Length, PrivateContentSeparator.Length);
            return sb.ToString();
        }

        /// <summary>
        /// Changes a private content string.
        /// </summary>
        /// <param name="priv">private to change c.</param>
        /// <param name="pos">position of substing</param>
        /// <param name="NewValue">new value</param>
        /// <returns>the old value</returns>
        public static string ChangeContent(SclPrivate priv, int pos, string NewValue)
        {
            // Parsing with pos+1 pads the content, so writing beyond its current length works. For
            // example changing position 3 of "a|b" gives "a|b||x" and returns "".
            string[] items = Parse(priv, pos + 1);
            string retVal = items[pos];
            items[pos] = NewValue;
            priv.Content = ComposeContent(items);
            return retVal;
        }

        /// <summary>
        /// Returns the private with the requested type.
        /// </summary>
        /// <param name="privates">The privates to search in.</param>
        /// <param name="privType">The private type.</param>
        /// <returns>The private or null if not found.</returns>
        public static SclPrivate GetPrivateByType(SclPrivate[] privates, string privType)
        {
            // A null or empty array, or an empty type, returns null without searching. Only the
            // first Private of the matching type is returned.
            if (privates == null || privates.Length < 1 || privType == string.Empty)
            {
                return null;
            }
            foreach (SclPrivate p in privates)
            {
                if (p.type == privType)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the private content with the requested type or an empty string if the type could not be found.
        /// </summary>
        /// <param name="privates">The privates to search in.</param>
        /// <param name="privType">The private type.</param>
        /// <returns>The private content or an empty string if not found.</returns>
        public static string GetPrivateContentByType(SclPrivate[] privates, string privType)
        {
            // Same rules as GetPrivateByType, but an empty string is returned in place of null.
            if (privates == null || privates.Length < 1 || privType == string.Empty)
            {
                return string.Empty;
            }
            foreach (SclPrivate p in privates)
            {
                if (p.type == privType)
                {
                    return p.Content;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the private content at the requested position with the requested type or an empty 
        /// string if the type could not be found.
        /// </summary>
        /// <param name="privates">The privates to search in.</param>
        /// <param name="privType">The private type.</param>
        /// <param name="index">The requested index.</param>
        /// <returns>The private content or an empty string if not found.</returns>
        public static string GetPrivateContentByTypeIndex(SclPrivate[] privates, string privType, int index)
        {
            // A negative index returns an empty string. Parsing with index+1 pads the content, so
            // an index past the end also gives an empty string.
            if (privates == null || privates.Length < 1 || privType == string.Empty || index < 0)
                return string.Empty;
            foreach (SclPrivate p in privates)
            {
                if (p.type == privType)
                    return Parse(p, index + 1)[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns an equivalent SclPrivate from the children of the given parent by seeking only for the type and content.
        /// Usually this can be used to find if there is already a Private that equals the given equivalent.
        /// </summary>
        /// <param name="parent">Container to search for children in</param>
        /// <param name="equivalent">SclPrivate containing the type and content of the SclPrivate that you are looking for</param>
        /// <returns>The found Private or null if not available</returns>
        public static SclPrivate GetEquivalentPrivate(SclContainer parent, SclPrivate equivalent)
        {
            if (parent == null || equivalent == null)
                return null;
            foreach (Scl child in parent.Children)
            {
                SclPrivate priv = child as SclPrivate;
                if (priv != null)
                {
									// Two BRCB buffer Privates count as equivalent when their
									// first field matches, even if the remaining content differs.
									if (priv.type == SiemensBRCBStoragePercentageMemoryForBuffer && equivalent.type == SiemensBRCBStoragePercentageMemoryForBuffer
									&& PrivateTools.Parse(priv, 2)[0] == PrivateTools.Parse(equivalent, 2)[0])
									{
										return priv;
									}

                    // Every other type needs both the type and the whole content string to match
                    // exactly.
                    if (priv.type == equivalent.type && priv.Content == equivalent.Content)
                        return priv;
                }
            }
            return null;
        }
        #endregion public methods

        #region constructor
        /// <summary>
        /// Creates a new class.
        /// </summary>
        protected PrivateTools()
        {
        }

        #endregion
    }
}
