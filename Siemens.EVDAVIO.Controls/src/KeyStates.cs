namespace Siemens.EVDAVIO.Controls
{
	/// <summary>
	/// Summary description for KeyStates.
	/// </summary>
	public class KeyStates
	{
		/// <summary>
		/// Bit flags; combine with bitwise OR to test Shift and Control together.
		/// </summary>
		public const int Shift = 0x04;
		public const int Control = 0x08;
		
		private KeyStates(){}
	}
}
