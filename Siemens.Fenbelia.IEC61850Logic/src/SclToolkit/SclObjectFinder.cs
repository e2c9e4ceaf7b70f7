using System;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
    {
    /// <summary>
    /// Summary description for SclFinder.
    ///<para>Stellt verschiedene Suchoperationen im Baum des geladenen Scl-Objektes zur Verfügung.</para>
    /// </summary>
    public class SclObjectFinder
        {
        /// <summary>
        /// Zeichen, das die Primitiven im Struktur-Namen trennt z.B. DO.CO.DA.BDA
        /// </summary>
        private const char IdentStringSeparator = '/';

        /// <summary>
        /// Nur statische Methoden, darum ist Instantiierung verboten
        /// </summary>
        protected SclObjectFinder()
            {
            }

        #region KOMPATIBILITÄTEN WEGEN FCV-OBJEKT-KLASSE
        /// <summary>
        /// Die vom Scl-Objects gehaltene SCL in der Firmen-Scl-Version (Version automatisch gewandelt!)
        /// </summary>
        /// <value></value>
        public static SclSCL ScdScl
            {
            get
                {
                // Every static lookup in this class reads the current root from the file manager
                // singleton. A null root makes the lookups return null or false.
                return Control.SclFileManager.Instance.ScdRoot;
                }
            }

        /// <summary>
        /// Liefert die Datenobjektinstanz zu einem gegebenen Logischen Knoten aus den Bausteintyp.
        /// </summary>
        /// <param name="DO">Das SCL-Datenobjekt aus dem Bausteintyp</param>
        /// <param name="lnbase">Der SCL-Logische Knoten</param>
        /// <returns>Datenobjektinstaz des LNs</returns>
        public static SclDOI GetDOI(SclDO DO, SclLNBase lnbase)
            {
            if (DO == null || lnbase == null)
                {
                return null;
                }

            // The DOI is found by the DO's name on the given LN, so the DO and the LN must belong
            // to the same LN type.
            return lnbase.get_DOI(DO.name);
            }

        /// <summary>
        /// Exakt ein DO entweder aus einer LN-Type oder einer Daten-Instanz zurückliefern.
        /// </summary>
        public static SclDO ConvertToDO(SclContainer anyContainer)
            {
            if (anyContainer == null)
                {
                return null;
                }
            if (anyContainer.ClassId == SclClassIdNet.DO)
                {
                return anyContainer as SclDO;
                }
            else if (anyContainer.ClassId == SclClassIdNet.DOI)
                {
                return (anyContainer as SclDOI).DO;
                }
            return null;
            }
        #endregion KOMPATIBILITÄTEN WEGEN FCV-OBJEKT-KLASSE

        #region NEW in Q

        /// <summary>
        /// Liefert die Substation(nur 1) des Objects.
        /// </summary>
        /// <returns>die Substation oder null wenn keine oder mehr als 1 vorhanden</returns>
        public static SclSubstation GetSubstation()
            {
            if (Control.SclFileManager.Instance.ScdRoot == null)
                {
                return null;
                }
            // Only exactly one substation is returned. None or several both give null after the
            // trace message.
            if (Control.SclFileManager.Instance.ScdRoot.SubstationCount == 1)
                {
                return Control.SclFileManager.Instance.ScdRoot.Substations[0];
                }
            Trace.WriteLine("BasicTools.GetSubstation(): Anzahl der Substations ungleich eins!");
            return null;
            }

        /// <summary>
        /// Liefert alle LNs eines AccessPoints (als LN direkt im AP oder in LDevice in Server mittels LN instatiiert)
        /// </summary>
        public static ArrayList GetAllLNs(SclAccessPoint ap)
            {
            ArrayList lns = new ArrayList();
            if (ap == null)
                {
                return lns;
                }
            // When the server has LDevices, LNs held directly on the access point are not added,
            // and the reverse also holds. An LDevice without LNs adds nothing.
            if (ap.Server != null && ap.Server.LDeviceCount > 0)
                {
                foreach (SclLDevice lDev in ap.Server.LDevices)
                    {
                    if (lDev.LNBaseCount > 0)
                        {
                        lns.AddRange(lDev.LNBases);
                        }
                    }
                }
            else
                {
                lns.AddRange(ap.LNs);
                }
            return lns;
            }

        /// <summary>
        /// Collate all LNs of a subnetwork - collect the LNs of all participating ACs.
        /// </summary>
        public static ArrayList GetAllLNs(SclSubNetwork subnet)
            {
            ArrayList lns = new ArrayList();
            if (subnet == null)
                {
                return lns;
                }
            // LNs are appended per access point in the order returned for the subnetwork. An LN is
            // not removed when it appears twice.
            foreach (SclAccessPoint ap in SubnetworkTools.GetAllAccessPoints(subnet))
                {
                lns.AddRange(GetAllLNs(ap));
                }
            return lns;
            }

        /// <summary>
        /// Sucht vom Stamm des Scl-Modell-Baumes aus einen verschachtelten Identifizierer der Basisobjekte target ab.
        /// </summary>
        /// <param name="targetPath">Identifiziererpfad zum Zielobjekt beginnend beim Stamm des SCL-Modell-Baumes</param>
        /// <returns>Zielobjekt</returns>
        public static SclContainer ResolveIdStructArray(SclIdStructNet[] targetPath)
            {
            if (targetPath == null)
                {
                return null;
                }
            if (ScdScl == null)
                {
                return null;
                }
            // Resolution starts at the parent of the root, so a path whose first element is the
            // SCL root itself can be matched as its child. Without a parent nothing can be
            // resolved.
            if (ScdScl.Parent == null)
                {
                return null;
                }
            // A one-element path naming the root class returns the root directly, because the
            // parent lookup would not yield it.
            if (targetPath.Length == 1 && targetPath[0].ClassId == SclClassIdNet.SCL)
                {
                return ScdScl; // Stamm selbst gesucht
                }
            return ScdScl.Parent.GetChildByIdStructArray(targetPath);
            }

        /// <summary>
        /// Liefert Zugriff auf den Kommunikationsteil.
        /// </summary>
        /// <returns>der Kommunikationsteil</returns>
        public static SclCommunication GetCommunicationSection()
            {
            SclSCL scl = Control.SclFileManager.Instance.ScdRoot;
            SclCommunication comm = null;
            if (scl != null)
                {
                if (scl.Communication != null)
                    { // Es muss ein Kommunikationsteil vorhanden sein.
                    comm = scl.Communication;
                    }
                else
                    {
                    Trace.WriteLine("Keine Communication Sektion vorhanden!");
                    }
                }
            return comm;
            }

        /// <summary>
        /// Now this Factory method works for LN and LN0 in a Type or an Instance!
        /// </summary>
        /// <param name="fcda">FCDA im Datensatz einer Instanz oder eines Bausteintypes eines LN oder LNO</param>
        /// <returns>CDC der referenzierten Instanz des Logischen Knotens oder das Def-Value beim Exception-Fall</returns>
        public static SclValueIdNet GetCDC(SclFCDA fcda)
            {
            // The source LN must have a type, because the CDC is read from the DO type reached
            // through that LN type.
            if (fcda == null || fcda.RefLNBase == null || fcda.RefLNBase.RefLNodeType == null)
                {
                return SclValueIdNet.NONE;
                }
            AllocObject allocObj = GetSourceAllocObject(fcda);
            if (allocObj == null)
                { // Fehlerfall!
                return SclValueIdNet.NONE;
                }
            // If the DO has no DO type, the empty string goes to GetValueId.
            string cdcString = GetCDC(allocObj.DO);
            return SclLinkInfos.GetValueId(cdcString);
            }

        /// <summary>
        /// Konvertiert aus der DO-Object-Instanz des LN bzw. dem Container-Object des DO-Types den zugehörigen CDC.
        /// </summary>
        ///  <param name="Do">Logisches Knoteobjektobjekt oder Mapping dafür aus einem Type</param>
        ///  <returns>CDC des SCL-Datenobjektes des Bausteintypes oder der Instanz oder String.Empty</returns>
        public static string GetCDC(SclDO Do)
            {
            if (Do == null || Do.RefDOType == null)
                {
                return string.Empty;
                }
            return Do.RefDOType.cdc;
            }

        /// <summary>
        /// Sucht im LN-Type vom Datum-Objekt-Cont ausgehend (also nicht im Dateninstanz-Baum bzw Bus)! und liefert ggf den AllocObject 
        /// </summary>
        /// <param name="lnType">LN-Type des LNs</param>
        /// <param name="name">Full Name of element starting from DO & may contain dots</param>
        /// <param name="obj">AllocObject with the "found" object (if recursive operation: it is a "runner" in recursion!)</param>
        /// <returns>true, wenn es ein Datum im DOType (aber nicht in einem DA oder SDO) gibt, 
        /// bei K. werden alle DOs einer LN betrachtet ausgehend vom LN-Type</returns>
        public static bool AllocObjectExists(SclLNodeType lnType, string name, ref AllocObject obj)
            {
            if (lnType == null || name == null || name == string.Empty)
                {
                return false;
                }

            // Trying to find DO by full name in LN-Type:
            SclDO Do = lnType.get_DO(name);
            if (Do != null)
                {
                if (obj != null)
                    { // Zurückgeben des Allokationsobjektes! (evtl. im Rekursions-Prozess!)
                    // obj is a runner shared through the recursion. Each level sets DO or DA, or
                    // appends SDO or BDA, so on success it holds the full path. On failure it may
                    // still hold the levels set before the failing one, and callers must not rely
                    // on it after false.
                    obj.DO = Do;
                    }
                return true;
                }
            // Wenn in DOType nicht gefunden, vorne einen Bezeichner abschneiden, damit das Teilstück des Restnamens weiter unten untersucht werden kann:
            if (ContainsSeparator(name) == false)
                { // Ausstieg: Namensbezeichner und -rest sind "leer"!
                return false;
                }
            string beforeSeparator = SplitByFirstSeparator(ref name); // Name kürzt sich dabei ab und enthält ab jetzt nur noch den Rest namens name!

            Do = lnType.get_DO(beforeSeparator);
            if (Do != null)
                {
                if (obj != null)
                    { // Verwalten des cumulierten Allokationsobjektes! (evtl. im Rekursions-Prozess!)
                    obj.DO = Do;
                    }
                // Ausgehend von einem "Umat"-Type: Prüfen der Existenz des Restnamen-Referenzobjektes in diesem DA- bzw. DA-Type:
                return AllocObjectExists(Do.RefDOType, name, ref obj); // Rekursion
                }
            else
                { // Ausstieg: DO nicht vorhanden im rekursiven Typ!
                return false;
                }
            }

        /// <summary>
        /// Kompliziertere Prüfung, ob ein weiteres Datum existier inkl. seiner statisch bekannten Datenattribute / SDOs, wie cdc bsp. DAType bzw cdc im DOType.
        /// </summary>
        /// <param name="doType">Vom einem DO-Type ausgehend</param>
        /// <param name="name">Aufgelöster (ggf. ; getrennter) Name mit dem ersten "Namensteil" von links beginnend</param>
        /// <param name="obj">AllocObject with the "found" object (if recursive operation: it is a "runner" in recursion!)</param>
        /// <returns>true, wenn name existiert</returns>
        public static bool AllocObjectExists(SclDOType doType, string name, ref AllocObject obj)
            {
            if (doType == null || name == null || name == string.Empty)
                {
                return false;
                }

            // Zunächst im Milieu dieses DO-Types suchen:
            SclDA Da = doType.get_DA(name);
            if (Da != null)
                { // DA zurückgeben!
                if (obj != null)
                    {
                    obj.DA = Da;
                    }
                return true;
                }
            // Es ist kein DA in diesem DO-Type (in diesem Namenskontext).
            if (ContainsSeparator(name) == false)
                { // Es ist kein DA, keine SDO mehr!
                // A last segment that is not a DA may still be an SDO. A plain name without a dot
                // therefore resolves to a data object, not an attribute.
                SclSDO Sdo = doType.get_SDO(name);
                if (Sdo == null)
                    { // Es ist kein SDO!
                    return false;
                    }
                if (obj != null)
                    {
                    obj.AppendSDO(Sdo); // Cumulative!!
                    } 
                return true; // Na dann ist's ein Datum und kein Datenattribut!
                }
            // Wenn in DOType kein DA gefunden, vorne alles bis vor den ersten Punkt abschneiden, damit das Teilstück des Restnamens weiter unten untersucht werden kann:
            string beforeSeparator = SplitByFirstSeparator(ref name); // Name kürzt sich dabei ab und enthält ab jetzt nur noch den Rest namens name!

            Da = doType.get_DA(beforeSeparator);
            if (Da != null)
                { // Wenn der 1. Teil des Namens einen DA Identifiziert:
                if (obj != null)
                    { // Cummulative!
                    obj.DA = Da;
                    }
                // dann sind wir im DA-Type, bzw hier "nur" um DA-Type erweitert
                return AllocObjectExists(Da.RefDAType, name, ref obj); // Rekursion mit Richtung von links nach rechts im Datenexistensbaum! (cumulative!)
                }
            else
                {
                SclSDO Sdo = doType.get_SDO(beforeSeparator);
                if (Sdo == null)
                    {// Der erste Teil des Namens ist weder ein DA, noch ein SDO:
                    return false; // Ende!
                    }
                if (obj != null)
                    { // Cummulative!
                    obj.AppendSDO(Sdo);
                    }
                // The first segment is tried as a DA before it is tried as an SDO. On a name clash
                // the DA path wins.
                return AllocObjectExists(Sdo.RefDOType, name, ref obj); // Rekursion mit Richtung von links nach rechts im Datenexistensbaum!  (cumulative!)
                }
            }

        /// <summary>
        /// Sonderversion, prüft nur die letzte Iterations-Stufe, d.h. angefangen bei einem DA-Typ sind nur BDA's als Namensteile erlaubt.
        /// </summary>
        public static bool AllocObjectExists(SclDAType daType, string name, ref AllocObject obj)
            {
            if (daType == null || name == null || name == string.Empty)
                {
                return false;
                }

            // Zunächst im Milieu dieses DA-Types suchen:
            SclBDA Bda = daType.get_BDA(name);
            if (Bda != null)
                { // BDA Gefunden: zurückgeben!
                if (obj != null)
                    {
                    obj.AppendBDA(Bda); // CUMULATIVE!
                    }
                return true;
                }
            // Es ist kein BDA in diesem DA-Type (in diesem Namenskontext).
            if (ContainsSeparator(name) == false)
                { // Letztes Blatt des Namens erreicht!
                return false;
                }
            // Wenn in DAType kein BDA gefunden, vorne den ersten Namens-Teil von links  abschneiden, damit das Teilstück des Restnamens weiter unten untersucht werden kann:
            string beforeSeparator = SplitByFirstSeparator(ref name); // Name kürzt sich dabei ab und enthält ab jetzt nur noch den Rest namens name!

            Bda = daType.get_BDA(beforeSeparator);
            if (Bda == null)
                { // Ausstieg rekursiv.
                return false;
                }
            if (obj != null)
                { // CUMULATIVE!
                obj.AppendBDA(Bda);
                }

            // Nach unten in der Rekursion wird nur noch der Name geprüft, nicht wieder der Type...
            return AllocObjectExists(Bda.RefDAType, name, ref obj); // Rekursion mit Richtung von links nach rechts im Datenexistensbaum!
            }

        /// <summary>
        /// Suche im DO-Type.
        /// </summary>
        /// <param name="Do">Ausgehend vom LN-Base-Object-Instanz-Datenobjekt!</param>
        /// <param name="daName">full name</param>
        /// <returns>das SclDA oder null</returns>
        private static SclDA GetDaByFullName(SclDO Do, string daName)
            {
            if (Do == null || Do.RefDOType == null)
                {
                return null;
                }
            return GetDaByFullName(Do.RefDOType, daName);
            }

        /// <summary>
        /// Suche von Datenattribut-Typen ausgehend bzw. umläuft alle SDO's rekursiv.
        /// </summary>
        /// <param name="doType">Ausgehend vom DO-Type</param>
        /// <param name="daName">full name</param>
        /// <returns>das SclDA oder null</returns>
        private static SclDA GetDaByFullName(SclDOType doType, string daName)
            {
            // A null daName is not caught here. It reaches get_DA and ContainsSeparator, and that
            // last call treats null as containing no dot.
            if (doType == null || daName == string.Empty)
                {
                return null;
                }
            // Zunächst im Milieu dieses DO-Types suchen:
            SclDA Da = doType.get_DA(daName);
            if (Da != null)
                { // Huay!
                return Da;
                }
            // Es ist kein DA in diesem DO-Type (in diesem Namenskontext).

            // Wenn in DOType kein DA gefunden, vorne alles bis vor den ersten Punkt abschneiden, damit das Teilstück des Restnamens weiter unten untersucht werden kann:
            string firstNameElement = daName;
            if (ContainsSeparator(daName))
                {
                firstNameElement = SplitByFirstSeparator(ref daName); // Name kürzt sich dabei ab und enthält ab jetzt nur noch den Rest namens name!
                }

            // A type with neither SDOs nor DAs cannot hold the name, so probing ends early.
            if (doType.SDOCount == 0 && doType.DACount == 0)
                { // Es gib keine weiteren DA's, die man über probing finden kann:
                return null;
                }
            SclSDO Sdo = doType.get_SDO(firstNameElement);
            if (Sdo != null)
                {
                // An SDO segment recurses with the shortened rest name into the SDO's DO type.
                return GetDaByFullName(Sdo.RefDOType, daName); // Rekursion mit Richtung von links nach rechts im Datenexistensbaum!
                }
            else
                {
                // If the first segment is no SDO, only that segment is looked up as a DA, and the
                // rest of the name is dropped. "q.x" therefore returns DA "q" when "q" is a DA of
                // this type.
                return doType.get_DA(firstNameElement);
                }
            }

        /// <summary>
        /// Ist name zusammengesetzt wie x.y.z
        /// </summary>
        /// <param name="text">Zu prüfender Text</param>
        /// <returns>true, wenn text von Punkten separierte Teile beinhaltet</returns>
        private static bool ContainsSeparator(string text)
            {
            // The parser splits names on '.', while identity strings use IdentStringSeparator '/'.
            // Both forms appear in this class, and the two are not interchangeable.
            return text != null && text != string.Empty && text.IndexOf(".") != -1;
            }

        /// <summary>
        /// i.e. x.y.z => 'x' returnd and textWithSeparator := 'y.z'
        /// </summary>
        /// <param name="textWithSeparator">To Parse and new Part removed.</param>
        /// <returns>first test part</returns>
        private static string SplitByFirstSeparator(ref string textWithSeparator)
            {
            // Precondition: the text contains a '.', which callers check with ContainsSeparator
            // first. Otherwise IndexOf returns -1 and Substring throws. Example: "a.b.c" returns
            // "a" and leaves "b.c" in the ref argument.
            int i = textWithSeparator.IndexOf(".");
            string first = textWithSeparator.Substring(0, i);
            textWithSeparator = textWithSeparator.Substring(i + 1);
            return first;
            }

        /// <summary>
        /// Liefert alle von einem gegebenen SCLDO aus erreichbaren DAs (rekursiv über SDOs).
        /// </summary>
        /// <param name="Do">Das SCLDO im Baustein</param>
        /// <returns>Liste von atomaren DAs.</returns>
        [Obsolete]
        public static SclDA[] GetDAs(SclDO Do)
            {
            if (Do == null || Do.RefDOType == null)
                {
                return null;
                }
            return GetDAs(Do.RefDOType);
            }

        /// <summary>
        /// Liefert alle von einem gegebenen SCLDO aus erreichbaren DAs (rekursiv über SDOs).
        /// </summary>
        /// <param name="doType">DO-Type</param>
        /// <returns>Liste von atomaren DAs.</returns>
        [Obsolete]
        public static SclDA[] GetDAs(SclDOType doType)
            {
            ArrayList da = new ArrayList();
            // When the type has any DA, only its own DAs are returned and its SDOs are not
            // visited. The recursion into SDOs happens only for types without DAs.
            if (doType.DACount > 0)
                {
                return doType.DAs;
                }
            if (doType.SDOCount > 0)
                {
                foreach (SclSDO SDO in doType.SDOs)
                    {
                    if (SDO.RefDOType != null)
                        {
                        da.AddRange(GetDAs(SDO.RefDOType));
                        }
                    }
                }
            return da.ToArray(typeof(SclDA)) as SclDA[];
            }

        /// <summary>
        /// Überprüft, ob ein DA in einem DO existiert.
        /// </summary>
        /// <param name="Do">DO-Instanz/Baustein zu der ein DA enthalten sein soll.</param>
        /// <param name="doName">full Name von dem DO in dem der DA sein soll.</param>
        /// <param name="daName">Name des DA.</param>
        /// <returns>true wenn der DA existiert.</returns>
        public static bool DaExists(SclDO Do, string doName, string daName)
            {
            // The DO must belong to an LN type, because the name is resolved from that LN type.
            // DOs seen through an instance are rejected.
            if (Do == null || !(Do.Parent is SclLNodeType))
                {
                return false;
                }
            // The full path is built as "doName.daName". An empty daName leaves a trailing dot,
            // and the first segment then has to split off.
            string text = doName + "." + daName;
            AllocObject obj = null;
            SclLNodeType doType = (SclLNodeType)Do.Parent;
            return AllocObjectExists(doType, text, ref obj);
            }

        /// <summary>
        /// Liefert ein Datum aus einem Logischen Knoten-Type ausgehend von einem Namen. Bei DOI-Instanzen nicht verwendbar!
        /// </summary>
        /// <param name="lnType">Type eines Logischen Knotens.</param>
        /// <param name="doName">name eines DOs in diesem LN.</param>
        /// <returns>DO-Objektinstanz</returns>
        public static SclDO GetDoByFullName(SclLNodeType lnType, string doName)
            {
            if (lnType == null || doName == null || doName == string.Empty)
                {
                return null;
                }
            // wg. Performance nicht mit AllocObjext-Mechanismus !!! Causal: Dort viel Laubimofa in der Rekursion!
            if (ContainsSeparator(doName))
                {
                return lnType.get_DO(SplitByFirstSeparator(ref doName));
                }
            else
                {
                return lnType.get_DO(doName);
                }
            }

        #endregion NEW in Q

        #region IntAdr-Functions

        /// <summary>
        /// ExternRef oder SCLPrivate suchen damit hier verarbeiten.
        /// </summary>
        /// <param name="extRef">ExtRef</param>
        /// <param name="daMandatory">true, wenn das Attribut da vorhanden sein muss.</param>
        /// <returns>Objektinstanz in der SCLLN-Instanz-Struktur</returns>
        public static AllocObject GetContainerReferencedByIntAdr(SclExtRef extRef, bool daMandatory)
            {
            if (extRef == null)
                { //Fehler!
                return null;
                }
            return GetAllocObjectReferencedByIntAdr(extRef, daMandatory);
            }

        /// <summary>
        /// ExternRef oder SCLPrivate suchen damit hier verarbeiten.
        /// </summary>
        /// <param name="priv">Private Container mit Pseudoreferenz</param>
        /// <param name="daMandatory">true, wenn das Attribut da vorhanden sein muss.</param>
        /// <returns>Objektinstanz in der SCLLN-Instanz-Struktur</returns>
        public static AllocObject GetContainerReferencedByIntAdr(SclPrivate priv, bool daMandatory)
            {
            if (priv == null)
                { //Fehler!
                return null;
                }
            return GetAllocObjectReferencedByIntAdr(priv, daMandatory);
            }

        /// <summary>
        /// Versucht, das Objekt aufzulösen, auf welches das IntAdr-Attribut einer ExtRef oder eines SCLPrivate verweist. Wird DA nicht verwendet, ist
        /// das Zielobjekt das FC-Objekt.
        /// </summary>
        /// <param name="extRefOrPrivate">ExtRef</param>
        /// <param name="daMandatory">true, wenn das Attribut da vorhanden sein muss.</param>
        /// <returns>Objektinstanz in der SCLLN-Instanz-Struktur</returns>
        private static AllocObject GetAllocObjectReferencedByIntAdr(SclContainer extRefOrPrivate, bool daMandatory)
            {
            // Only ExtRef and Private containers carry the internal address used here. Any other
            // class gives null before parsing.
            if (extRefOrPrivate.IsClass(SclClassIdNet.ExtRef) == false && extRefOrPrivate.IsClass(SclClassIdNet.Private) == false)
                {
                return null;
                }
            IntAdr intAdr = new IntAdr();
            intAdr.ExtractFrom(extRefOrPrivate);
            if (intAdr.IsValid == false)
                {
                return null;
                }

            // The LDevice named in the address is searched only in the server of the access point
            // enclosing the container.
            SclAccessPoint server = extRefOrPrivate.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            if (server == null || server.Server == null)
                {
                return null;
                }

            SclLDevice lDevice = server.Server.get_ChildById(SclClassIdNet.LDevice, intAdr.LDevice) as SclLDevice;
            if (lDevice == null)
                {
                return null;
                }
            SclLNBase lnBase = lDevice.get_ChildById(SclClassIdNet.LNBase, intAdr.LN) as SclLNBase;
            if (lnBase == null || lnBase.RefLNodeType == null)
                {
                return null;
                }
            // The DO comes from the LN type, not from DOI instances, so the result is a type path.
            SclDO Do = lnBase.RefLNodeType.get_DO(intAdr.DO);
            if (Do == null)
                {
                return null;
                }
            SclDA da = GetDaByFullName(Do, intAdr.DA);
            if (da == null)
                {
                // With daMandatory false a missing or empty DA still yields an object, with DA
                // null and LN and DO set.
                if (daMandatory == true)
                    {
                    return null;
                    }
                }
            return new AllocObject(lnBase, Do, da); // Gefunden!
            }

        #endregion IntAdr-Functions

        #region Sekundärstruktur

        /// <summary>
        /// Liefert die Liste der SclContainer-Objekte, die eine Referenz auf den übergebenen Container enthalten.
        /// </summary>
        /// <param name="referencedContainer">Container</param>
        /// <param name="typeOfReferencingContainer">type des referenzierenden containers</param>
        /// <returns>liste der container, die die referenz enthalten</returns>
        public static ArrayList GetReferencingContainersByType(SclContainer referencedContainer, SclClassIdNet typeOfReferencingContainer)
            {
            // This is the only method here that throws on null input.
            // GetFirstReferencingContainerByType checks for null itself and returns null instead.
            if (referencedContainer == null)
                {
                throw new ArgumentNullException("referencedContainer", "null is not allowed for this parameter");
                }
            ArrayList list = new ArrayList();
            foreach (SclRef _ref in referencedContainer.RefList)
                {
                // Every reference's parent is filtered by class. The order follows RefList.
                if (_ref.Parent.IsClass(typeOfReferencingContainer))
                    {
                    list.Add(_ref.Parent);
                    }
                }
            return list;
            }

        /// <summary>
        /// Gibt den ersten Container zurück der die übergebene Referenz enthält.
        /// </summary>
        /// <param name="referencedContainer">Referenz</param>
        /// <param name="typeOfReferencingContainer">typeOfReferencingContainer</param>
        /// <returns>Erster Container mit Referenz</returns>
        public static SclContainer GetFirstReferencingContainerByType(SclContainer referencedContainer, SclClassIdNet typeOfReferencingContainer)
            {
            if (referencedContainer == null)
                { // Fehler
                return null;
                }
            ArrayList containerList = GetReferencingContainersByType(referencedContainer, typeOfReferencingContainer);
            if (containerList.Count < 1)
                {// Fehler
                return null;
                }
            SclContainer container = containerList[0] as SclContainer;
            if (container == null)
                { // Fehler
                return null;
                }
            return container;
            }

        /// <summary>
        /// Liefert die ConnectedAP, in der der AccessPoint des LN referenziert wird.
        /// </summary>
        /// <param name="lnBase">Logischer Knoten</param>
        /// <returns>ConnectedAP, in der der AccessPoint des LN verwendet wird</returns>
        public static SclConnectedAP GetConnectedApForLn(SclLNBase lnBase)
            {
            if (lnBase == null)
                {
                return null;
                }
            SclAccessPoint accessPoint = lnBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            if (accessPoint == null)
                { // Ausstieg
                return null;
                }
            SclConnectedAP connectedAP = null;
            foreach (SclRef _ref in accessPoint.RefList)
                {
                // When several ConnectedAPs reference the access point, the last one found in
                // RefList is returned. Null means the access point is not connected.
                if (_ref.ClassId == SclClassIdNet.APRef)
                 {
                 connectedAP = _ref.Parent as SclConnectedAP;
                 }
                }
            return connectedAP;
            }

        #endregion Sekundärstruktur

        #region SearchExtRef

        /// <summary>
        /// Überprüft, ob der an die FCDA angeschlossenen ExtRefs existieren.
        /// </summary>
        /// <param name="fcda">zu prüfende FCDA</param>
        /// <param name="appName">Name der Anwendung.</param>
        /// <param name="subnetName">Name des Subnetes.</param>
        /// <returns>True, wenn Extrefs vorhanden.</returns>
        public static bool HasSubscribedExtRefs(SclFCDA fcda, string appName, string subnetName)
            {
            ArrayList list = GetSubscribedExtRefs(fcda, appName, subnetName, false, string.Empty);
            return list.Count > 0;
            }

        /// <summary>
        /// Ermittelt eine Liste von Referenzierten ExtRefs an den mitgegebenen FCDA.
        /// Wird ein DaName mitgeben, wird dieser mit ins mapping aufgenommen. (es müssen nicht alle DataSetAttribute mit einem ExtRef in der ldInst referenzieren).
        /// Wird createDummyExtRef auf true gesetzt, dann werden auch wenn es keinen ExtRef in der ldInst gibt, ein virtueller (dummy) ExtRef erstellt.
        /// </summary>
        /// <param name="fcda">FCDA, für den man referenznde ExtRefs haben will</param>
        /// <param name="appName">Applikation,für die der ExtRef-Include gefunden werden soll</param>
        /// <param name="subnetName">Subnetz,für den der ExtRef-Include gefunden werden soll</param>
        /// <param name="createDummyExtRefIfUnsubscribed">ExtRef erstellen, wenn nicht von ExtRefs rereferenziert</param>
        /// <param name="extDaName">Name des DA, den der ExtRef-DA-ersetzt</param>
        /// <returns>Liste von referenzierten ExtRefs</returns>
        public static ArrayList GetSubscribedExtRefs(SclFCDA fcda, string appName, string subnetName, bool createDummyExtRefIfUnsubscribed, string extDaName)
            {
            // A Hashtable rather than a list because each ExtRef is stored once under its identity
            // string plus the path of its own logical node. The same ExtRef reached twice through
            // the RefList is not added twice, and the dummy flag entry below can carry a null
            // value.
            Hashtable list = new Hashtable();//Muss HashTable sein wg der dirty Lösung (siehe unten).
            if (fcda == null || fcda.RefLNBase == null)
                {
                return new ArrayList(list.Values);
                }
            string fcdaDo = fcda.doName;
            // A non-empty extDaName replaces the FCDA DA name for matching only. DO and FC still
            // come from the FCDA.
            string fcdaDa = extDaName == string.Empty ? fcda.daName : extDaName;
            string fcdaFc = fcda.fc;

            foreach (SclRef _ref in fcda.RefLNBase.RefList)
                {
                if (_ref.ClassId == SclClassIdNet.LNRef)
                    {
                    SclExtRef extRef = _ref.Parent as SclExtRef;
                    if (extRef != null)
                        {
                        // **********************************************
                        // PRÜFUNG DO UND DOI muss komkretisiert werden! Ausschliessen nur wenn erster DO-Teil alles ausser Zahlen (auf A-Z) ist bzw. identisch 
                        // *****************
                        bool doMatch = extRef.doName.IndexOf('.') != -1
                            ? (extRef.doName == fcdaDo || extRef.doName.StartsWith(fcdaDo + ".")) // mask multiple SDO and TOP DO (name must be an identical prefix, cause multiple SDO's are supported now!)
                            : extRef.doName == fcdaDo; // direkter unique Match, da keine SDO's
                        // The DO check above has two cases. If the ExtRef DO name contains a dot
                        // (SDO path), the FCDA DO name need only be its prefix up to a dot, so "Ind1.sub"
                        // matches FCDA DO "Ind1". Without a dot the names must be equal.
                        if (doMatch == false)
                            { // Keine Beeinträchtigung der Suchergebnisse, wenn do und doi bezeichnung verschieden, da SDO-Instanziierungen!
                            continue; // An nächsten ExtRef: Kein Abbruch, da Suchergebnisverfeinung erforderlich!
                            }

                        // **********************************************
                        // PRÜFUNG DA
                        // *****************
                        // FC == String.Empty kann bei gesetzter extRef-DA-Weiche vorkommen..
                        bool daFc = DaFcValid(fcdaDo, fcdaDa, fcdaFc, extRef);
                        // An empty FC rejects the ExtRef. An empty DA name on either the FCDA side
                        // or the ExtRef side matches at DO level. Otherwise "do.da" must be equal
                        // on both sides.
                        if (daFc == false)
                            { // Keine Beeinträchtigung der Suchergebnisse!
                            continue; // An nächsten ExtRef: Kein Abbruch, da Suchergebnisverfeinung erforderlich!
                            }
                        // **********************************************
                        // PRÜFUNG subnetName und appName
                        // ************** Applikation und Netznamen prüfen: *******
                        bool appAndSubnet = ExtRefMatchesApplication(extRef, appName, subnetName);
                        // ExtRefs failing the application or subnet filter are skipped rather than
                        // ending the loop, so later ExtRefs on the same LN can still qualify.
                        if (appAndSubnet == false)
                            { // es sollen nur Teilnehmer gefunden werden, die eindeutig über Applikation und Netzname identifiziert werden können!
                            continue; // An nächsten ExtRef: Kein Abbruch, da Suchergebnisverfeinung durch die Namensteile erforderlich!
                            }

                        SclLNBase dstLnBase = extRef.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
                        string ldName = dstLnBase == null ? string.Empty : dstLnBase.IdNamePath;
                        string extRefName = GetExtRefIdentString(extRef); // Ident-String des ExtRef

                        // The key combines the ExtRef identity string with the IdNamePath of the
                        // LN holding the ExtRef. Two receivers subscribing the same source stay
                        // separate, while one receiver's duplicate stays single.
                        string extRefKey = extRefName + ldName;
                        if (list.ContainsKey(extRefKey) == false)
                            {
                            list.Add(extRefKey, extRef);
                            }
                        }
                    }
                }
            if (list.Count == 0)
                {
                if (createDummyExtRefIfUnsubscribed)
                    {
                    // When the caller asks for it, an empty result becomes a list holding one null
                    // entry under a fixed key. Callers must treat that null as "no subscriber, use
                    // the DO itself" and never dereference it as an ExtRef. HasSubscribedExtRefs
                    // passes false, so it never sees this entry.
                    list.Add("NO EXT REF KEY", null); // Dummy-Eintrag zur Weiterverarbeitung als Flag: do verwenden!
                    }
                }
            return new ArrayList(list.Values);
            }

        /// <summary>
        /// Prüft, ob das IntAdr-Attribut der ExtRef eindeutig ist, d.h. ob sie sich von den anderen ExtRefs im selben Eingabeabschnitt durch andere IntAdrs unterscheidet.
        /// </summary>
        /// <param name="extRef">Die zu prüfende ExtRef</param>
        /// <returns>true, wenn die ExtRef eindeutig ist</returns>
        private static bool IsExtRefTaggedUnique(SclExtRef extRef)
            {
            if (extRef == null)
                {
                return true;
                }

            SclInputs inputs = extRef.Parent as SclInputs;
            if (inputs == null)
                {
                return true;
                }

            string identString = GetExtRefIdentString(extRef);

            int count = 0;
            foreach (SclExtRef cmpExtRef in inputs.ExtRefs)
                {
                // Only ExtRefs with the same source LN, DO, DA and internal address are counted as
                // duplicates. Any difference skips them.
                if (cmpExtRef.RefLNBase != extRef.RefLNBase)
                    {
                    continue;
                    }
                if (cmpExtRef.doName != extRef.doName)
                    {
                    continue;
                    }
                if (cmpExtRef.daName != extRef.daName)
                    {
                    continue;
                    }
                if (cmpExtRef.intAddr != extRef.intAddr)
                    {
                    continue;
                    }
                count++; // zähle Anzahl der nach der vorigen Abfrage (in deren Schleife es ja einen geben muss!) qualifizierenden ExtRefs.
                }

            int pmCount = 0;
            foreach (SclPrivate cmpPriv in inputs.Privates)
                {
                // The private content is split into four parts. Part 0 is the ExtRef identity
                // string, so only privates for this exact ExtRef are counted.
                string[] splitted = PrivateTools.Parse(cmpPriv, 4);
                if (splitted[0] != identString)
                    {
                    continue;
                    }
                pmCount++;
                }
            // The ExtRef under test always counts itself, so count is at least 1. It is tagged
            // unique only when at least as many application privates carry its identity string as
            // there are ExtRefs with the same LN, DO, DA and intAddr in this Inputs section.
            // Example: two identical ExtRefs and one private give 2 <= 1, which is false, so not
            // unique.
            return count <= pmCount;
            }

        /// <summary>
        /// Prüft, ob eine ExtRef für die angegebenen Applikation und Subnetz gilt.
        /// </summary>
        /// <param name="extRef">Die zu prüfende ExtRef</param>
        /// <param name="appName">Name der Anwendung.</param>
        /// <param name="subnetName">Name des Subnetes.</param>
        /// <returns>True, wenn extRef der gewünschten Anwendung zugeordnet ist.</returns>
        private static bool ExtRefMatchesApplication(SclExtRef extRef, string appName, string subnetName)
            {
            if (extRef == null)
                {
                return false;
                }
            // Both names empty means no filter, and every ExtRef is accepted.
            if (appName == string.Empty && subnetName == string.Empty)
                {
                return true;
                }

            StringCollection list = GetApplicationNameForExtRef(extRef);
            // An ExtRef with no application private returns an empty collection here, and it is
            // accepted for any application. Only a complete triple of application, subnet and type
            // can exclude it.
            if (list == null || list.Count != 3)
                {
                return true;
                }
            // On a different application name the ExtRef is still accepted when a subnet is given
            // and the ExtRef is not tagged unique. A null subnet name with a foreign application
            // rejects it.
            if (list[0] != appName)
                {
                return subnetName != null && IsExtRefTaggedUnique(extRef) == false;
                }
            // hier z.B. Goose/Sample/SCL/Input/ExtRef/Private/MMS	  Siemens-ExtRef-Application	  .....Control/NioB1LD0.Ind1.stVal.d Control PCI_Ethernet Station_no GooseSiemensApplication
            if (subnetName != null)
                {
                // hier z.B. Goose/Sample/SCL/Subnetwork/ConnectedAP/PrivateMMS Type="Siemens-GOOSERestrictions"	...Station_no PCI_Ethernet
                return list[1] == subnetName || IsExtRefTaggedUnique(extRef) == false;
                }
            // hier z.B. Goose/Sample/SCL/Input/ExtRef/Private/MMS	  Siemens-ExtRef-Application	  .....Control/NioB1LD0.Ind1.stVal.d Control PCI_Ethernet Station_no GooseSiemensApplication
            return list[2] == "GooseSiemensApplication" || list[2] == "Goose3rdPartyApplication" || IsExtRefTaggedUnique(extRef) == false;
            }

        /// <summary>
        /// Prüft, ob der FC eines DO's/DA's auf den Fc des angegeben Inputelementes passt (Modell oder ExtRef), wobei eine mask auf extDa gelegt werden kann!.
        /// </summary>
        /// <param name="doName">DO-Name</param>
        /// <param name="daName">DA-Name</param>
        /// <param name="fcName">FC-Name</param>
        /// <param name="extRef">Die zu prüfende ExtRef</param>
        /// <returns>true, wenn der FC passt</returns>
        private static bool DaFcValid(string doName, string daName, string fcName, SclExtRef extRef)
            {
            if (fcName == string.Empty || extRef == null)
                {
                return false;
                }
            if (daName == string.Empty || extRef.daName == string.Empty)
                {
                return true;
                }
            string daString = doName + "." + daName;
            string extDaString = extRef.doName + "." + extRef.daName;
            return daString == extDaString;
            }

        /// <summary>
        /// Gibt die DataSetAttribute aus dem LN-Element und des LN0-Elementes des logischen Knotens der ExtRef zurück.
        /// </summary>
        /// <param name="extRef">ExtRef</param>
        /// <returns>DataSetAttribute, gefiltert nach der mitgelieferten FCDA</returns>
        private static ArrayList GetFCDAsInReferencedLN(SclExtRef extRef)
            {
            ArrayList fcdaList = new ArrayList();
            if (extRef == null || extRef.RefLNBase == null)
                {
                return fcdaList;
                }
            // LN
            foreach (SclDataSet dataSet in extRef.RefLNBase.DataSets)
                {
                fcdaList.AddRange(dataSet.FCDAs);
                }
            // LN0
            SclLDevice ld = extRef.RefLNBase.Parent as SclLDevice;
            if (ld != null && ld.LN0 != null)
                {
                foreach (SclDataSet dataSet in ld.LN0.DataSets)
                    {
                    fcdaList.AddRange(dataSet.FCDAs);
                    }
                }
            return fcdaList;
            }

        /// <summary>
        /// Prüft ob der ExtRef in die für Goose relevanten Datensätze eingebettet ist.
        /// </summary>
        /// <param name="extRef">zu prüfender extRef</param>
        /// <returns>true wenn extRef über Goose gesendet wird.</returns>
        public static bool IsSentViaGOOSE(SclExtRef extRef)
            {
            if (extRef == null)
                {
                return false;
                }

            // The candidate FCDAs come only from data sets of the ExtRef's referenced LN and of
            // that LDevice's LN0.
            ArrayList allFCDA = GetFCDAsInReferencedLN(extRef);
            // list of FCDA (subset of list "allFCDA") referenced by the given ExtRef
            ArrayList FCDAReferencedByTheExtRefList = GetFCDAsReferencedByExtRef(extRef, allFCDA);

            // Data sets are collected without duplicates, so each GOOSE control block lookup runs
            // once per data set.
            ArrayList dataSets = new ArrayList();
            foreach (SclFCDA fcda in FCDAReferencedByTheExtRefList)
                { // Assure uniqueness of Datasets...
                SclDataSet dataSet = fcda.Parent as SclDataSet;
                if (dataSet == null || dataSets.Contains(dataSet))
                    {
                    continue;
                    }
                dataSets.Add(dataSet); // existiert noch nicht, add ihn
                }
            ArrayList gocbs = new ArrayList();
            foreach (SclDataSet dataSet in dataSets)
                {
                gocbs.AddRange(GetReferencingContainersByType(dataSet, SclClassIdNet.GSEControl));
                }
            // One referencing GOOSE control block on any matching data set is enough for true. An
            // ExtRef with no matching FCDA gives false.
            return gocbs.Count >= 1;
            }

        /// <summary>
        /// Gibt die FCDAs vom logischen Knoten eines ExtRef zurück, die von der selben Quelle stammen.
        /// </summary>
        /// <param name="extRef">ExtRef</param>
        /// <param name="fcdasInReferencedLN">Liste der FCDAs des LN des ExtRef</param>
        /// <returns>FCDAs, gefiltert nach der mitgelieferten FCDA</returns>
        private static ArrayList GetFCDAsReferencedByExtRef(SclExtRef extRef, ArrayList fcdasInReferencedLN)
            {
            ArrayList fcdaList = new ArrayList();
            foreach (SclFCDA fcda in fcdasInReferencedLN)
                {
                string lnClassFCDA = fcda.lnClass;
                string lnInstFCDA = fcda.lnInst;
                string prefixFCDA = fcda.prefix;
                string ldInstFCDA = fcda.ldInst;
                // An FCDA in a data set with empty lnClass, prefix and lnInst is completed from
                // the LN that holds the data set before comparing. Prefix exists only on SclLN, so
                // for LN0 it stays empty.
                if (lnClassFCDA == string.Empty && prefixFCDA == string.Empty && lnInstFCDA == string.Empty)
                    { // ein LN0-Fcda, diese müssen sicherheitshalber absolut ausgefüllt sein ('API Basic Communication Structure for Substation and Feeder Equipment-Abstract data model specification' Ch.3 pg 15 ETC)
                    // diese Information aus dem parent-logischen Knoten nachtragen..
                    SclLNBase logNode = fcda.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
                    if (logNode != null)
                        {
                        lnClassFCDA = logNode.lnClass;
                        lnInstFCDA = logNode.inst;
                        SclLN logNodeT = logNode as SclLN;
                        if (logNodeT != null)
                            { // ein T-Knoten (wg der Instanzzahlen auf solchen)
                            prefixFCDA = logNodeT.prefix;
                            }
                        }
                    }
                // An empty ldInst is taken from the enclosing LDevice so that it can be compared
                // with the ExtRef's ldInst.
                if (ldInstFCDA == string.Empty)
                    { // LDevice referenziert
                    SclLDevice logDev = fcda.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
                    if (logDev != null)
                        {
                        ldInstFCDA = logDev.inst;
                        }
                    }
                // A DO-level FCDA (empty daName) also matches an ExtRef that names a DA under that
                // DO. The daName inequality keeps it from matching again in the next test when
                // both DA names are empty.
                if (fcda.daName == string.Empty && fcda.daName != extRef.daName && fcda.doName == extRef.doName && lnClassFCDA == extRef.lnClass && prefixFCDA == extRef.prefix && lnInstFCDA == extRef.lnInst && ldInstFCDA == extRef.ldInst)
                    { // generischer Verweis for all childs of the DO: ignored in case of an extRef-.daName-Part defined scenario, because it refers to other things than specifico FCDAs e.g. some DA of site :-[]
                    fcdaList.Add(fcda);
                    }
                // Exact match on DA, DO and the completed LN and LD address. Both tests run for
                // every FCDA, but the two conditions exclude each other.
                if (fcda.daName == extRef.daName && fcda.doName == extRef.doName && lnClassFCDA == extRef.lnClass && prefixFCDA == extRef.prefix && lnInstFCDA == extRef.lnInst && ldInstFCDA == extRef.ldInst)
                    { // specific Fcda
                    fcdaList.Add(fcda);
                    }
                }
            return fcdaList;
            }
        #endregion SearchExtRef

        #region CreateExtRefApplicationPrivate

        /// <summary>
        /// Erstellt ein Private, das ExtRef Service-spezifische Informationen enthält.
        /// </summary>
        /// <param name="extRef">Der Verweis, zu dem das Private gehört.</param>
        /// <param name="appName">Name der Anwendung, in der der IED-Verweis verwendet wird.</param>
        /// <param name="subnetName">Name des Subnetzes, in dem der Verweis verwendet wird.</param>
        /// <param name="appType">Der Anwendungstyp (z.B. GooseSiemensApplication)</param>
        /// <returns>Neu erstelltes SclPrivate-Objekt oder null</returns>
        public static SclPrivate CreateCorrespondingApplicationPrivate(SclExtRef extRef, string appName, string subnetName, string appType)
            {
            if (appName == string.Empty || extRef == null)
                {
                return null;
                }
            // An ExtRef whose identity string is empty gets no private, because that string is the
            // key later lookups match on.
            string identString = GetExtRefIdentString(extRef);
            if (identString == string.Empty)
                {
                return null;
                }
            SclInputs inputs = extRef.Parent as SclInputs;
            if (inputs == null)
                {
                return null;
                }
            // Neues Private-Objekt anlegen:
            SclPrivate priv = inputs.CreatePrivate(-1);
            if (priv == null)
                {
                return null;
                }
            // This type string is the filter that GetCorrespondingPrivateForExtRef uses. Changing
            // it on one side hides every existing tag.
            priv.type = "Siemens-ExtRef-Application"; // Kennzeichnung als Siemens-Private
            // The content holds four parts in a fixed order: identity string, application, subnet
            // and application type. Parse(priv, 4) reads them back by these indexes.
            priv.Content = PrivateTools.ComposeContent(identString, appName, subnetName, appType); // Speichere Informationen als Teile im 'Content Data childe

            return priv;
            }

        /// <summary>
        /// Sucht das zur ExtRef gehörige private-Object und gibt es zurück.
        /// Wird Application und Subnetz angegeben, wird ein private gesucht,
        /// das exakt diese Kriterien erfüllt.
        /// Wird nur der Applikationsname angegeben, wird der erste, der
        /// der ExtRef entspricht, zurückgegeben.
        /// Wird nur der Subnetzname angegeben, wird der erste der ExtRef
        /// gefunden, dessen Applikation eindeutig ist.
        /// </summary>
        /// <param name="extRef">ExtRef</param>
        /// <param name="appName">Welche Applikation</param>
        /// <param name="subnetName">Welches Subnetz</param>
        /// <returns>private-Object oder null</returns>
        public static SclPrivate GetCorrespondingPrivateForExtRef(SclExtRef extRef, string appName, string subnetName)
            {
            if (extRef == null)
                {
                return null;
                }
            string identString = GetExtRefIdentString(extRef);
            if (identString == string.Empty)
                {
                return null;
                }
            SclInputs inputs = extRef.Parent as SclInputs;
            if (inputs == null)
                {
                return null;
                }
            foreach (SclPrivate priv in inputs.Privates)
                {
                if (priv.type != "Siemens-ExtRef-Application")
                    {
                    continue;
                    }
                string[] splitted = PrivateTools.Parse(priv, 4);
                if (splitted[0] != identString)
                    { // falscher Eintrag!
                    continue;
                    }
                bool match = true;
                // A null name is a wildcard, while an empty string must match an empty stored
                // part. With both null the first private for this ExtRef is returned.
                if (appName != null && splitted[1] != appName)
                    {
                    match = false;
                    }
                if (subnetName != null && splitted[2] != subnetName)
                    {
                    match = false;
                    }
                if (match)
                    {
                    return priv;
                    }
                }
            return null;
            }

        /// <summary>
        /// Ermittelt Anwendung, Subnetz und AppType für eine ExtRef.
        /// </summary>
        /// <param name="extRef">ExtRef.</param>
        /// <returns>StringCollection mit Applikationsnamen, leer, wenn nichts gefunden wurde</returns>
        public static StringCollection GetApplicationNameForExtRef(SclExtRef extRef)
            {
            StringCollection retval = new StringCollection();
            if (extRef == null)
                {
                return retval;
                }
            // Null for both filters returns the first application private of this ExtRef. Further
            // privates for the same ExtRef are ignored.
            SclPrivate priv = GetCorrespondingPrivateForExtRef(extRef, null, null);
            if (priv == null)
                {
                return retval;
                }
            // The result always has either zero or three entries. ExtRefMatchesApplication relies
            // on exactly three.
            string[] splitted = PrivateTools.Parse(priv, 4);
            retval.Add(splitted[1]); // Applikation
            retval.Add(splitted[2]); // Subnetzname
            retval.Add(splitted[3]); // AppType

            return retval;
            }
        #endregion CreateExtRefApplicationPrivate

        #region Zugriffsmethoden

        /// <summary>
        /// Liefert einen String, der das Objekt eindeutig identifiziert (IED/LDInst/LN/DO.DA/IntAdr)
        /// </summary>
        /// <param name="extRef">ExtRef</param>
        /// <returns>Identifizierungsstring</returns>
        public static string GetExtRefIdentString(SclExtRef extRef)
            {
            if (extRef == null)
                {
                return string.Empty;
                }
            // Example: iedName "IED1", ldInst "LD0", prefix "", lnClass "GGIO", lnInst "1", doName
            // "Ind1", daName "stVal", intAddr "" gives "IED1/LD0/GGIO1/Ind1/stVal". Prefix, class
            // and instance are joined with no separator between them.
            StringBuilder retval = new StringBuilder(50);
            retval.Append(extRef.iedName);
            retval.Append(IdentStringSeparator);
            retval.Append(extRef.ldInst);
            retval.Append(IdentStringSeparator);
            retval.Append(extRef.prefix);
            retval.Append(extRef.lnClass);
            retval.Append(extRef.lnInst);
            retval.Append(IdentStringSeparator);
            retval.Append(extRef.doName);
            string daName = extRef.daName;
            // Empty DA and empty internal address parts are left out, so their separators are not
            // written either.
            if (daName != string.Empty)
                {
                retval.Append(IdentStringSeparator);
                retval.Append(daName);
                }
            string intAdr = extRef.intAddr;
            if (intAdr != string.Empty)
                {
                retval.Append(IdentStringSeparator);
                retval.Append(intAdr);
                }
            return retval.ToString();
            }

        #endregion Zugriffsmethoden

        #region Source/Destination-Extraction for Report

        /// <summary>
        /// Gibt FC für eine Datenquelle zurück.
        /// </summary>
        /// <param name="sourceDo">Datenquelle für die der FC bestimmt wird</param>
        /// <returns>FC-String</returns>
        public static string GetSourceFcName(SclDO sourceDo)
            {
            if (sourceDo == null)
                {
                return string.Empty;
                }
            SclValueIdNet id = SclLinkInfos.GetValueId(GetCDC(sourceDo));
            // Only these measured-value CDCs map to "MX". Every other CDC, including an unknown or
            // empty one, maps to "ST".
            switch (id)
                {
                case SclValueIdNet.ENC:
                case SclValueIdNet.INC:
                case SclValueIdNet.SEC:
                case SclValueIdNet.CMV:
                case SclValueIdNet.WYE:
                    return "MX";

                default:
                    return "ST";
                }
            }

        /// <summary>
        /// Gibt die Allokationsinformation der Quelle zurück
        /// </summary>
        /// <param name="fcda">Verweis auf die Quelle.</param>
        /// <returns>Allokationsobjekt mit der Referenz auf die Quelle oder null</returns>
        public static AllocObject GetSourceAllocObject(SclFCDA fcda)
            {
            if (fcda == null)
                {
                return null;
                }
            AllocObject allocObj = new AllocObject();
            // Without a referenced LN the returned object is empty but not null. Callers cannot
            // tell it apart from an LN-only result by the null check alone.
            if (fcda.RefLNBase != null)
                {
                allocObj.LNBase = fcda.RefLNBase;
                }
            else
                {
                // Ausstieg mit LD
                return allocObj;
                }
            // An FCDA without a DO name yields an object holding only the LN.
            if (fcda.doName != string.Empty)
                {
                string name = fcda.doName;
                if (fcda.daName != string.Empty)
                    {
                    name = name + "." + fcda.daName;
                    }
                // The LN-type search fills DO and DA into the object that already holds the LN. A
                // name that cannot be resolved makes the method return null, not a partial object.
                if (fcda.RefLNBase.RefLNodeType != null && AllocObjectExists(fcda.RefLNBase.RefLNodeType, name, ref allocObj))
                    {
                    // Ausstieg mit DO, DA
                    return allocObj;
                    }
                }
            else
                {
                // Ausstieg mit LN
                return allocObj;
                }
            return null;
            }

        /// <summary>
        /// Gibt die Allokationsinformation des Ziels des Reports zurück
        /// </summary>
        /// <param name="destination">Verweis auf das Ziel.</param>
        /// <returns>Allokationsobjekt mit der Referenz auf das Ziel oder null</returns>
        public static AllocObject GetDestinationAllocObject(SclContainer destination)
            {
            if (destination == null)
                {
                return null;
                }

            SclLNBase dstLnBase = destination.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
            if (dstLnBase == null)
                {
                return null;
                }
            AllocObject allocObj = new AllocObject(dstLnBase, null, null);
            // The internal address is read from the destination container itself. The LDevice and
            // LN it names are looked up in the enclosing server.
            IntAdr intAdr = new IntAdr(destination);
            SclServer server = destination.get_Parent(SclClassIdNet.Server) as SclServer;
            if (server == null)
                {
                return allocObj;
                }
            // With no internal address the result holds only the destination's own LN.
            if (intAdr.IsEmpty == true)
                { // Es existieren Settings auf LN-Ebene, die immer in den Control-Block eingehen!
                return allocObj;
                }
            // If the addressed LDevice or LN is missing, the result falls back to the LN-only
            // object, never to null.
            SclLDevice lDevice = server.get_LDevice(intAdr.LDevice);
            if (lDevice == null)
                {
                return allocObj;
                }
            SclLNBase lnBase = intAdr.LN == "LLN0" ? lDevice.LN0 : lDevice.get_LN(intAdr.LN);
            if (lnBase == null)
                {
                return allocObj;
                }
            // An empty DA in the address leaves a trailing dot. After the DO match the rest is
            // then empty, and the DO type search returns false.
            string name = intAdr.DO + "." + intAdr.DA;
            if (lnBase != null && lnBase.RefLNodeType != null && AllocObjectExists(lnBase.RefLNodeType, name, ref allocObj))
                {
                // Ausstieg mit DO, DA
                return allocObj;
                }
            // A new object is returned because a failed search may have left a partial DO or DA in
            // allocObj.
            return new AllocObject(dstLnBase, null, null);
            }

        /// <summary>
        /// Liefert das referenzierte DA-Element für einen container mit IntAdr-Attribut (PRIVATE und ExtRef). Dieses kann selbst ein Struct sein.
        /// </summary>
        /// <param name="destinationElement">Ein Container mit einem IntAdr-Attribut, z.B. ExtRef o.ä.</param>
        /// <returns>Liefert das referenzierte DA-Element</returns>
        public static SclDA GetDestinationDA(SclContainer destinationElement)
            {
            if (destinationElement == null)
                {
                return null;
                }
            AllocObject allocObj = GetDestinationAllocObject(destinationElement);
            if (allocObj == null || allocObj.DA == null)
                {
                return null;
                }
            return allocObj.DA;
            }

        /// <summary>
        /// Liefert den referenzierte LNBase für einen Container mit IntAdr-Attribut (PRIVATE und ExtRef).
        /// </summary>
        /// <param name="destinationElement">Ein Container mit einem IntAdr-Attribut, z.B. ExtRef o.ä.</param>
        /// <returns>Liefert den referenzierte LNBase </returns>
        public static SclLNBase GetDestinationLNBase(SclContainer destinationElement)
            {
            if (destinationElement == null)
                {
                return null;
                }
            IntAdr intAdr = new IntAdr(destinationElement);
            if (intAdr.IsEmpty == true)
                {
                // Without an internal address the destination LN is the enclosing one, not an
                // addressed one.
                return destinationElement.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
                }

            SclServer server = destinationElement.get_Parent(SclClassIdNet.Server) as SclServer;
            if (server == null)
                {
                return null;
                }
            SclLDevice lDevice = server.get_LDevice(intAdr.LDevice);
            if (lDevice == null)
                {
                return null;
                }
            // LLN0 is returned through LN0 because get_LN is not used for it here.
            if (intAdr.LN == "LLN0")
                {
                return lDevice.LN0;
                }
            return lDevice.get_LN(intAdr.LN); // null für die LN0!
            }

        /// <summary>
        /// Prüfung der IntAdr auf internal Message-Content mit dem Special 'Siemens-Value-Transform-from-seqTExtRef'..
        /// </summary>
        /// <param name="extRef">Extref</param>
        /// <returns>true, wenn Spezialbetrachtung nötig.</returns>
        public static bool IsSeqTExtRefSpecialTreatmentNecessary(SclExtRef extRef)
            {
            // Special handling applies only to a "seqT" DA that also carries an internal address.
            return extRef != null && extRef.daName == "seqT" && extRef.intAddr != string.Empty;
            }

        #endregion Source/Destination-Extraction for Report

        #region AppId-Correction

        /// <summary>
        /// Prüft in der Daten-Manager-Instanz, ob es das extra Private zur Markierung gibt, daß die AppId schon korrigiert wurde(BugFix 4787).
        /// </summary>
        /// <returns>true, wenn Markierung gesetzt ist. Wenn dann darf die AppId nicht mehr wegen Fehlern in der 1.0-Spec geändert werden. Desweiteren erlaut dies dann AppId-Folge-Checks</returns>
        public static bool HasAppIdCorrectedFlag()
            {
            if (ScdScl == null || ScdScl.Communication == null)
                {
                return false;
                }
            // The flag is the mere presence of a private of this type in the Communication
            // section. Its content is not read.
            SclPrivate appIdCorrectedFlag = PrivateTools.GetPrivateByType(ScdScl.Communication.Privates, "Siemens-AppId-Correction");
            return appIdCorrectedFlag != null;
            }
        #endregion AppId-Correction
        }
    }
