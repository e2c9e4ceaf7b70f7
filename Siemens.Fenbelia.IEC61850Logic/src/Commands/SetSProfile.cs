using System;
using System.Xml.Serialization;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
  /// <summary>
  /// Legt im Address-Element eines ConnectedAP den Parameter S-Profile an bzw. setzt dessen Wert.
  /// </summary>
  [Serializable]
  class SetSProfile : Command
  {
    #region member
    private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_SetSProfile", "Alle Traces im Zusammenhang mit dem Befehl SetSProfile");

    public const string s_SProfile="S-Profile";

    /// Identifikator des Pfad zum Element
    private SclIdStructNet[] m_ConnectedApPath = null;

    /// Identifikator des Pfad zum Element
    private SclIdStructNet[] m_PPath = null;

    /// Neuer Wert des Adressattribut
    private string m_Value = String.Empty;

    /// alter Wert des Adressattribut
    private string m_OldValue = String.Empty;
    #endregion

    
    /// <summary>
    /// Konstruktor des Kommandos SetSProfile()
    /// </summary>
    public SetSProfile()
    {
      m_IsUndoable = true;
      NameStringId = "Commands.SetSProfile";
    }

    /// <summary>
    /// Definition des SetSProfile() Kommandos
    /// </summary>
    /// <param name="connAp">der für Berechungen und Update benutzte ConnectedAp</param>
    /// <param name="val">der neue Wert</param>
    public bool Initialize(SclConnectedAP connAp, string val) {
      if (connAp == null)
        return false;

      // Only an empty string is rejected here; a null value gets past this check.
      if (val == String.Empty)
        return false;

      // AI1A42521: Wenn Clock des AP nicht = T, dann keines Berechnung notwendig!
      // => darf gar nicht erst aufgerufen werden!
      if ((connAp.RefAccessPoint == null) || (connAp.RefAccessPoint.clock == null) ||
        (connAp.RefAccessPoint.clock.ToUpper() == "FALSE")) {
        return false;
      }

      // The path is stored instead of the object, so Execute and Undo resolve the element afresh
      // each time.
      m_ConnectedApPath = connAp.IdStructArray;
      m_Value = val;
      return true;
    }

    /// <summary>
    /// Setzen des alten und des neues Wertes
    /// </summary>
    /// <remarks>
    /// Wenn ein ConnectedAP verwendet wird, muss beachtet werden, ob ein Address-Element existiert.
    /// 
    /// Wir legen eine S-Profile im Address-Element von ConnectedAP an.
    /// </remarks>
    public override bool Execute(){
      SclConnectedAP connAP = SclObjectFinder.ResolveIdStructArray(m_ConnectedApPath) as SclConnectedAP;
      if (connAP == null) {
        return false;
      }

      SclP pS_Profile = null;

      // ConnectedAP has no Address element, we have to create one
      if (connAP.Address == null) {
        // Creates the Address element if it is missing; Undo removes only the P element, never
        // this Address.
        if (connAP.CreateAddress(-1) == null)
          return false;
      }

      // The first P of type S-Profile is reused, which keeps a single S-Profile entry per address.
      foreach (SclP p in connAP.Address.Ps) {
        if (p.type == SetSProfile.s_SProfile) {
          pS_Profile = p;
          m_OldValue = p.Content;
          break;
        }
      }

      // we don't find an S-Profile for this ConnectedAP
      if (pS_Profile == null) {
        // In the address element - create the new SclP element.
        pS_Profile = connAP.Address.CreateP(-1);
        if (pS_Profile == null) {
          return false;
        }

        pS_Profile.type = SetSProfile.s_SProfile;
      }
      // we will modify the value!
      pS_Profile.Content = m_Value;

      // Stored so that Undo can find the P element again even after the object model is rebuilt.
      m_PPath = pS_Profile.IdStructArray;

      m_IsExecuted = true;
      return true;
    }

    /// <summary>
    /// Rückgängig machen des SetSProfile() Kommandos
    /// </summary>
    public override bool Undo()
    {
      SclP p = (SclObjectFinder.ResolveIdStructArray(m_PPath) as SclP);

      // Attribut - Element gibt es nicht mehr!!
      if (p == null)
        return false;

      // An empty old value is taken to mean Execute created the P element, so Undo deletes it; an
      // existing P whose content was empty is also deleted.
      if (m_OldValue == string.Empty) {
        if (p.Parent.DeleteChild(p) != SclErrorNet.Ok) {	// all zero for ok
          return false;
        }
      }else{
        p.Content = m_OldValue;
      }

      m_IsExecuted = false;
      return true;
    }
  }
}
