/*
 * Builds the skeleton of a new station document by running a fixed chain of sub-commands against
 * SclObjectFinder.ScdScl: a header, a Communication and a Substation section, a VoltageLevel under
 * the first substation, and an IedManufacturers item. Each sub-command is executed in turn and, on
 * success, pushed onto m_commandStack. The first failure stops the chain and returns false,
 * leaving the sub-commands already pushed on the stack.
 */
using System;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO.CommandHandling;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Commando um eine Ausgangs-SCD anzulegen und einen Header anzufügen
	/// </summary>
	[Serializable]
	public class InitiallyCreateStation : CompositeCommand
	{
		public InitiallyCreateStation()
		{
			// The composite as a whole is marked not undoable, even though each executed
			// sub-command is still pushed onto the stack.
			this.m_IsUndoable = false;
			NameStringId = "Commands.InitiallyCreateStation";
		}

		public override bool Execute()
		{
            // With no SCD root there is nothing to build into, so it returns false before any
            // sub-command runs and the stack stays empty.
            if (SclObjectFinder.ScdScl == null)
			{
				return false;
			}

			
			CreateHeader cmdCreateHeader = new CreateHeader();
			cmdCreateHeader.Initialize();

			if (!cmdCreateHeader.Execute())
			{
				return false;
			}
			else
			{
                m_commandStack.Push(cmdCreateHeader);
			}


            // Kommunikations-Section anlegen
            AddSclItem cmdAddCommunication = new AddSclItem();
            cmdAddCommunication.Initialize(SclObjectFinder.ScdScl, SclClassIdNet.Communication);
            if (!cmdAddCommunication.Execute())
            {
                return false;
            }
            else
            {
                m_commandStack.Push(cmdAddCommunication);
            }


            // Substraion-Section anlegen
            AddSclItem cmdAddSubstraion = new AddSclItem();
            cmdAddSubstraion.Initialize(SclObjectFinder.ScdScl, SclClassIdNet.Substation);
            if (!cmdAddSubstraion.Execute())
            {
                return false;
            }
            else
            {
                m_commandStack.Push(cmdAddSubstraion);
            }


            // Kindelemente von SubStation anlegen
            AddSclItem cmdAddVoltageLevel = new AddSclItem();
            // Targets the first substation, which the step before provides, so this step must stay
            // after it.
            cmdAddVoltageLevel.Initialize(SclObjectFinder.ScdScl.Substations[0], SclClassIdNet.VoltageLevel);
            if (!cmdAddVoltageLevel.Execute())
            {
                return false;
            }
            else
            {
                m_commandStack.Push(cmdAddVoltageLevel);
            }

			
			// Damit wird IEDManufacture in den Cache geholt (da static)
			AddSclItem IEDManufacturer = new AddSclItem();
			IEDManufacturer.Initialize(SclObjectFinder.ScdScl, SclClassIdNet.IedManufacturers);
			if (!IEDManufacturer.Execute())
			{
				return false;
			}
			else
			{
                m_commandStack.Push(IEDManufacturer);
			}

			// Reached only when all five sub-commands succeeded, so all five are on the stack.
			return true;
		}
	}
}
