using System;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Holds an internal address of five parts, LDevice/LN/FC/DO/DA, joined by "/".
	/// </summary>
	internal class IntAdr
	{
		/// <summary>
		/// Enumeration möglicher Name der Pfadelemente
		/// </summary>
		public enum Names
		{
			/// <summary>
			/// The order of these values is the index of each part in the split path, so they must
			/// not be reordered.
			/// </summary>
			LDevice,
			LN,
			FC,
			DO,
			DA
		};

		public const string Separator = "/";
		public const int PathElementCount = 5;

		#region Members

		private string m_LDevice = string.Empty;
		private string m_LN = string.Empty;
		private string m_FC = string.Empty;
		private string m_DO = string.Empty;
		private string m_DA = string.Empty;

		#endregion Members

		public IntAdr()
		{

		}

		public IntAdr(string intAdr)
		{
			this.SetTo(intAdr);
		}

		/// <summary>
		/// Erzeugt ein neues Objekt und befüllt es mit der internen Adresse aus der
		/// Extended Reference. Es kann eine ExtRef oder ein Private "IntAddr" übergeben
		/// werden.
		/// </summary>
		/// <param name="destination">---</param>
		public IntAdr(SclContainer destination)
		{
			this.ExtractFrom(destination);
		}


		private void SetEmpty()
		{
			this.m_LDevice = string.Empty;
			this.m_LN = string.Empty;
			this.m_FC = string.Empty;
			this.m_DO = string.Empty;
			this.m_DA = string.Empty;
		}

		public bool SetTo(string intAdr)
		{
			// An empty string, or none (an ExtRef without intAddr), clears the address and returns true.
			if (intAdr == null || intAdr == string.Empty)
			{
				this.SetEmpty();
				return true;
			}

			// The split is limited to five parts, so any extra "/" ends up inside DA. For example
			// "a/b/c/d/e/f" gives DA = "e/f", while "a/b/c/d" is rejected.
			string[] parts = intAdr.Split(Separator.ToCharArray(), PathElementCount);
			if (parts.Length != PathElementCount)
			{
				this.SetEmpty();
				return false;
			}

			foreach (string part in parts)
			{
				if (part == string.Empty)
				{
					this.SetEmpty();
					return false;
				}
			}

			this.m_LDevice = parts[(int)Names.LDevice];
			this.m_LN = parts[(int)Names.LN];
			this.m_FC = parts[(int)Names.FC];
			this.m_DO = parts[(int)Names.DO];
			this.m_DA = parts[(int)Names.DA];

			return true;
		}

		/// <summary>
		/// Diese Methode extrahiert die Informationen aus der Extended Reference. Es kann
		/// ein ExRef oder ein IntAdr aus einem Private übergeben werden.
		/// </summary>
		/// <param name="dest">---</param>
		/// <returns></returns>
		public bool ExtractFrom(SclContainer dest)
		{
			if (dest.ClassId == SclClassIdNet.ExtRef)
			{
				SclExtRef extRef = (SclExtRef)dest;
				return this.SetTo(extRef.intAddr);
			}
			else if (dest.ClassId == SclClassIdNet.Private)
			{
				SclPrivate priv = (SclPrivate)dest;
				// gültige Privates sind auch entsprechend geparsed worden
				return this.SetTo(PrivateTools.Parse(priv, 2)[1]);
			}
			return false;
		}

		public bool IsValid
		{
			get
			{
				return
					this.m_LDevice != string.Empty &&
					this.m_LN != string.Empty &&
					this.m_FC != string.Empty &&
					this.m_DO != string.Empty &&
					this.m_DA != string.Empty;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return
					this.m_LDevice == string.Empty &&
					this.m_LN == string.Empty &&
					this.m_FC == string.Empty &&
					this.m_DO == string.Empty &&
					this.m_DA == string.Empty;
			}
		}

		public string FullPath()
		{
			if (this.IsValid)
			{
				// A partly filled address gives an empty string here, so Duplicate of a partial
				// address produces an empty object.
				return
					this.m_LDevice + Separator +
					this.m_LN + Separator +
					this.m_FC + Separator +
					this.m_DO + Separator +
					this.m_DA;
			}
			else
			{
				return string.Empty;
			}
		}

		public override string ToString()
		{
			return this.FullPath();
		}

		/// <summary>
		/// DAPath and DOPath leave out FC and do not check validity, so a partial address gives a
		/// path with empty segments.
		/// </summary>
		public string DAPath()
		{
			return
				this.m_LDevice + Separator +
				this.m_LN + Separator +
				this.m_DO + Separator +
				this.m_DA;
		}

		public string DOPath()
		{
			return
				this.m_LDevice + Separator +
				this.m_LN + Separator +
				this.m_DO;
		}

		public string LDevice
		{
			get
			{
				return this.m_LDevice;
			}
			set
			{
				this.m_LDevice = value;
			}
		}

		public string LN
		{
			get
			{
				return this.m_LN;
			}
			set
			{
				this.m_LN = value;
			}
		}

		public string FC
		{
			get
			{
				return this.m_FC;
			}
			set
			{
				this.m_FC = value;
			}
		}

		public string DO
		{
			get
			{
				return this.m_DO;
			}
			set
			{
				this.m_DO = value;
			}
		}

		public string DA
		{
			get
			{
				return this.m_DA;
			}
			set
			{
				this.m_DA = value;
			}
		}

		/// <summary>
		/// Dupliziert die aktuelle intAdr und liefert ein neues Objekt.
		/// </summary>
		/// <returns></returns>
		public IntAdr Duplicate()
		{
			return new IntAdr(this.FullPath());
		}
	}
}
