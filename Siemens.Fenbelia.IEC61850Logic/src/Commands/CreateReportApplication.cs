/*
 * Adds a report application entry as a private in the SCL Communication section, as an undoable
 * command. Execute builds a name that is unique among existing application privates and writes it
 * as the first of five content fields. It then records the private's path and raises a child-count
 * event for the substation. Undo deletes the private found by that path and raises the event with
 * the flag inverted. Redo runs Execute again, so the name is recomputed and a new private is
 * created.
 */
using System;
using System.Collections.Specialized;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    [Serializable]
    public class CreateReportApplication : Command
    {
        private SclIdStructNet[] m_PrivatePath = null;

        public CreateReportApplication()
        {
            m_IsUndoable = true;
        }

        /// <summary>
        /// The name id is set here rather than in the constructor, so it exists only once
        /// Initialize has run.
        /// </summary>
        public override bool Initialize()
        {
            base.NameStringId = "Commands.CreateReportApplication";
            return true;
        }

        public override bool Execute()
        {
            SclCommunication scltommunication = SclObjectFinder.GetCommunicationSection();
            AddFilledPrivate afp = new AddFilledPrivate();
            if (scltommunication == null)
            {
                return false;
            }
            SclPrivate scl_private = scltommunication.CreatePrivate(-1);
            if (scl_private == null)
            {
                return false;
            }
            scl_private.type = "Siemens-Application";
            // Content fields are the generated name, three empty fields, then the text of false.
            scl_private.Content = PrivateTools.ComposeContent(new string[] {
				this.CreateUniqueApplicationName(),
				string.Empty,
				string.Empty,
				string.Empty,
				false.ToString()
			});
            this.m_IsExecuted = true;
            this.m_PrivatePath = scl_private.IdStructArray;
            // The last argument is false here and true in Undo.
            BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(SclObjectFinder.GetSubstation(), ApplicationType.ReportSiemensApplication, false));
            return true;
        }

        public override bool Undo()
        {
            SclPrivate scl_private = SclObjectFinder.ResolveIdStructArray(this.m_PrivatePath) as SclPrivate;
            if (scl_private == null)
            {
                return false;
            }
            if (scl_private.Parent.DeleteChild(scl_private) != SclErrorNet.Ok)
            {
                return false;
            }
            this.m_IsExecuted = false;
            BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(SclObjectFinder.GetSubstation(), ApplicationType.ReportSiemensApplication, true));
            return true;
        }

        public override bool Redo()
        {
            return this.Execute();
        }

        /// <summary>
        /// Finds the smallest positive number not yet used as a suffix of the localized base name.
        /// Example: with base text B and existing names B1 and b3, the suffixes 1 and 3 are
        /// collected; 1 is taken, 2 is free, so B2 is returned.
        /// </summary>
        private string CreateUniqueApplicationName()
        {
            StringCollection usedNumbers = new StringCollection();

            // string manipulations for all NameBases to be included in Siemens Application names
            string s_1 = MessageTable.GetText("DefaultNameBase.ReportApplication");
            string s_1_ucase = s_1.ToUpper();

            SclCommunication communicationSection = SclObjectFinder.GetCommunicationSection();
            if (communicationSection == null)
            {
                // There is no name without a Communication section, so an empty string is
                // returned.
                return string.Empty;
            }
            foreach (SclPrivate scl_private in communicationSection.Privates)
            {
                if (scl_private.type == "Siemens-Application")
                {
                    // Only the first field is read. The prefix match ignores case, and the text
                    // after the base name's length counts as the used suffix, so a suffix such as
                    // 01 does not block 1.
                    string[] array = PrivateTools.Parse(scl_private, 1);
                    string text = array[0];
                    if (text.ToUpper().StartsWith(s_1_ucase))
                    {
                        usedNumbers.Add(text.Substring(s_1.Length));
                    }
                }
            }
            int num = 1;
            while (usedNumbers.Contains(num.ToString()))
            {
                num++;
            }
            return s_1 + num.ToString();
        }
    }
}
