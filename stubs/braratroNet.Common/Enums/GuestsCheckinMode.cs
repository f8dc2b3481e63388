// Stand-in for the maker's braratroNet.Common library, which no registry serves: the type of
// OrganizationSettings.GuestsCheckinMode; the project names none of its members.
namespace braratroNet.Common.Enums
{
	public enum GuestsCheckinMode
	{
	}
}
