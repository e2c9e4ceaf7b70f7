using System;
using System.Collections.Generic;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.Helpers;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Trennt eine GARLALIN Wertebeschreibung (Text) in seine einzelnen Bestandsteile.
	/// </summary>
	public class TextRef : IComparable
	{
        public static TextRef Empty = new TextRef(true);

		public const string Separator = TextHelper.IntAdrSeparator;

		bool m_IsSource = true;
		string m_Ied = string.Empty;
		string m_Ap = string.Empty;
		string m_LDevice = string.Empty;
		string m_Ln = string.Empty;
		string m_Do = string.Empty;
		string m_Da = string.Empty;

		public TextRef( bool isSource)
		{
			m_IsSource = isSource;
		}
		/// <summary>
		/// GUI symmetrische Darstellung
		/// </summary>
		public override string ToString()
		{
			string tmpText;
			// Always writes six parts, even empty ones, so an empty reference becomes "/////".
			tmpText = m_Ied + Separator + m_Ap + Separator + m_LDevice + Separator + m_Ln + Separator + m_Do + Separator + m_Da;
			return tmpText;
		}

		public string DoPath()
		{
			string tmpPath;
			tmpPath = m_Ied + Separator + m_Ap + Separator + m_LDevice + Separator + m_Ln;
			if (m_Do != string.Empty)
			{
				tmpPath += Separator + m_Do;
			}

			return tmpPath;
		}

		/// <summary>
		/// Gibt DoPath ohne SDO* zurueck
		/// </summary>
		public string DoPathWithoutSdo()
		{
            string tmpPath;
            tmpPath = m_Ied + Separator + m_Ap + Separator + m_LDevice + Separator + m_Ln;
            if (m_Do != string.Empty)
            {
                // Sub-data objects follow the first '.', so "Pos.stVal" is cut to "Pos".
                int dotPos = m_Do.IndexOf(".");
                if (dotPos > -1)
                {
                    tmpPath += Separator + m_Do.Substring(0, dotPos);
                }
                else
                {
                    tmpPath += Separator + m_Do;
                }
            }
			return tmpPath;
		}



		public string IED
		{
			get
			{
				return m_Ied;
			}
			set
			{
				m_Ied = value;
			}
		}


		public string AP
		{
			get
			{
				return m_Ap;
			}
			set
			{
				m_Ap = value;
			}
		}


		public string LDevice
		{
			get
			{
				return m_LDevice;
			}
			set
			{
				m_LDevice = value;
			}
		}


		public string LN
		{
			get
			{
				return m_Ln;
			}
			set
			{
				m_Ln = value;
			}
		}


		public string DO
		{
			get
			{
				return m_Do;
			}
			set
			{
				m_Do = value;
			}
		}


		public string DA
		{
			get
			{
				return m_Da;
			}
			set
			{
				m_Da = value;
			}
		}


		/// <returns>True if the IED, AP, LDevice, LN, DO and DA of the instance and the given TextRef are equal.</returns>
		public override bool Equals(object textRef)
		{
			TextRef tr = textRef as TextRef;
			if (tr == null)
			{
				return false;
			}
			// All parts are compared, consistent with the hash code built from ToString.
			bool areEqual = m_Ied == tr.IED && m_Ap == tr.AP && m_LDevice == tr.LDevice && m_Ln == tr.LN && m_Do == tr.DO && m_Da == tr.DA;
			return areEqual;
		}

		public int CompareTo(object textRef)
		{
			TextRef tr = textRef as TextRef;
			if (tr == null)
			{
				// Comparing with null or with another type throws instead of sorting it first.
				throw new ArgumentException();
			}
			int sign = 0;
			sign = String.Compare(m_Ied, tr.IED);
			if (sign != 0)
			{
				return sign;
			}

			sign = String.Compare(m_Ap, tr.AP);
			if (sign != 0)
			{
				return sign;
			}

			sign = String.Compare(m_LDevice, tr.LDevice);
			if (sign != 0)
			{
				return sign;
			}

			// The LN is part of the ordering as well, matching Equals.
			sign = String.Compare(m_Ln, tr.LN);
			if (sign != 0)
			{
				return sign;
			}

			sign = String.Compare(m_Do, tr.DO);
			if (sign != 0)
			{
				return sign;
			}

			sign = String.Compare(m_Da, tr.DA);
			return sign;
		}

		/// <summary>
		/// Warning!!! The default equalty comparer for TextRefs calls the EqualityComparer's Equals
		/// method for each object passed. If the object implements IEquatable(T), the default equalities
		/// comparer calls that implementation of Equals. If not, the default equality comparer uses the
		/// implementation provided by Object.Equals.
		/// Use GetHashCode() or IComparable so we have a well defined equality method.
		/// </summary>
		public override int GetHashCode()
		{
            return this.ToString().GetHashCode();
		}
	}
}
