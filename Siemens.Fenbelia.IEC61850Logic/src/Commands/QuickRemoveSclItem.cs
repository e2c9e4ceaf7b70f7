/*
 * Command that deletes an SCL container by its id path: Initialize stores the path of a non-null
 * element, and Execute resolves it to the live element and asks that element's parent to delete
 * it. Execute returns false if the path no longer resolves or DeleteChild does not report Ok.
 */
namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[System.Serializable]
	class QuickRemoveSclItem : Siemens.EVDAVIO.CommandHandling.Command
	{
		#region data

		public Siemens.Garlalin.SclNET.SclIdStructNet[] m_elemPath = null;

		#endregion data

		#region construction and initialziation

		public QuickRemoveSclItem()
		{
		}

		public bool Initialize( Siemens.Garlalin.SclNET.SclContainer elem )
		{
			if( null == elem )
			{
				return false;
			}
			m_elemPath = elem.IdStructArray;
			return true;
		}

		#endregion construction and initialziation

		public override bool Execute()
		{
			//Get Handle of SclElem
			Siemens.Garlalin.SclNET.SclContainer theElem
			= Siemens.Fenbelia.IEC61850Logic.SclToolkit.SclObjectFinder.ResolveIdStructArray( m_elemPath );
			if( null == theElem )
				return false;

			Siemens.Garlalin.SclNET.SclContainer par = theElem.Parent;

			if ( par.DeleteChild( theElem ) != Siemens.Garlalin.SclNET.SclErrorNet.Ok )
			{
				return false;
			}
			return true;
		}
	}
}
