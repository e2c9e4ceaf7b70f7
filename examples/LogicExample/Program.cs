/*
 * Runs a short command sequence on an SCD. It loads the file through the shared SclFileManager,
 * executes two commands through the shared CommandManager, undoes the last one and saves. After
 * each step it prints every subnetwork with its connected access points. Any failure prints the
 * manager's error message and ends with exit code 1; success returns 0.
 */
using System;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Garlalin.SclNET;

namespace LogicExample
{
	/// <summary>
	/// Opens a station SCD, adds a subnetwork and connects IED2's access point to it through the
	/// command manager, undoes the connection and saves the station to a second file.
	/// Usage: LogicExample.exe station.scd saved.scd
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			// Missing arguments fall back to these file names, resolved against the working
			// directory.
			string scd = args.Length > 0 ? args[0] : "station.scd";
			string saved = args.Length > 1 ? args[1] : "saved.scd";
			if (!SclFileManager.Instance.LoadScd(scd, false))
			{
				Console.WriteLine("Cannot open " + scd + ": " + SclFileManager.Instance.ErrorMessage);
				return 1;
			}
			SclSCL station = SclFileManager.Instance.ScdRoot;

			AddSubNetwork addSubnet = new AddSubNetwork();
			addSubnet.Initialize();
			if (!CommandManager.Instance.Execute(addSubnet))
				return Fail("AddSubNetwork");
			Print("added subnetwork " + addSubnet.NewSubnet.name, station);

			AddConnectedAP connect = new AddConnectedAP();
			// The SCD needs at least two IEDs, and the second needs an access point; Execute runs
			// only when Initialize succeeds.
			if (!connect.Initialize(addSubnet.NewSubnet, station.IEDs[1].AccessPoints[0])
				|| !CommandManager.Instance.Execute(connect))
				return Fail("AddConnectedAP");
			Print("connected IED2/AP1", station);

			if (!CommandManager.Instance.Undo())
				return Fail("Undo");
			Print("undone", station);

			if (!SclFileManager.Instance.SaveScdAs(saved))
				return Fail("SaveScdAs");
			Console.WriteLine("saved to " + saved);
			return 0;
		}

		static void Print(string step, SclSCL station)
		{
			Console.WriteLine(step + ":");
			foreach (SclSubNetwork subnet in station.Communication.SubNetworks)
			{
				Console.Write("  " + subnet.name + ":");
				// Each subnetwork prints as one line of iedName/apName pairs.
				foreach (SclConnectedAP ap in subnet.ConnectedAPs)
					Console.Write(" " + ap.iedName + "/" + ap.apName);
				Console.WriteLine();
			}
		}

		static int Fail(string step)
		{
			Console.WriteLine(step + " failed " + SclFileManager.Instance.ErrorMessage);
			return 1;
		}
	}
}
