/*
 * Adds, as an undoable command, an FCDA to a data set that points at a source data object or
 * attribute. Initialize stores the data set's id path and the source AllocObject. Execute resolves
 * the data set, builds the FCDA through CreateFcdaBySclObjects, marks the data set modified and
 * records the FCDA path. Undo resolves the FCDA again, reverts the modified mark if Execute set
 * it, and deletes the FCDA.
 */
using System;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    [Serializable]
    internal class CreateLConnectionSource : Command
    {

        private static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_CreateLConnectionSource", "Traces vom Kommando CreateLConnectionSource");

        private AllocObject m_SourceObject = null;
        private SclIdStructNet[] m_DataSetPath = null;
        private SclIdStructNet[] m_FcdaPath = null;
        /// <summary>
        /// Holds what DataSetTools.SetModifiedFlag returned, so Undo unsets the flag only when this
        /// command's Execute set it.
        /// </summary>
        private bool m_DataSetModifiedFlagHasBeenSet = false;

        /// <summary>
        /// The live FCDA is for callers after Execute; it is not serialized and Undo does not clear
        /// it.
        /// </summary>
        [NonSerialized]
        private SclFCDA m_newFCDA = null;
        public SclFCDA NewFCDA { get { return m_newFCDA; } }

        public CreateLConnectionSource()
        {
            base.NameStringId = "Commands.CreateLConnectionSource_OLD";
            m_IsUndoable = true;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'CreateLConnectionSource' wurde erstellt.", "CreateLConnectionSource.CreateLConnectionSource()");
        }

        public bool Initialize(SclDataSet dataSet, AllocObject sourceObj)
        {
            if (dataSet == null || sourceObj == null)
            {
                return false;
            }

            m_DataSetPath = dataSet.IdStructArray;
            m_SourceObject = sourceObj;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'CreateLConnectionSource' wurde erfolgreich intialisiert.", "CreateLConnectionSource.Initialize()");
            return true;
        }

        /// <summary>
        /// Diese Methode legt einen FCDA im angegebenen DataSet an.
        /// </summary>
        /// <returns>Ausführung erfolgreich: true, ansonsten false</returns>
        public override bool Execute()
        {
            // The data set is resolved from its path when the command runs rather than held as an
            // object.
            SclDataSet dataSet = SclObjectFinder.ResolveIdStructArray(m_DataSetPath) as SclDataSet;
            if (dataSet == null || m_SourceObject == null)
            {
                return false;
            }

            SclFCDA fcda = CreateFcdaBySclObjects(dataSet, m_SourceObject);
            if (fcda == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "FCDA konnte nicht erstellt werden!", "CreateLConnectionSource.Execute()");
                return false;
            }

            // Runs only after the FCDA exists, so a failed creation leaves the data set's flag
            // untouched.
            m_DataSetModifiedFlagHasBeenSet = DataSetTools.SetModifiedFlag(dataSet);
            m_FcdaPath = fcda.IdStructArray;
            m_newFCDA = fcda;

            m_IsExecuted = true;

            return true;
        }

        public override bool Undo()
        {
            SclFCDA fcda = SclObjectFinder.ResolveIdStructArray(m_FcdaPath) as SclFCDA;
            if (fcda == null)
            {
                return false;
            }

            // Runs before the delete because the data set is reached through the FCDA's Parent.
            if (m_DataSetModifiedFlagHasBeenSet)
            {
                DataSetTools.UnsetModifiedFlag(fcda.Parent as SclDataSet);
            }

            if (fcda.Parent.DeleteChild(fcda) != SclErrorNet.Ok)
            {
                return false;
            }

            m_IsExecuted = false;
            return true;
        }

        /// <summary>
        /// fc and the source LN are always set. doName is set only when the source has a DO, and
        /// daName only when it has a DA, so an FCDA for a whole DO carries no daName.
        /// </summary>
        public static SclFCDA CreateFcdaBySclObjects(SclDataSet dataSet, AllocObject sourceObj)
        {
            if (dataSet == null || sourceObj == null)
            {
                return null;
            }

            SclFCDA fcda = dataSet.CreateFCDA(-1);
            if (fcda == null)
            {
                return null;
            }
            fcda.RefLNBase = sourceObj.LNBase;
            fcda.fc = sourceObj.FcName;
            if (sourceObj.DO != null)
            {
                fcda.doName = sourceObj.DoName;
            }
            if (sourceObj.DA != null)
            {
                fcda.daName = sourceObj.DaName;
            }
            return fcda;
        }
    }
}
