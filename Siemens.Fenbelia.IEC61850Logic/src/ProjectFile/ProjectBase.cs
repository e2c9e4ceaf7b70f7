namespace Siemens.Fenbelia.IEC61850Logic.ProjectFile
{
}
