/*
 * Saves the open station's SCD file and project file behind a modal progress dialog, and offers a
 * retry when the save fails. Execute is the entry point. InnerExecute checks the preconditions,
 * clears write protection on both files, then shows a Progress_Bar that is given this object and
 * calls back into Run, which does the saving. Run records its outcome in m_success and
 * m_errormessage, and InnerExecute reads them once the dialog closes. An exception in the worker
 * is stored by OnExceptionInThread and rethrown from InnerExecute when the dialog ends with Abort.
 */
using System;


using System.IO;
using System.Resources;
using System.Threading;

using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Progress;

using Siemens.Fenbelia.IEC61850Msg;
using System.Windows.Forms;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
    public class ThreadedSclSaver : IRunThread
    {
        /// <summary>
        /// Gates the error trace that OnExceptionInThread writes; the switch is configured under
        /// the name given here.
        /// </summary>
        public static TraceSwitch s_traceSwitch = new TraceSwitch(
            "FENBELIA_IEC61850Logic_ThreadedScdSaver",
            "Alle Traces im Zusammenhang mit dem Speichern der Scd Datei in einem Arbeitsthread");


        /// <summary>
        /// Set by InnerExecute before the dialog is shown, then read by Run, which appends ".kpc"
        /// to it and saves the SCD to it.
        /// </summary>
        string m_path = string.Empty;
        System.Windows.Forms.Form m_parentForm = null;
        /// <summary>
        /// Run sets this to true first and to false on any failed save, so it holds only the latest
        /// run's outcome.
        /// </summary>
        bool m_success = false;
        /// <summary>
        /// Set when removing write protection fails while not closing; once set, Execute returns
        /// false without its retry dialog.
        /// </summary>
        bool m_noMessageOnFailure = false;
        bool m_isClosing = false;

        /// <summary>
        /// Filled by OnExceptionInThread and read only when the dialog ends with Abort.
        /// </summary>
        Exception m_exceptionInThread = null;
        /// <summary>
        /// Holds the last failure text; if both saves fail, the project-file message replaces the
        /// SCD message.
        /// </summary>
        string m_errormessage = string.Empty;

        #region Construction
        public ThreadedSclSaver()
        {
        }
        #endregion // Construction



        public int GetSteps()
        {
            return 2;
        }

        /// <summary>
        /// Does the save while the dialog passed in is shown; the ManualResetEvent is not used
        /// here. The SCD is written before the IP data is pushed and the project file is saved, and
        /// the project file is saved even when the SCD save failed.
        /// </summary>
        public void Run(Progress_Bar pb, ManualResetEvent e)
        {
            m_success = true;

            // Cancel is disabled before any file is touched.
            pb.Invoke(pb.DisableCancel, new object[] { true });

            if (SclFileManager.Instance.ProjectFile.IsValid)
            {
                pb.Invoke(pb.NextStep, new object[] { MessageTable.GetText("ThreadedScdSaver.Message",
                    SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Name), true });
            }
            // When closing, command serialization is not restarted. Otherwise it restarts on a
            // file named after the SCD path, so station.scd gives station.scd.kpc.
            if (m_isClosing == false)
            {
                CommandManager.Instance.DeleteSerializationFile();
                CommandManager.Instance.StartSerializing(SclFileManager.Instance, m_path + ".kpc");
            }

            //if we have not saved to the scd-root, do this now. If there are not changes since, this will
            //do nothing, on any case an unnecessary message will be generated
            if (SclObjectFinder.ScdScl != null && SclObjectFinder.ScdScl.File != null
                && SclFileManager.Instance.LastDiskScdCRC32 != 0 
                && SclFileManager.Instance.LastDiskScdCRC32 != SclObjectFinder.ScdScl.File.GetCRC32(-1))
            {
                // Reached only when LastDiskScdCRC32 is non-zero and differs from the file's
                // current CRC. A history entry is recorded through the command manager before the
                // SCD is written to m_path.
                AddHitem scdWasSaved = new AddHitem();
                scdWasSaved.Initialize("SCD-file saved to disk.", false);
                CommandManager.Instance.Execute(scdWasSaved);
                if (!SclFileManager.Instance.SaveScdAs(m_path))
                {
                    m_errormessage = SclFileManager.Instance.ErrorMessage;
                    m_success = false;
                }
            }

            // IP data is pushed first so that the project file saved below contains it.
            AccessPointTools.PushAllIPDataToProjectFile();

            SclFileManager.Instance.ProjectFile.GracefullyShutdownFlag = true;
            if (!SclFileManager.Instance.ProjectFile.SaveProjectfile())
            {
                m_errormessage = SclFileManager.Instance.ProjectFile.UserRelevantErrorMessage;
                m_success = false; // Error when Serializing managed objects
            }
        }

        /// <summary>
        /// Saves to path. On failure it asks the user to retry or cancel, and Retry calls Execute
        /// again recursively with the same arguments, so each retry repeats the write-protection
        /// checks and the whole save. Returns true only when a run succeeded.
        /// </summary>
        public bool Execute(string path, System.Windows.Forms.Form parent, bool IsClosing)
        {
            m_isClosing = IsClosing;
            if (InnerExecute(path, parent, IsClosing))
            {
                return true;
            }
            if (m_noMessageOnFailure)
            {
                return false;
            }
            object[] messageParams;
            // When closing, the second message parameter carries the exit warning; otherwise it is
            // an empty string.
            if (IsClosing)
            {
                messageParams = new object[] { 
                    m_errormessage, 
                    MessageTable.GetText("ThreadedScdSaver.ExitWarning") };
            }
            else
            {
                messageParams = new object[] { 
                    m_errormessage, string.Empty };
            }

            DialogResult dr = Siemens.Fenbelia.IEC61850Msg.MessageBox.Show("ThreadedScdSaver.Failure",
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Error,
                DefaultButton.Button2,
                messageParams);

            // Any result other than Cancel is treated as Retry.
            if (dr == DialogResult.Cancel)
            {
                return false;
            }
            return Execute(path, parent, IsClosing);
        }

        /// <summary>
        /// Returns false without showing the dialog when there is no SCD root or the path is null
        /// or empty; in those cases m_errormessage keeps whatever it held before.
        /// </summary>
        bool InnerExecute(string path, System.Windows.Forms.Form parentForm, bool IsClosing)
        {
            m_path = path;
            m_parentForm = parentForm;
            if (SclFileManager.Instance.ScdRoot == null) return false;
            if (path == null || path.Length == 0) return false;

            // remove write protection from projectfile
            if (!SclFileManager.Instance.RemoveWriteProtectionWithMessageBox(ProjectFileManager.Instance.CurrentProjectFilePath))
            {
                // When closing, a reason is stored for Execute's retry dialog; otherwise the
                // failure stays silent in Execute.
                if (IsClosing)
                {
                    m_errormessage = MessageTable.GetText("ThreadedScdSaver.NoSaveOnClose");
                }
                else
                {
                    m_noMessageOnFailure = true;
                }
                return false;
            }

            // remove write protection from scd-file
            if (!SclFileManager.Instance.RemoveWriteProtectionWithMessageBox(m_path))
            {
                if (IsClosing)
                {
                    m_errormessage = MessageTable.GetText("ThreadedScdSaver.NoSaveOnClose");
                }
                else
                {
                    m_noMessageOnFailure = true;
                }
                return false;
            }


            string zwTitle = MessageTable.GetText("MainFrame.ProgressBarSave");
            Progress_Bar dlg = new Progress_Bar(zwTitle,
                new object[] { this });
            dlg.OnExceptionInThread += new ExceptionEventHandler(OnExceptionInThread);

            // ShowDialog blocks until the dialog closes. Abort rethrows, Cancel reports a user
            // cancel, and any other result returns what Run stored.
            DialogResult iDialogResult = dlg.ShowDialog(m_parentForm);


            if (iDialogResult == DialogResult.Abort)
            {
                if (m_exceptionInThread != null)
                {
                    // The worker's exception is kept as the inner exception, so its stack trace
                    // survives.
                    throw new Exception("Exception In Worker Thread while updating", m_exceptionInThread);
                }
                else
                {
                    throw new Exception("Exception in Worker Thread wihlie updating, reason unknown");
                }
            }
            else if (iDialogResult == DialogResult.Cancel)
            {
                m_errormessage = MessageTable.GetText("ThreadedScdSaver.UserCancel");
                return false;

            }
            return m_success;
        }

        /// <summary>
        /// Only stores and traces the exception; InnerExecute acts on it after ShowDialog returns.
        /// </summary>
        private void OnExceptionInThread(object sender, Exception e)
        {
            m_exceptionInThread = e;
            Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten: "+e.ToString()+e.Message+e.StackTrace, "ThreadedScdServer.OnExceptionInThread");
        }
    }
}
