using Siemens.Garlalin.Scl;

/// <summary>
/// The three entry points that SclNET takes from the native helper module. The parser object and
/// the schema information have no native counterpart here: the element tree, its schema tables
/// and its XML reading and writing are in the SCL core (SclCore).
/// </summary>
internal static unsafe class Module
{
	/// <summary>Parser teardown: nothing is held behind a parser pointer.</summary>
	internal static void cda(Siemens.Garlalin.XmlParser.CXmlParser* pParser)
	{
	}

	internal static void delete(void* p)
	{
	}

	/// <summary>No native schema object exists; the schema tables are part of SclCore.</summary>
	internal static CSclSchemaInfo* GetSchemaInfo()
	{
		return null;
	}
}
