using System;

using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Set the content of a scl Property.
	/// </summary>
	[Serializable]
    public class ChangeSclItemProperty : Siemens.EVDAVIO.CommandHandling.Command
    {
        /// <summary>
        /// Flag which indicates whether the system should raise an event when changing properties
        /// </summary>
        public static bool RaiseEventAllowed
        {
            get
            {
                return m_raiseEventAllowed;
            }
            set
            {
                m_raiseEventAllowed = value;
            }
        }
        /// <summary>
        /// Shared by every instance, so turning it off silences change events for all property
        /// commands until it is set back.
        /// </summary>
        static bool m_raiseEventAllowed = true;

        /// <summary>
        /// The element is stored as an id path rather than a reference so the command can find it
        /// again after the model has been rebuilt between execute, undo and redo.
        /// </summary>
        SclIdStructNet[] m_unchangedItemPath = null;
        /// <summary>
        /// Path taken after Execute; Undo resolves this one, not the path taken in Initialize.
        /// </summary>
        SclIdStructNet[] m_changedItemPath = null;

        /// <summary>
        /// Filled only by Execute; for the typed properties only when an existing child element is
        /// found, and if Execute hits none, Undo writes back an empty string.
        /// </summary>
        string m_oldValue = string.Empty;
        string m_newValue = string.Empty;
        SclNameIdNet m_PropertyNameId = 0;
        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        public ChangeSclItemProperty()
            : base()

        {
            // Undo is allowed from the start, but m_IsExecuted stays false until Execute succeeds.
            m_IsUndoable = true;
        }
        /// <summary>
        /// Initializes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="NameId">The name id.</param>
        /// <returns></returns>
        public bool Initialize(SclContainer item, string newValue, SclNameIdNet NameId)
        {
            // A null item leaves the command uninitialised; callers must not run Execute after a
            // false result.
            if (item == null)
                return false;
            // The cast to Scl assumes every SclContainer passed in is also an Scl; any other type
            // throws here.
            m_unchangedItemPath = item.IdStructArray;
            m_newValue = newValue;
            m_PropertyNameId = NameId;
            base.NameStringId = "Commands.ChangeSclItemProperty";

            // there is a problem with the propertiy "ConnectedAP.name". According to the IEC 61850 spec, this property doesn't
            // officially exist. Therefore we have to create one if the user wants to change this property...
            if ((NameId == SclNameIdNet.Text)
                && (item.get_ChildByNameId(SclNameIdNet.Text) == null))
            {
                // The text child is created at once, not during Execute, so Undo does not remove
                // it again and it stays in the model.
                item.CreateSclContainer( SclClassIdNet.Text );
            }
            return true;
        }
        /// <summary>
        /// Execute the command.
        /// </summary>
        public override bool Execute()
        {
            // Returns false without touching the model if the stored path no longer resolves.
            SclContainer sclContainer = SclObjectFinder.ResolveIdStructArray(m_unchangedItemPath);
            if (sclContainer == null)
                return false;

            // The typed branches write a fixed unit with the value; they only change an existing
            // child and never create a missing one.
            if (m_PropertyNameId == SclNameIdNet.Text)
            {
                SclText newText = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclText;
                if (newText != null)
                {
                    m_oldValue = newText.Content;

                    newText.Content = m_newValue;
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.MinTime)
            {
                SclMinTime minTime = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclMinTime;
                if (minTime != null)
                {
                    m_oldValue = minTime.Content;
                    minTime.Content = m_newValue;
                    // The value is always stored as milliseconds: with multiplier "m" and unit
                    // "s", a content of "10" means 10 ms.
                    minTime.unit = "s";
                    minTime.multiplier = "m";
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.MaxTime)
            {
                SclMaxTime maxTime = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclMaxTime;
                if (maxTime != null)
                {
                    m_oldValue = maxTime.Content;
                    maxTime.Content = m_newValue;
                    maxTime.unit = "s";
                    maxTime.multiplier = "m";
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.Voltage)
            {
                SclVoltage voltage = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclVoltage;
                if (voltage != null)
                {
                    m_oldValue = voltage.Content;
                    voltage.Content = m_newValue;
                    // Voltage is written with unit "V" and no multiplier, so the content is in
                    // plain volts.
                    voltage.unit = "V";
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.BitRate)
            {
                SclBitRate bitRate = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclBitRate;
                if (bitRate != null)
                {
                    m_oldValue = bitRate.Content;
                    bitRate.Content = m_newValue;
                    bitRate.unit = "b/s";
                    // Bit rate is always stored in Mb/s, so "100" means 100 Mb/s.
                    bitRate.multiplier = "M";
                }
            }
            else
            {
                SclValue newValueElement = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclValue;
                if (newValueElement != null)
                {
                    m_oldValue = newValueElement.Value;
                    newValueElement.Value = m_newValue;
                }
                else
                {
                    // With no child value element the property is set directly; the old value is
                    // kept so Undo can set it back the same way.
                    m_oldValue = sclContainer.get_Value(m_PropertyNameId);
                    sclContainer.set_Value(m_PropertyNameId, m_newValue);
                }
            }

            if (RaiseEventAllowed) BasicTools.RaiseItemChangedEvent(sclContainer);

            // for the case, that the user redo the change, need the potential new created Scl object
            m_changedItemPath = sclContainer.IdStructArray;

            m_IsExecuted = true;

            return true;
        }

        /// <summary>
        /// Undo the command.
        /// </summary>
        public override bool Undo()
        {
            // Undo resets only the content; the unit and multiplier written by Execute stay in
            // place.
            SclContainer sclContainer = SclObjectFinder.ResolveIdStructArray(m_changedItemPath);
            if (sclContainer == null)
                return false;

            if (m_PropertyNameId == SclNameIdNet.Text)
            {
                SclText newText = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclText;
                if (newText != null)
                {
                    newText.Content = m_oldValue;
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.MinTime)
            {
                SclMinTime minTime = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclMinTime;
                if (minTime != null)
                {
                    minTime.Content = m_oldValue;
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.MaxTime)
            {
                SclMaxTime maxTime = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclMaxTime;
                if (maxTime != null)
                {
                    maxTime.Content = m_oldValue;
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.Voltage)
            {
                SclVoltage voltage = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclVoltage;
                if (voltage != null)
                {
                    voltage.Content = m_oldValue;
                }
            }
            else if (m_PropertyNameId == SclNameIdNet.BitRate)
            {
                SclBitRate bitRate = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclBitRate;
                if (bitRate != null)
                {
                    bitRate.Content = m_oldValue;
                }
            }
            else
            {
                SclValue oldValueElement = sclContainer.get_ChildByNameId(m_PropertyNameId) as SclValue;
                if (oldValueElement != null)
                {
                    oldValueElement.Value = m_oldValue;
                }
                else
                {
                    sclContainer.set_Value(m_PropertyNameId, m_oldValue);
                }
            }
            // Undo follows the same flag as Execute, so a suppressed change stays suppressed when
            // it is undone.
            if (RaiseEventAllowed) BasicTools.RaiseItemChangedEvent(sclContainer);

            m_IsExecuted = false;

            return true;
        }
    }
}
