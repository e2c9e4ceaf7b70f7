namespace Siemens.Fenbelia.IEC61850Logic.SclCheck
{
	using Siemens.Garlalin.SclNET;

	/// <summary>
	/// Eine Prüfung der SCL-Daten: Initialize, Check, bei Fehlern nach Rückfrage Repair, danach FinishUp.
	/// </summary>
	public interface ICheckScl
	{
		bool Initialize();
		bool Initialize(SclSubNetwork subnet);
		bool Initialize(SclSubNetwork[] subnets);
		bool Initialize(SclFile[] files);
		bool Check();
		bool CanRepair { get; }
		bool Repair();
		void FinishUp();
		string RepairQuestionRessourceKey { get; }
		System.Windows.Forms.MessageBoxIcon RepairQuestionMessageBoxIcon { get; }
		System.Windows.Forms.MessageBoxButtons RepairQuestionMessageBoxButtons { get; }
	}
}
