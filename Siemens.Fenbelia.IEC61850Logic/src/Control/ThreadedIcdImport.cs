using System;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Progress;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
    // eine ICD Datei lässt sich öffnen.
    // es wird in einem Worker Thread geöffnet.
    // es wird via MessageBox benachrichtigt, wenn ein Fehler auftritt, und bietet eine Retry response an.

    public class ThreadedIcdImport : IRunThread
    {
        /// <summary>
        /// TObject Level trace switch that is associated with the WorkProject object.
        /// </summary>
        public static TraceSwitch s_traceSwitch =
            new TraceSwitch("FENBELIA_IEC61850Logic_ThreadedIcdImport", "Alle Traces im Zusammenhang mit einem einzelnen (standalone) Icd Import in einem Arbeitsthread");

       // ThreadedIcdImport() ist nicht geschützt, damit jeder dieses Klasse verwenden kann.
        public ThreadedIcdImport()
        {
        }

        private string m_path = String.Empty;
        private Form m_parentForm = null;
        private bool m_success = false;
        private bool m_noMessageOnFailure = false;
        private Exception m_exceptionInThread = null;
        private string m_errormsgs = string.Empty;

        /// <summary>
        /// Public Member um einen ICD Import in einem separaten Thread, und notfalls in einer
        ///  Shared Progresszeige MessageBox zu behandeln
        /// </summary>
        public bool Execute(string path, Form parent)
        {
            // success: ret true;
            if (InnerExecute(path, parent))
            {
                return true;
            }
            // kein Redo Dialog und keine Message.
            if (m_noMessageOnFailure)
            {
                return false;
            }

            //messagebox: retry oder ende
            DialogResult result = IEC61850Msg.MessageBox.Show(
                "ThreadedIcdImport.Failure",
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Error,
                // Default Button sollte auf Retry stehen
                IEC61850Msg.DefaultButton.Button2,
                path,
                m_errormsgs
                );

            if (result == DialogResult.Cancel)
            {
                return false;
            }
            // Each retry calls Execute again recursively, so repeated retries deepen the stack.
            return Execute(path, parent);
        }


        /// <summary>
        /// Implementietung der Interface-Funktion Run
        /// </summary>
        public void Run(Progress_Bar pb, System.Threading.ManualResetEvent stop)
        {
            // neuer Name muss eindeutig sein
            string newName = string.Empty;
            // A fresh unique IED name is made before the import, so the import never meets a name
            // clash dialog.
            newName = SclNaming.CreateUniqueChildName(SclFileManager.Instance.ScdRoot, SclClassIdNet.IED);

            // Schritt 2: Import mit neuen Namen ausführen, meint ohne NamenExistiertBereitsDialog
            pb.Invoke(new Delegate_NextStep(pb.NextStep), newName, true);
            
            ImportIcd importCommand = new ImportIcd();

			importCommand.Initialize(m_path, newName, true, true, false);
			m_success = CommandManager.Instance.Execute(importCommand);
            // the user import has added the device to the project file
            if (!m_success)
            {
                //Fehlermeldung wird übergeben
                m_errormsgs = SclFileManager.Instance.ErrorMessage;
            }
        }

        public int GetSteps()
        {
            // Must match the number of progress steps reported by Run.
            return 2;
        }

        private bool InnerExecute(string path, Form parentForm)
        {
            m_path = path;
            m_parentForm = parentForm;

            // ein Import ist unabhaengig von dem ProjektStatus Ready For Import

            if(SclFileManager.Instance.ScdRoot == null)
            {
                return false;
            }
            if (path == null || path.Length == 0)
            {
                return false;
            }
            
            string theTitle = IEC61850Msg.MessageTable.GetTitle("ThreadedIcdImport");

            Progress_Bar pb = new Progress_Bar(theTitle, this);
            pb.OnExceptionInThread += new ExceptionEventHandler(this.OnExceptionInThread);
            // Blocks until the worker finishes; Abort means the worker failed, Cancel means the
            // user cancelled.
            DialogResult dlgres = pb.ShowDialog(m_parentForm);

            if (dlgres == DialogResult.Abort)   // Fehler meldung
            {
                if(m_exceptionInThread != null)
                {
                    // The worker exception is thrown again here as the inner exception, on the GUI
                    // thread.
                    throw new Exception("Exception In Worker Thread while updating", m_exceptionInThread);
                }
                else
                {
                    throw new Exception("Exception in Worker Thread wihlie updating, reason unknown");
                }
            }
            else if (dlgres == DialogResult.Cancel)
            {
                // user hat abgebrochen
                m_errormsgs = IEC61850Msg.MessageTable.GetText("ThreadedIcdImport.UserCancel");
                return false;
            }
            // m_success is written by Run on the worker thread and read here only after the dialog
            // has closed.
            return m_success;
        }

        // Callback wird bereits vor einem Invoke-ausgeloesten Callback im GUI Thread
        // ausgefuehrt
        private void OnExceptionInThread(object sender, Exception e)
        {
            Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten: " + e.ToString() + e.Message + e.StackTrace, "ThreadedIcdImport.OnExceptionInThread");
            m_exceptionInThread = e;
        }
    }
}
