/*
 * Records which IED access point each ConnectedAP in every subnetwork pointed to before a merge,
 * and afterwards reattaches ConnectedAPs whose access point reference was lost. SaveData fills
 * m_Values with keys of the form "IEDName=…$APName=…", each mapped to the ConnectedAP's id path
 * plus instance index. RestoreData later looks for an access point whose key maps to that same id
 * string. It also saves the primary and secondary clockmaster ConnectedAPs as paths and normalized
 * access point names. If these no longer hold after the restore, a clockmaster delete is issued.
 * SaveData must run on the same instance before RestoreData, because RestoreData reads only the
 * state that SaveData captured.
 */
using System;

using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.Commands;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
  /// <summary>
  /// Speichert die Referenzen auf die ConnectedAP's in den Subnetworks und stellt sie zu einem späteren
  /// Zeitpunkt wieder her.
  /// </summary>
  internal class UpdaterNetwork : IUpdate
  {
    /// <summary>
    /// Gates the error traces for removed or duplicate ConnectedAPs and the verbose traces of each
    /// saved or restored mapping.
    /// </summary>
    public static Siemens.EVDAVIO.TraceSwitch s_traceSwitch =
      new Siemens.EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_UpdaterNetwork", "Alle Traces im Zusammenhang mit der Aktualisierung Communication-Sektion in der Scd-Datei nach Änderungen in der Anlagenverwaltung");

    /// <summary>
    /// Maps the IED/access point key to the ConnectedAP id string; the first ConnectedAP seen for a
    /// key keeps the entry.
    /// </summary>
    private System.Collections.Hashtable m_Values = new System.Collections.Hashtable();

    /// <summary>
    /// Stays null when no primary clockmaster existed at save time, which RestoreClockmasters
    /// treats as nothing to check.
    /// </summary>
    SclIdStructNet[] m_primaryClockmasterPath = null;
    /// <summary>
    /// Stays null when there was no master or the master had no access point reference.
    /// </summary>
    string m_primaryClockmasterAPName = null;
    SclIdStructNet[] m_secondaryClockmasterPath = null;
    string m_secondaryClockmasterAPName = null;

    #region IN MERGE ERHALTEN
    public bool SaveData()
    {
      SclConnectedAP primaryMaster = ClockmasterTools.GetPrimaryGARLALINClockmasterConnAP();
      if (primaryMaster != null)
      {
        // The path is kept rather than the object so that RestoreClockmasters can resolve it again
        // after the merge.
        m_primaryClockmasterPath = primaryMaster.IdStructArray;
        if (primaryMaster.RefAccessPoint != null)
          m_primaryClockmasterAPName = AccessPointTools.GetNormText(primaryMaster.RefAccessPoint);
      }

      SclConnectedAP secondaryMaster = ClockmasterTools.GetSecondaryGARLALINClockmasterConnAP();
      if (secondaryMaster != null)
      {
        m_secondaryClockmasterPath = secondaryMaster.IdStructArray;
        if (secondaryMaster.RefAccessPoint != null)
          m_secondaryClockmasterAPName = AccessPointTools.GetNormText(secondaryMaster.RefAccessPoint);
      }

      // Alle Netzwerke holen
      SclSubNetwork[] networks = SubnetworkTools.GetAllSubnetworks();
      // The clockmaster fields have already been filled when this returns false.
      if (networks == null)
        return false;

      // für alle Netzwerke
      foreach (SclSubNetwork network in networks)
      {
        // alle verbundenen APs holen
        for (int i = 0; i < network.ConnectedAPCount; i++)
        {
          SclConnectedAP connAP = network.ConnectedAPs[i];
          // A null entry aborts the whole save, leaving m_Values only partly filled.
          if (connAP == null)
            return false;

          // Without both names no key can be built, so the ConnectedAP is removed rather than
          // saved.
          if (connAP.iedName == string.Empty || connAP.apName == string.Empty)
          {
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError,
              "ConnectedAP wurde gelöscht, da der IEDName(" + connAP.iedName +
              ") oder der APName(" + connAP.apName + ") leer ist!",
              "UpdaterNetwork.SaveData");

            // Stepping i back makes the next pass read position i again, so the entry that follows
            // the deleted one is not skipped.
            if (network.DeleteChild(connAP) == SclErrorNet.Ok)
              --i;

            continue;
          }

          // This runs before the duplicate check, so GSE and SMV data is stripped even from a
          // ConnectedAP that is deleted just below.
          DeleteGSEsNSMVsIfUpdated(connAP);

          // IDs aufbauen
          string conAPString = connAP.IdNamePath + connAP.InstanceIndex.ToString();
          string iedString = "IEDName=" + connAP.iedName + "$APName=" + connAP.apName;

          // Daten merken
          if (!m_Values.ContainsKey(iedString))
          {
            m_Values.Add(iedString, conAPString);
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "gemerkt: " + conAPString + "enthält " + iedString, "UpdaterNetwork.SaveData");
          }
          else
          {
            // A second ConnectedAP for the same IED and access point pair is deleted, and the
            // first mapping is kept.
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Der Eintrag " + iedString + " existiert bereits in der Hashtable!", "UpdaterNetwork.SaveData");
            if (network.DeleteChild(connAP) == SclErrorNet.Ok)
              --i;
          }
        }
      }

      return true;
    }

    public bool RestoreData()
    {
      // Wurzelobjekt
      SclSCL scdRoot = SclFileManager.Instance.ScdRoot;
      // Without a root nothing is restored, and the clockmasters are not checked either.
      if (scdRoot == null)
        return false;

      // alle Netzwerke holen
      SclSubNetwork[] networks = SubnetworkTools.GetAllSubnetworks();
      if (networks == null)
        return false;

      foreach (SclSubNetwork network in networks)
      {
        // Removals are collected and done after the loop, so the ConnectedAPs collection is not
        // changed while it is being enumerated.
        System.Collections.ArrayList elementsToBeEliminated = new System.Collections.ArrayList();

        // alle verbundenen Aps holen
        foreach (SclConnectedAP connAP in network.ConnectedAPs)
        {
          // ist ConnectedAP Referenz gelöscht
          if (connAP.RefAccessPoint == null)
          {
            // Only ConnectedAPs that lost their reference are searched; intact ones are left as
            // they are.
            bool found = false;

            // alle IEDs holen
            foreach (SclIED ied in scdRoot.IEDs)
            {
              // alle APs holen
              foreach (SclAccessPoint accessPoint in ied.AccessPoints)
              {
                // IED ID String aufbauen
                string iedString = "IEDName=" + ied.name + "$APName=" + accessPoint.name;

                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "IED ID string constructed " + iedString, "UpdaterNetwork.RestoreData");

                // alte Namen berücksichtigen
                if (m_Values.ContainsKey(iedString))
                {
                  // ConnectedAP ID String aufbauen
                  string connString = connAP.IdNamePath + connAP.InstanceIndex.ToString();
                  Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "ConnectedAP ID string constructed " + connString, "UpdaterNetwork.RestoreData");

                  // ist in Datei vorhanden
                  if (((string)m_Values[iedString]) == connString)
                  {
                    connAP.RefAccessPoint = accessPoint;
                    found = true;
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "wiederhergestellt: " + connString + "enthält " + iedString, "UpdaterNetwork.RestoreData");

                    // Called only after the reference is set, so it gets the relinked ConnectedAP
                    // together with its access point.
                    AddConnectedAP.TryUsePrivateCommunicationSection(connAP, accessPoint);

                    // This leaves the access point loop, and the found check below then leaves the
                    // IED loop.
                    break;
                  }
                }
              }

              // schon gefunden
              if (found)
                break;
            }

            // No access point claimed this ConnectedAP, so it is dropped from the SCD file.
            if (!found)
            { // bei Löschungen der Übergabe für SCD-Datei entfernen
              elementsToBeEliminated.Add(connAP);
            }
          }
        }
        // Called for every subnetwork, including when nothing was collected.
        SclDump.EliminateSclElements(elementsToBeEliminated);
      }

      // Runs once, after the ConnectedAPs of all subnetworks are restored or removed.
      RestoreClockmasters();

      return true;
    }

    private void RestoreClockmasters()
    {
      // The cast yields null when the path no longer resolves to a ConnectedAP.
      SclConnectedAP primaryMaster = SclObjectFinder.ResolveIdStructArray(m_primaryClockmasterPath) as SclConnectedAP;
      SclConnectedAP secondaryMaster = SclObjectFinder.ResolveIdStructArray(m_secondaryClockmasterPath) as SclConnectedAP;

      string currPrimAPName = null;
      if (primaryMaster != null && primaryMaster.RefAccessPoint != null)
        currPrimAPName = AccessPointTools.GetNormText(primaryMaster.RefAccessPoint);
      string currSecAPName = null;
      if (secondaryMaster != null && secondaryMaster.RefAccessPoint != null)
        currSecAPName = AccessPointTools.GetNormText(secondaryMaster.RefAccessPoint);

      // The delete is triggered in three cases: a saved master no longer resolves; both paths
      // resolve to the same ConnectedAP; or an access point name differs from the saved one,
      // including a change to or from null. Example: if no masters existed before or after the
      // merge, every value is null and nothing happens.
      if (
        ((primaryMaster == null && m_primaryClockmasterPath != null) ||
          (secondaryMaster == null && m_secondaryClockmasterPath != null) ||
          (primaryMaster == secondaryMaster && primaryMaster != null)) ||
          currSecAPName != m_secondaryClockmasterAPName ||
          currPrimAPName != m_primaryClockmasterAPName)
      {
        // The flag is set even if the command then fails to initialize.
        MergeTools.TimeserverRemoved = true;
        ChangeClockmaster cmd = new ChangeClockmaster();
        if (cmd.Initialize(null, ChangeClockmaster.ServiceId.Delete))
          cmd.Execute();
      }
    }

    private void DeleteGSEsNSMVsIfUpdated(SclConnectedAP connAP)
    {
      // When IsOldNameOfRenamedIED accepts the name, the updated-names lookup uses the name
      // returned by GetOldNameOfRenamedIed instead.
      string iedNameForCheck = connAP.iedName;
      if (SclFileManager.Instance.ProjectFile.IsOldNameOfRenamedIED(connAP.iedName))
        iedNameForCheck = SclFileManager.Instance.ProjectFile.GetOldNameOfRenamedIed(connAP.iedName);

      if (SclFileManager.Instance.ProjectFile.UpdatedIedNames.Contains(iedNameForCheck))
      {
        // For an updated IED, all GSE and SMV children go, along with the two listed private
        // types; other privates are kept.
        foreach (Scl gse in connAP.GSEs)
          connAP.DeleteChild(gse);
        foreach (Scl smv in connAP.SMVs)
          connAP.DeleteChild(smv);

        foreach (SclPrivate prv in connAP.Privates)
          if (prv.type == "Siemens-Application-GSEControl" || prv.type == "Siemens-Application-ReportControl")
            connAP.DeleteChild(prv);
      }
    }
    #endregion
  }
}
