/*
 * Undoable command that creates the station header through HeaderTools and on Undo removes it
 * again from the SCD root, tracing the outcome of each step at verbose level.
 */
using System;

using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;

using EVDAVIO = Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    [Serializable]
    class CreateHeader : Command
    {
		/// <summary>
		/// Controls whether this command's verbose trace messages are written.
		/// </summary>
		private EVDAVIO.TraceSwitch s_traceSwitch = new EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_CreateHeader", "Alle Traces im Zusammenhang mit dem Befehl CreateHeader");

		public CreateHeader()
		{
			NameStringId  = "Commands.CreateHeader";
            m_IsUndoable  = true;
        }
		/// <summary>
		/// Returns whatever InitializeHeader reports; success and failure are only traced, not
		/// otherwise handled.
		/// </summary>
		public override bool Execute()
		{
            bool rc = HeaderTools.InitializeHeader();
            if(rc) EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Stations Header erfolgreich angelegt", "CreateHeader.Execute");
            else   EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Stations Header konnte nicht angelegt werden", "CreateHeader.Execute");
            return rc;
		}

        public override bool Undo()
        {
            // Deletes the current HeaderTools.Header object, not one recorded by Execute, and on
            // failure writes the error code to the trace.
            SclErrorNet err = SclObjectFinder.ScdScl.DeleteChild(HeaderTools.Header);
            if (err != SclErrorNet.Ok)
            {
                EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Stations Header anlegen konnte nicht rückgängig gemacht werden:" + err.ToString(), "CreateHeader.Undo");
                return false;
            }

            EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Stations Header anlegen wurde rückgängig gemacht", "CreateHeader.Undo");
            return true;
        }
	}
}
